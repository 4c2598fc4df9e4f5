/*
 * Feeds a RecyclerView with retail transactions, one row per transaction showing its end date and
 * time and either a voided label or the rounded gross amount. The caller supplies a click callback
 * at construction and pushes data with SetItems, which swaps the whole list and redraws every row.
 * Each view holder turns a tap into its current adapter position, and the adapter maps that
 * position back to a transaction and the row view before calling the callback.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using static Presentation.Utils.Utils;

namespace Presentation.Activities.Journal
{
    public class JournalAdapter : RecyclerView.Adapter
    {
        Action<RetailTransaction, View> itemClickedListener;

        List<RetailTransaction> items;

        public JournalAdapter(Action<RetailTransaction, View> itemClickedListener)
        {
            this.itemClickedListener = itemClickedListener;
        }

        public void SetItems(List<RetailTransaction> items)
        {
            this.items = items;
            NotifyDataSetChanged();
        }

        public override int ItemCount
        {
            get
            {
                // Before SetItems is first called the list is null, so the view shows no rows
                // instead of failing.
                if (items == null)
                {
                    return 0;
                }
                return items.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = items[position];
            var viewHolder = holder as JournalViewHolder;

            if (item != null && viewHolder != null)
            {
                // "f" is the current culture's long date with short time pattern; a null
                // EndDateTime leaves the text null.
                viewHolder.TransactionDateTime.Text = item.EndDateTime?.ToString("f");
                if (item.Voided)
                {
                    viewHolder.Amount.Text = viewHolder.Amount.Context.GetString(Resource.String.txt_voided);
                }
                else
                {
                    viewHolder.Amount.Text = item.GrossAmount.RoundForDisplay(true);
                }

            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = ViewUtils.Inflate(LayoutInflater.From(parent.Context), Resource.Layout.row_orderitem, parent, true);

            // The lambda indexes items at tap time, so a tap reports the transaction at that
            // position in whatever list is current then, not the one present when the holder was
            // created.
            return new JournalViewHolder(view, (position) => itemClickedListener(items[position], view));
        }

        private class JournalViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
        {
            Action<int> itemClicked;

            public TextView TransactionDateTime { get; private set; }
            public TextView NumberOfItems { get; private set; }
            public TextView Amount { get; private set; }

            public JournalViewHolder(View itemView, Action<int> itemClicked) : base(itemView)
            {
                TransactionDateTime = itemView.FindViewById<TextView>(Resource.Id.orderitem_description);
                Amount = itemView.FindViewById<TextView>(Resource.Id.orderitem_amount);

                this.itemClicked = itemClicked;
                itemView.SetOnClickListener(this);
            }

            public void OnClick(View v)
            {
                // A row that is being removed or not yet laid out reports NoPosition (-1);
                // indexing the list with it would fail, so the tap is ignored.
                if (base.AdapterPosition == RecyclerView.NoPosition)
                    return;
                itemClicked(base.AdapterPosition);
            }
        }
    }
}
