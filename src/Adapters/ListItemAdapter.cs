/*
 * Base for RecyclerView adapters that show one title-and-detail row per item. A subclass passes
 * its items to SetListItems and supplies GetTitle and GetDetail, which OnBindViewHolder calls for
 * each row it binds. Each row's view holder reports clicks by adapter position, and the adapter
 * maps that position back to an item before calling the listener given to the constructor.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using static Presentation.Utils.Utils;

namespace Presentation.Adapters
{
    /// <summary>
    /// Base of the simple list adapters: one row per item with a title and a detail line (layout info_list_item).
    /// </summary>
    public abstract class ListItemAdapter<T> : RecyclerView.Adapter
    {
        private readonly Action<T> itemClickedListener;
        protected List<T> Items;

        protected ListItemAdapter(Action<T> itemClickedListener)
        {
            this.itemClickedListener = itemClickedListener;
        }

        protected void SetListItems(IEnumerable<T> items)
        {
            // The items are copied into a new list, so later changes to the caller's collection do
            // not reach the adapter until SetListItems is called again; null clears the list, and
            // ItemCount then reports 0.
            Items = items == null ? null : new List<T>(items);
            NotifyDataSetChanged();
        }

        public override int ItemCount
        {
            get
            {
                if (Items == null)
                {
                    return 0;
                }
                return Items.Count;
            }
        }

        protected abstract string GetTitle(T item);

        protected abstract string GetDetail(T item);

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Items cannot be null here, since ItemCount is 0 without it; a null entry leaves the
            // row's views with whatever text they already hold.
            var item = Items[position];
            var viewHolder = holder as ListItemViewHolder;
            if (item != null && viewHolder != null)
            {
                viewHolder.ItemTitle.Text = GetTitle(item);
                viewHolder.ItemBody.Text = GetDetail(item);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The click callback looks the item up at click time, so a click after the list
            // changed gets the item now at that position.
            return new ListItemViewHolder(ViewUtils.Inflate(LayoutInflater.From(parent.Context), Resource.Layout.info_list_item, parent, true), position =>
            {
                // AdapterPosition is -1 while a row is being removed or the data has just changed,
                // so out-of-range positions and a missing listener are ignored.
                if (itemClickedListener != null && Items != null && position >= 0 && position < Items.Count)
                {
                    itemClickedListener(Items[position]);
                }
            });
        }

        /// <summary>
        /// Finds the title and body views by id in the inflated row and registers itself as the
        /// row's click listener.
        /// </summary>
        private class ListItemViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
        {
            private readonly Action<int> itemClicked;
            public TextView ItemTitle { get; private set; }
            public TextView ItemBody { get; private set; }

            public ListItemViewHolder(View itemView, Action<int> itemClicked) : base(itemView)
            {
                ItemTitle = itemView.FindViewById<TextView>(Resource.Id.logTitle);
                ItemBody = itemView.FindViewById<TextView>(Resource.Id.logBody);
                this.itemClicked = itemClicked;
                itemView.SetOnClickListener(this);
            }

            public void OnClick(View v)
            {
                itemClicked(AdapterPosition);
            }
        }
    }
}
