/*
 * Binds payment lines to a recycler list. Each row shows the tender name and rounded amount, adds
 * the card number on a second line for credit cards, and turns red with a voided label for voided
 * lines. The view holder reports row taps by adapter position. The adapter maps that position back
 * to its payment line and calls the owner's click action with the line and the row view.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using System;
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;

namespace Presentation.Activities.TenderLine
{
    internal class TenderLineAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Receives the tapped line and its row view; if it is null, taps do nothing.
        /// </summary>
        private Action<PaymentLine, View> itemClickedListener;
        /// <summary>
        /// Null until SetItems is called; ItemCount reports 0 in that case, so binding never
        /// indexes it.
        /// </summary>
        private List<PaymentLine> items;

        public TenderLineAdapter(Action<PaymentLine, View> itemClickedListener)
        {
            this.itemClickedListener = itemClickedListener;
        }

        public void SetItems(List<PaymentLine> items)
        {
            // Keeps the caller's list reference. NotifyDataSetChanged rebinds every row because no
            // per-item change information is given.
            this.items = items;
            NotifyDataSetChanged();
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            PaymentLine item = items[position];
            TenderLineViewHolder tenderLineViewHolder = holder as TenderLineViewHolder;

            // Rows with a null line or a holder of another type are left unbound.
            if (item != null && tenderLineViewHolder != null)
            {
                // Card rows get a second line. For example, a card tender named Visa shows "Visa -
                // <rounded amount>", then the card number below it.
                if (item.Payment.TenderType.Function == TenderTypeFunction.CreditCard)
                {

                    // The amount is rounded and formatted with the decimal format taken from the
                    // row's context.
                    tenderLineViewHolder.ItemTitle.Text = item.Payment.TenderType.Name + " - " + 
                        (item.Payment.Amount.RoundForDisplay(true, DecimalUtils.GetDecimalFormat(tenderLineViewHolder.ItemTitle.Context))) + Environment.NewLine 
                         + item.Payment.CardNumber;
                }
                else
                {
                    tenderLineViewHolder.ItemTitle.Text = item.Payment.TenderType.Name + " - " + 
                        (item.Payment.Amount.RoundForDisplay(true, DecimalUtils.GetDecimalFormat(tenderLineViewHolder.ItemTitle.Context)));
                }
                
                // Both branches set the background and the label visibility because rows are
                // recycled; dropping either assignment would carry a voided look into a reused
                // row.
                if (item.Voided)
                {
                    tenderLineViewHolder.ItemView.SetBackgroundResource(Resource.Color.red);
                    tenderLineViewHolder.ItemVoided.Visibility = ViewStates.Visible;
                }
                else
                {
                    tenderLineViewHolder.ItemView.SetBackgroundResource(Resource.Color.default_background);
                    tenderLineViewHolder.ItemVoided.Visibility = ViewStates.Gone;
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = ViewUtils.Inflate(LayoutInflater.From(parent.Context), Resource.Layout.tender_line_item, parent, true);

            // The lambda captures this row's view and reads the adapter's items at tap time, so it
            // sees whatever list SetItems stored last.
            return new TenderLineViewHolder(view, (position) =>
            {
                var item = items[position];

                if (itemClickedListener != null)
                {
                    itemClickedListener.Invoke(item, view);
                }
            });
        }

        public override int ItemCount
        {
            get
            {
                if (items == null)
                {
                    return 0;
                }
                return items.Count;
            }
        }
    }

    public class TenderLineViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        /// <summary>
        /// Despite its name, this is invoked for any tap on the row, with the holder's adapter
        /// position.
        /// </summary>
        private Action<int> onVoidClicked;

        public TextView ItemTitle { get; }
        public TextView ItemVoided { get; }

        public TenderLineViewHolder(View itemView, Action<int> onVoidClicked) : base(itemView)
        {
            this.onVoidClicked = onVoidClicked;
            ItemTitle = itemView.FindViewById<TextView>(Resource.Id.title);
            ItemVoided = itemView.FindViewById<TextView>(Resource.Id.tvVoided);
            itemView.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            // AdapterPosition is read at tap time, so it reflects where the row currently sits
            // rather than where it was first bound.
            onVoidClicked.Invoke(AdapterPosition);
        }
    }
}
