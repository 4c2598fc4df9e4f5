/*
 * Lists transactions from the journal and lets the user reprint receipts for one of them. Each
 * resume reloads the journal, dropping voided transactions when the terminal has payments enabled.
 * Tapping a row stores it in selectedTransaction and opens a popup menu whose handler uses that
 * field to choose customer or merchant reprints. Each reprint reloads the transaction by id before
 * printing.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using LSRetail.Omni.Domain.DataModel.Base.Base;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using LSRetail.Omni.GUIExtensions.Android.Widget.RecyclerView;
using Presentation.Activities.Base;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;

namespace Presentation.Activities.Journal
{
    public class JournalFragment : PosFragment,
        PopupMenu.IOnMenuItemClickListener
    {
        private TransactionModel transactionModel;
        private PrintModel printModel;
        private RecyclerView recyclerView;
        private JournalAdapter adapter;
        /// <summary>
        /// Set by ItemClickedListener and read by OnMenuItemClick, so it always holds the last row
        /// tapped.
        /// </summary>
        private LSRetail.Omni.Domain.DataModel.Pos.Transactions.RetailTransaction selectedTransaction;

         public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)

        {
            transactionModel = new TransactionModel(Activity);
            printModel = new PrintModel(Activity);

            var view = ViewUtils.Inflate(inflater, Resource.Layout.journal_list_content);

            this.recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            this.recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            this.recyclerView.HasFixedSize = true;
            this.recyclerView.AddItemDecoration(new DefaultItemDecoration(this.Resources.GetDimensionPixelSize(Resource.Dimension.spacing_normal)));

            this.adapter = new JournalAdapter(ItemClickedListener);
            this.recyclerView.SetAdapter(this.adapter);

            return view;
        }

        /// <summary>
        /// Loading here instead of in OnCreateView refreshes the list every time the fragment comes
        /// back into view.
        /// </summary>
        public async override void OnResume()
        {
            base.OnResume();

            var transactions = await transactionModel.LoadTransactionsFromJournal();
            // With payments enabled voided transactions are hidden, e.g. 10 loaded with 2 voided
            // shows 8; otherwise all of them are listed.
            if (AppData.TerminalGetCurrent(Activity).Features.GetFlagBool(FeatureFlagName.PaymentsEnabled))
            {
                var postedTransactions = transactions.FindAll(x => x.Voided == false);
                adapter.SetItems(postedTransactions);
            }
            else
            {
                adapter.SetItems(transactions);
            }
        }

        private void ItemClickedListener(LSRetail.Omni.Domain.DataModel.Pos.Transactions.RetailTransaction retailTransaction, View clickedView)
        {
            this.selectedTransaction = retailTransaction;
            // The popup is anchored to the tapped row's view and aligned to its right edge.
            PopupMenu popupMenu = new PopupMenu(Activity, clickedView, GravityFlags.Right);
            popupMenu.MenuInflater.Inflate(Resource.Menu.transaction_options_menu, popupMenu.Menu);
            popupMenu.SetOnMenuItemClickListener(this);
            popupMenu.Show();
        }

        public bool OnMenuItemClick(IMenuItem item)
        {
            // Returning true marks the item handled; any other id returns false so the menu can
            // handle it.
            switch (item.ItemId)
            {
                case Resource.Id.customerReceiptMenu:
                    PrintCustomerReceipts(selectedTransaction.Id);
                    return true;
                case Resource.Id.merchantReceiptMenu:
                    PrintMerchantReceipts(selectedTransaction.Id);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Prints one customer receipt per card tender line first, then the transaction receipt,
        /// passing OfflinePosted on to it; other tenders get no tender-line receipt.
        /// </summary>
        private async void PrintCustomerReceipts(String transactionId)
        {
            var transaction = await transactionModel.LoadTransactionFromJournal(transactionId);

            var cardTypes = transaction.TenderLines.Where(x => x.Payment.TenderType.Function == TenderTypeFunction.Card);
            await printModel.PrintTenderLineReceipts(cardTypes.ToList(), false, PrintModel.ReceiptType.Customer);
            await printModel.PrintTransactionReceipt(transaction, transaction.OfflinePosted);
        }

        private async void PrintMerchantReceipts(String transactionId)
        {
            var transaction = await transactionModel.LoadTransactionFromJournal(transactionId);

            var cardTypes = transaction.TenderLines.Where(x => x.Payment.TenderType.Function == TenderTypeFunction.Card).ToList();
            // With no card tender lines there is no merchant receipt to print, so a message dialog
            // is shown and awaited instead.
            if(cardTypes.Count == 0)
            {
                var dialog = new AsyncDialog(Activity);
                dialog.SetMessage(Resource.String.NoPosTerminalsMessage);
                dialog.SetPositiveButton(Resource.String.Ok);
                await dialog.Show();
            }else
                await printModel.PrintTenderLineReceipts(cardTypes, false, PrintModel.ReceiptType.Merchant);
        }

    }
}
