/*
 * Lists suspended transactions by search key and date, and reports the tapped SuspendedTransaction
 * to the callback. SetItems replaces the list and refreshes every row. Clicks are screened for
 * NoPosition in the nested holder before the adapter looks up the entry.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using LSRetail.Omni.Domain.DataModel.Pos.Replication;
using static Presentation.Utils.Utils;

namespace Presentation.Adapters
{
    public class SuspendedTransactionAdapter : RecyclerView.Adapter
    {
        private Action<SuspendedTransaction> itemClickedListener;
        private List<SuspendedTransaction> items;

        public SuspendedTransactionAdapter(Action<SuspendedTransaction> itemClickedListener)
        {
            this.itemClickedListener = itemClickedListener;
        }

        public void SetItems(List<SuspendedTransaction> items)
        {
            this.items = items;

            NotifyDataSetChanged();
        }

        public override int ItemCount
        {
            get
            {
                // Returns 0 until SetItems has supplied a list.
                if (items == null)
                {
                    return 0;
                }
                return items.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            SuspendedTransaction item = items[position];
            SuspendedTransactionViewHolder viewHolder = holder as SuspendedTransactionViewHolder;
            if (item != null && viewHolder != null)
            {
                // The label is the search key followed by the date in square brackets. The date
                // uses DateTime's default ToString, so its format follows the current culture.
                viewHolder.ItemTitle.Text = item.SearchKey + " [" + item.Date.ToString() + "]";
            }             
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new SuspendedTransactionViewHolder(ViewUtils.Inflate(LayoutInflater.From(parent.Context), Resource.Layout.viewholder_suspended_transaction, parent, true),
                position =>
                {
                    // Unlike the other adapters, this callback does not check for NoPosition; the
                    // holder's OnClick does that before calling it.
                    itemClickedListener(items[position]);
                });
        }

        /// <summary>
        /// Shows a single title line per suspended transaction and reports clicks by adapter
        /// position.
        /// </summary>
        public class SuspendedTransactionViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
        {
            public TextView ItemTitle { get; private set; }     

            private Action<int> itemClicked;
            public SuspendedTransactionViewHolder(View itemView, Action<int> itemClicked) : base(itemView)
            {
                this.ItemTitle = itemView.FindViewById<TextView>(Resource.Id.item_title);               
                this.itemClicked = itemClicked;
                itemView.SetOnClickListener(this);
            }

            public void OnClick(View v)
            {
                // Clicks are ignored while the holder has no adapter position, so the adapter's
                // lookup never receives NoPosition.
                if (AdapterPosition != RecyclerView.NoPosition)
                    itemClicked(AdapterPosition);
            }
        }
    }
}
