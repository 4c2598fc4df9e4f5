/*
 * Shows running totals for the current transaction: item count, discount, tax and balance, plus a
 * submit button. Totals are redrawn from AppData.Transaction on resume and whenever a
 * transaction-updated or item-added broadcast arrives. The fragment registers with a hosting
 * PosActivity as an observer in OnResume and unregisters in OnPause, so broadcasts reach it only
 * while it is resumed. Submit opens payment when there are non-voided lines. When lines exist but
 * all are voided, it offers to void the whole transaction and, on success, returns to the retail
 * home screen.
 */
using System.Linq;
using Android.Content;
using Android.OS;
using LSRetail.Omni.Domain.DataModel.Pos.Hints;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using Presentation.Activities.Base;
using Presentation.Activities.Payment;
using Presentation.Activities.RetailHome;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using Android.Views;
using ZXing;
using Android.App;
using Android.Media;
using Android.Util;
using LSRetail.Omni.Domain.Services.Pos.Calculation.Interfaces;
using LSRetail.Omni.Domain.Services.Pos.Calculation;
using LSRetail.Omni.Domain.Services.Pos.Interfaces;
using Dialog = Android.App.Dialog;
using View = Android.Views.View;
using TextView = Android.Widget.TextView;

namespace Presentation.Activities.RetailPos
{
    public class PosTotalFragment : PosFragment, View.IOnClickListener
    {
        /// <summary>
        /// Created in OnCreateView; OnResume uses it to show the replication hint.
        /// </summary>
        private HintModel hintModel;
        /// <summary>
        /// Used only by PostVoidTransaction to void the whole transaction.
        /// </summary>
        private TransactionModel transactionModel;

        private TextView items;
        private TextView discount;
        private TextView tax;
        private TextView total;
        /// <summary>
        /// The approximate-total label, shown or hidden in UpdateTotals according to the
        /// transaction's IsDirty flag.
        /// </summary>
        private View approx;

        public static PosTotalFragment NewInstance()
        {
            return new PosTotalFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Both models are built from the current Activity each time the view is created, so
            // they are ready before OnResume and the click handlers need them.
            hintModel = new HintModel(Activity);
            transactionModel = new TransactionModel(Activity);

            View view = Utils.Utils.ViewUtils.Inflate(inflater, Resource.Layout.pos_total_layout, null);

            items = view.FindViewById<TextView>(Resource.Id.pos_total_items);
            discount = view.FindViewById<TextView>(Resource.Id.tv_discount);
            tax = view.FindViewById<TextView>(Resource.Id.tax_total);
            total = view.FindViewById<TextView>(Resource.Id.total_amount);
            approx = view.FindViewById(Resource.Id.lbl_approxTotal);

            view.FindViewById(Resource.Id.btn_submit).SetOnClickListener(this);

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            
            // Refreshes first, because broadcasts sent while the fragment was paused were not
            // received.
            UpdateTotals();

            // Only a PosActivity host can register observers; with any other host the totals
            // refresh only on resume.
            if (Activity is PosActivity)
            {
                (Activity as PosActivity).AddObserver(this);
            }

            // The replication hint is anchored to the total amount view.
            hintModel.ShowHint(Activity, Hint.HintTypes.ReplicationInformation, total, Resource.String.TitleReplicationHint, Resource.String.ReadReplicationHint);
        }

        public override void OnPause() 
        {
            // Unregistering before base.OnPause stops broadcasts from updating the views once the
            // fragment is paused.
            if (Activity is PosActivity)
            {
                (Activity as PosActivity).RemoveObserver(this);
            }

            base.OnPause();
        }

        public override void BroadcastReceived(Intent intent)
        {
            base.BroadcastReceived(intent);
            // Other actions get only the base handling; these two both trigger a full redraw.
            switch (intent.Action)
            {
                case BroadcastUtils.TransactionUpdated:
                case BroadcastUtils.RetailItemAddedToTransaction:
                    UpdateTotals();
                    break;
            }
        }

        private void UpdateTotals()
        {
            // With no transaction the views keep whatever text they already had.
            if(AppData.Transaction == null)
            {
                return;
            }
            items.Text = string.Format(Resources.GetString(Resource.String.ItemCount), AppData.Transaction.NumberOfSaleLines);
            // Discount, tax and balance all go through RoundForDisplay with the activity's decimal
            // format. Discount and tax are wrapped in labelled format strings, while the balance
            // is shown bare.
            discount.Text = string.Format(Resources.GetString(Resource.String.DiscountTotal), AppData.Transaction.TotalDiscount.RoundForDisplay(true, Utils.Utils.DecimalUtils.GetDecimalFormat(Activity)));
            tax.Text = string.Format(Resources.GetString(Resource.String.TaxTotal), AppData.Transaction.TaxAmount.RoundForDisplay(true, Utils.Utils.DecimalUtils.GetDecimalFormat(Activity)));
            total.Text = AppData.Transaction.BalanceAmount.RoundForDisplay(true, Utils.Utils.DecimalUtils.GetDecimalFormat(Activity));
            // The label follows IsDirty on every refresh, so it goes away at the next update after
            // the flag clears.
            if (AppData.Transaction.IsDirty)
            {
                approx.Visibility = ViewStates.Visible;
            }
            else
            {
                approx.Visibility = ViewStates.Gone;
            }
        }

        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.btn_submit:
                    // Counts only non-voided lines, so a basket made up entirely of voided lines
                    // does not go to payment.
                    if(AppData.Transaction.SaleLines.Count(x => !x.Voided) > 0)
                    {
                        Intent intent = new Intent();
                        intent.SetClass(Activity, typeof(PaymentActivity));
                        StartActivity(intent);
                    }
                    else 
                    {
                        // Reached when every line is voided. If some lines exist, the user is
                        // offered a void of the whole transaction; if there are no lines, nothing
                        // happens.
                        if(AppData.Transaction.NumberOfSaleLines > 0)
                        {
                            PostVoidTransaction();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Awaits the confirmation dialog. Any answer other than OK/Yes leaves the transaction
        /// untouched.
        /// </summary>
        private async void PostVoidTransaction()
        {
            var dialog = new AsyncDialog(Activity);
            dialog.SetMessage(Resource.String.PostVoidConfirmation);
            dialog.SetPositiveButton(Resource.String.ButtonOK);
            dialog.SetNegativeButton(Resource.String.ButtonCancel);
            var result = await dialog.Show();
            if (result == AsyncDialog.PosDialogResult.OkOrYes)
            {
                // VoidTransaction returns false on failure, and the user then stays on this
                // screen.
                if(await transactionModel.VoidTransaction())
                {
                    Intent intent = new Intent();
                    intent.SetClass(Activity, typeof(RetailHomeActivity));
                    // ClearTop with SingleTop brings an existing RetailHomeActivity to the front
                    // and removes the activities stacked above it, instead of creating a new
                    // instance.
                    intent.AddFlags(ActivityFlags.ClearTop);
                    intent.AddFlags(ActivityFlags.SingleTop);
                    StartActivity(intent);
                }
            }
        }
    }
}
