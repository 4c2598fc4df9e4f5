/*
 * Lists offline-stored transactions, posts them to the server on request, and shows a status
 * dialog when a row is tapped. The list loads on each resume through TransactionModel and is
 * stored in transactions, which the post action walks through. After posting, the list is reloaded
 * so updated entries are shown. The post button is enabled only while the network is connected.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using LSRetail.Omni.GUIExtensions.Android.Widget.RecyclerView;
using Presentation.Activities.Base;
using Presentation.Dialogs;
using Presentation.Models;
using static Presentation.Utils.Utils;
using Presentation.Views;

namespace Presentation.Activities.OfflineTransactions
{
    public class OfflineTransactionFragment : PosFragment, View.IOnClickListener
    {
        private TransactionModel transactionModel;
        private RecyclerView recyclerView;
        private OfflineTransactionAdapter adapter;
        private ColoredButton postTransactionButton;
        private System.Collections.Generic.List<OffLineTransaction> transactions;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            transactionModel = new TransactionModel(Activity, null);
            View view = ViewUtils.Inflate(inflater, Resource.Layout.fragment_offline_transactions, null, true);

            postTransactionButton = view.FindViewById<ColoredButton>(Resource.Id.post_transaction_button);
            postTransactionButton.SetOnClickListener(this);

            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recycler_view);
            recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            recyclerView.HasFixedSize = true;
            recyclerView.AddItemDecoration(new DefaultItemDecoration(Resources.GetDimensionPixelSize(Resource.Dimension.recycler_view_diviver_padding)));

            // The adapter reports taps with the tapped transaction and its row view, which
            // ItemClickedListener receives.
            adapter = new OfflineTransactionAdapter(ItemClickedListener);
            recyclerView.SetAdapter(adapter);

            return view;
        }

        /// <summary>
        /// Reloads on every resume, so the list picks up changes made while the screen was hidden.
        /// The method is async void, so lifecycle callbacks do not wait for the load.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();

            // Passes false to GetOffLineTransactions; the reload after posting in
            // PostOfflineTransactions passes the same.
            transactions = await transactionModel.GetOffLineTransactions(false);
            adapter.SetItems(transactions);
        }

        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.post_transaction_button)
                PostOfflineTransactions();
        }

        /// <summary>
        /// The button state follows connectivity, so posting is not offered while offline.
        /// </summary>
        protected override void NetworkChangedAsync(bool isConnected)
        {
            base.NetworkChangedAsync(isConnected);

            if (isConnected)
                postTransactionButton.Enabled = true;
            else
                postTransactionButton.Enabled = false;
        }

        private async void PostOfflineTransactions()
        {
            PosProgressDialog progressDialog = new PosProgressDialog(Context);
            progressDialog.SetMessage(Context.Resources.GetString(Resource.String.posting_offline_transactions));
            progressDialog.Show();

            // Transactions are posted one at a time in list order, and the loop stops at the first
            // failure, leaving the rest for a later attempt.
            foreach (OffLineTransaction transaction in transactions)
            {
                var result = await transactionModel.PostOfflineTransactionRemotely(transaction.RetailTransaction.Id, false);
                if (!result)
                    break;
            }

            // The reload replaces the list so each transaction's posted state reflects this run
            // before the progress dialog closes.
            transactions = await transactionModel.GetOffLineTransactions(false);
            adapter.SetItems(transactions);

            progressDialog.Dismiss();
        }

        private async void ItemClickedListener(OffLineTransaction transaction, View view)
        {
            View transactionDialogView = ViewUtils.Inflate(LayoutInflater.From(Activity), Resource.Layout.fragment_offline_transactions_dialog, null, true);

            TextView TransactionStatusColumn = transactionDialogView.FindViewById<TextView>(Resource.Id.TransactionStatusColumn);
            TextView TransactionStatusLabel = transactionDialogView.FindViewById<TextView>(Resource.Id.TransactionStatusLabel);

            // The status text and colour come from transaction.Posted: good highlight for posted,
            // bad for not posted.
            if (transaction.Posted)
            {
                TransactionStatusColumn.Text = GetString(Resource.String.offline_transaction_posted);
                TransactionStatusColumn.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.highlight_good)));
            }
            else
            {
                TransactionStatusColumn.Text = GetString(Resource.String.offline_transaction_not_posted);
                TransactionStatusColumn.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.highlight_bad)));
            }

            // When an email is stored, the status label is hidden and only the status column is
            // shown.
            if (!string.IsNullOrEmpty(transaction.Email))
            {
                TransactionStatusLabel.Visibility = ViewStates.Gone;
            }

            AsyncDialog dialog = new AsyncDialog(Activity);
            dialog.SetTitle(Resource.String.offline_transaction_details);
            dialog.SetView(transactionDialogView);
            dialog.SetPositiveButton(Resource.String.OK);
            // The dialog is awaited, so the method waits for it to close.
            await dialog.Show();
        }
    }
}
