/*
 * Binds offline transactions to list rows, showing each one's end time, sale line count and gross
 * amount, or a voided label instead of the amount. Row taps go through a view holder that reports
 * its adapter position. The adapter then looks up the transaction in the current list and passes
 * it, with the row view, to the callback from the constructor.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using static Presentation.Utils.Utils;

namespace Presentation.Activities.OfflineTransactions
{
    public class OfflineTransactionAdapter : RecyclerView.Adapter
    {
        private Action<OffLineTransaction, View> itemClickedListener;
        private List<OffLineTransaction> items;

        public OfflineTransactionAdapter(Action<OffLineTransaction, View> itemClickedListener)
        {
            this.itemClickedListener = itemClickedListener;
        }

        /// <summary>
        /// Replaces the list reference and redraws every row, with no item-level diff.
        /// </summary>
        public void SetItems(List<OffLineTransaction> items)
        {
            this.items = items;
            NotifyDataSetChanged();
        }

        public override int ItemCount
        {
            get
            {
                // Before SetItems is called the list is null, which counts as empty.
                if (items == null)
                    return 0;
                return items.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = items[position];
            var viewHolder = holder as OfflineTransactionViewHolder;

            if (item != null && viewHolder != null)
            {
                // The "f" format gives the full date with a short time. A missing end time leaves
                // the text null.
                viewHolder.TransactionDateTime.Text = item.RetailTransaction.EndDateTime?.ToString("f");
                viewHolder.NumberOfItems.Text = string.Format(viewHolder.NumberOfItems.Context.GetString(Resource.String.number_of_items), item.RetailTransaction.NumberOfSaleLines);
                if (item.RetailTransaction.Voided)
                {
                    viewHolder.Amount.Text = viewHolder.Amount.Context.GetString(Resource.String.transaction_details_voided);
                }
                else
                {
                    viewHolder.Amount.Text = item.RetailTransaction.GrossAmount.RoundForDisplay(true);
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The click callback is created here and captures the row view and the items field, so
            // a tap looks up the position in whichever list is current at that time.
            View view = ViewUtils.Inflate(LayoutInflater.From(parent.Context), Resource.Layout.offline_transaction_cell, parent, true);

            return new OfflineTransactionViewHolder(view, position =>
            {
                itemClickedListener(items[position], view);
            });
        }

        /// <summary>
        /// Caches the three labels of a row and forwards row taps as adapter positions.
        /// </summary>
        private class OfflineTransactionViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
        {
            private Action<int> itemClicked;

            public TextView TransactionDateTime { get; private set; }
            public TextView NumberOfItems { get; private set; }
            public TextView Amount { get; private set; }

            public OfflineTransactionViewHolder(View itemView, Action<int> itemClicked) : base(itemView)
            {
                TransactionDateTime = itemView.FindViewById<TextView>(Resource.Id.transaction_date_time_label);
                NumberOfItems = itemView.FindViewById<TextView>(Resource.Id.number_of_items_label);
                Amount = itemView.FindViewById<TextView>(Resource.Id.amount_label);

                this.itemClicked = itemClicked;
                itemView.SetOnClickListener(this);
            }

            public void OnClick(View v)
            {
                // NoPosition is reported while the row is being removed or before a pending layout
                // finishes; a tap at that point is ignored so it cannot index a stale position.
                if (AdapterPosition == RecyclerView.NoPosition)
                {
                    return;
                }
                itemClicked(AdapterPosition);
            }
        }
    }
}
