/*
 * Shows the current transaction's payment lines and lets the user reprint a card receipt or void a
 * line through a popup menu. View creation filters the tender lines and hands them to the adapter.
 * A row tap stores the line in selectedTenderLine and builds the menu; the menu callback
 * dispatches to the reprint or void flow, then clears the selection. Both flows ask for
 * confirmation first. On resume, an empty tender list shows a message and finishes the activity.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.DataModel.Pos.Payments;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;
using LSRetail.Omni.Domain.DataModel.Pos.Tenderdeclaration;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using Presentation.Activities.Base;
using Presentation.Adapters;
using Presentation.Dialogs;
using Presentation.Models;
using Presentation.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using PaymentService;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Presentation.Activities.TenderLine
{
    public class TenderLineFragment : PosFragment, PopupMenu.IOnMenuItemClickListener
    {
        private TransactionModel transactionModel;
        private PrintModel printModel;
        private VoidService voidService;
        /// <summary>
        /// Set by a row tap and cleared by OnMenuItemClick; it links the popup's callback to the
        /// line the popup was opened for.
        /// </summary>
        private PaymentLine selectedTenderLine;

        private RecyclerView items;
        private TenderLineAdapter adapter;

        public override Color TabletBackgroundColor => new Color(ContextCompat.GetColor(Activity, Resource.Color.dialog_background_color));

        public static TenderLineFragment NewInstance()
        {
            return new TenderLineFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            transactionModel = new TransactionModel(Activity, null);
            printModel = new PrintModel(Activity);
            
            // Card voids go through this service, while other tenders are voided directly on the
            // transaction.
            voidService = new VoidService(Activity, AppData.SettingsService);

            View view = Presentation.Utils.Utils.ViewUtils.Inflate(inflater, Resource.Layout.fragment_tender_line, null, true);

            items = view.FindViewById<RecyclerView>(Resource.Id.items);

            adapter = new TenderLineAdapter(TenderLineClickedListener);

            items.SetLayoutManager(new LinearLayoutManager(Activity));
            items.AddItemDecoration(new DefaultItemDecoration(Resources.GetDimensionPixelSize(Resource.Dimension.default_item_decoration)));
            items.HasFixedSize = true;

            items.SetAdapter(adapter);
            // Keeps every non-card line, but keeps card lines only when their transaction type is
            // not Void and their authorization status is set. For example, a card payment with
            // AuthorizationStatus.NotSet is hidden, while a cash line always stays. ToList makes a
            // snapshot, so lines the transaction gains later are not shown.
            List<PaymentLine> tenders = AppData.Transaction.TenderLines.Where(x => x.Payment.TenderType.Function != TenderTypeFunction.CreditCard || (x.Payment.TenderType.Function == TenderTypeFunction.CreditCard && x.Payment.TransactionType != PaymentTransactionType.Void && x.Payment.AuthorizationStatus != AuthorizationStatus.NotSet)).ToList();
            adapter.SetItems(tenders);

            return view;
        }

        private void TenderLineClickedListener(PaymentLine tenderLine, View clickedView)
        {
            selectedTenderLine = tenderLine;

            // The popup is anchored to the tapped row and aligned right.
            PopupMenu tenderLinePopup = new PopupMenu(Activity, clickedView, (int)GravityFlags.Right);

            tenderLinePopup.MenuInflater.Inflate(Resource.Menu.tender_line_popup, tenderLinePopup.Menu);

            // Reprint is offered only for credit card lines and void only for lines not yet
            // voided, so a voided cash line gets a menu with neither of these two items.
            if (tenderLine.Payment.TenderType.Function != TenderTypeFunction.CreditCard)
            {
                tenderLinePopup.Menu.RemoveItem(Resource.Id.menu_reprint_receipt);
            }

            if (tenderLine.Voided)
            {
                tenderLinePopup.Menu.RemoveItem(Resource.Id.menu_void_tender_line);
            }

            tenderLinePopup.SetOnMenuItemClickListener(this);
            tenderLinePopup.Show();
        }

        public bool OnMenuItemClick(IMenuItem item)
        {
            // Returns false if no line is selected, leaving the click unhandled.
            if (selectedTenderLine == null)
            {
                return false;
            }

            // Unknown ids still clear the selection and return true, marking the click as handled.
            switch (item.ItemId)
            {
                case Resource.Id.menu_reprint_receipt:
                    ReprintCustomerReceipt(selectedTenderLine);
                    break;
                case Resource.Id.menu_void_tender_line:
                    VoidTenderLine(selectedTenderLine);
                    break;
            }

            // The selection is cleared as soon as the async flows start, not when they finish;
            // those flows keep the line passed in as their argument.
            selectedTenderLine = null;
            return true;
        }

        private async void ReprintCustomerReceipt(PaymentLine tenderLine)
        {
            // Repeats the menu's card check, so the method does nothing when called for another
            // tender type.
            if (tenderLine.Payment.TenderType.Function != TenderTypeFunction.CreditCard)
            {
                return;
            }

            AsyncDialog areYouSureDialog = new AsyncDialog(Activity);
            areYouSureDialog.SetMessage(Resource.String.reprint_receipt_msg)
                .SetPositiveButton(Resource.String.yes)
                .SetNegativeButton(Resource.String.no);

            var result = await areYouSureDialog.Show();
            if (result == AsyncDialog.PosDialogResult.Positive)
            {
                // For a voided card line, every card line sharing its EFTTransactionId is printed
                // in one call. For example, two card lines with the same id both reprint.
                if (tenderLine.Voided)
                {
                    // Searches the whole transaction rather than the filtered list, so lines
                    // hidden from this screen are included.
                    var allTenders = AppData.Transaction.TenderLines.Where(line => line.Payment.TenderType.Function == TenderTypeFunction.CreditCard 
                                                                                                      && line.Payment.EFTTransactionId == tenderLine.Payment.EFTTransactionId).ToList();

                    await printModel.PrintTenderLineReceipts(allTenders, false, PrintModel.ReceiptType.Customer);
                }
                else
                {
                    await printModel.PrintTenderLineReceipt(tenderLine, false, PrintModel.ReceiptType.Customer);
                }
            }
        }

        private async void VoidTenderLine(PaymentLine tenderLine)
        {
            AsyncDialog areYouSureDialog = new AsyncDialog(Activity);
            areYouSureDialog.SetMessage(Resource.String.void_tender_line_msg)
                .SetPositiveButton(Resource.String.yes)
                .SetNegativeButton(Resource.String.no);

            var result = await areYouSureDialog.Show();
            if (result == AsyncDialog.PosDialogResult.Positive)
            {
                // Shown for the duration of the void and dismissed once the void call returns.
                PosProgressDialog progressDialog = new PosProgressDialog(Activity);
                progressDialog.SetMessage(GetString(Resource.String.void_line_progress_msg));
                progressDialog.Show();

                if (tenderLine.Payment.TenderType.Function == TenderTypeFunction.CreditCard)
                {
                    // Card lines are voided through the payment service, together with the current
                    // terminal and transaction.
                    await voidService.Void(AppData.Transaction, AppData.TerminalGetCurrent(Activity), tenderLine, true);
                }
                else
                {
                    // Other tenders are voided on the transaction by line number, with no call to
                    // the service.
                    AppData.Transaction.VoidTenderLine(tenderLine.LineNumber);
                }

                progressDialog.Dismiss();

                // Redraws the existing rows so a voided line turns red; the snapshot list is not
                // filtered again, so lines added by the void do not appear.
                adapter.NotifyDataSetChanged();
            }
        }

        public override async void OnResume()
        {
            // base.OnResume runs first, before any await, so the lifecycle call completes
            // normally.
            base.OnResume();

            // Runs on every resume, so the screen also closes when the user returns to it after
            // all tenders are gone. For example, a transaction with zero tender lines shows the
            // void-sale message, and the activity finishes once the dialog closes.
            if (AppData.Transaction.TenderLines.Count == 0)
            {
                AsyncDialog alertDialog = new AsyncDialog(Activity);
                alertDialog.SetMessage(Resource.String.void_sale_msg);
                alertDialog.SetPositiveButton(Resource.String.ok);

                await alertDialog.Show();
                Activity.Finish();
            }
        }
    }
}
