/*
 * Functions screen for recall, return by receipt, offline transactions, X and Z reports, tender
 * declaration and float entry. Clicks either start another activity or run an async flow. In the
 * report, declaration and float flows, the staff member's own permission is checked first; if it
 * is lacking, a manager must approve through ManagerPermissionDialog. Each flow then confirms the
 * action or asks for an amount, and hands it to TransactionModel with the current terminal's
 * store, terminal and staff ids. NetworkChangedAsync enables the buttons when connected and
 * disables all but offline transactions when not.
 */
using System;
using Android.OS;
using Android.Views;
using Presentation.Dialogs;
using Presentation.Models;
using Presentation.Views;
using Android.Widget;
using Presentation.Activities.Base;
using Presentation.Utils;
using Android.Content;
using Presentation.Activities.ReturnByReceipt;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Base.Utils;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;

namespace Presentation.Activities.RetailHomeFunctions
{
    public class RetailHomeFunctionsFragment : PosFragment, View.IOnClickListener
    {
        /// <summary>
        /// Created anew in each flow after the permission check; OnCreateView does not set it.
        /// </summary>
        private TransactionModel transactionModel;
        private ColoredButton recallButton;
        private ColoredButton returnByReceiptButton;
        private ColoredButton xReportButton;
        private ColoredButton offlineTransactionButton;
        private ColoredButton zReportButton;
        private ColoredButton floatEntryButton;
        private ColoredButton tenderDeclarationButton;

        /// <summary>
        /// The buttons are kept in fields because NetworkChangedAsync toggles them after the view
        /// is built.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
			var view = Presentation.Utils.Utils.ViewUtils.Inflate(inflater, Resource.Layout.RetailHomeFunctionsLayout, null, true);
            recallButton = view.FindViewById<ColoredButton>(Resource.Id.recallButton);
            returnByReceiptButton = view.FindViewById<ColoredButton>(Resource.Id.returnByReceiptButton);
            xReportButton = view.FindViewById<ColoredButton>(Resource.Id.xReportButton);
            offlineTransactionButton = view.FindViewById<ColoredButton>(Resource.Id.offlineTransactionButton);
            zReportButton = view.FindViewById<ColoredButton>(Resource.Id.zReportButton);
            tenderDeclarationButton = view.FindViewById<ColoredButton>(Resource.Id.tenderDecelerationButton);
            floatEntryButton = view.FindViewById<ColoredButton>(Resource.Id.floatEntryButton);

            recallButton.SetOnClickListener(this);
            returnByReceiptButton.SetOnClickListener(this);
            xReportButton.SetOnClickListener(this);
            offlineTransactionButton.SetOnClickListener(this);
            zReportButton.SetOnClickListener(this);
            tenderDeclarationButton.SetOnClickListener(this);
            floatEntryButton.SetOnClickListener(this);
            
            return view;
        }

        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.returnByReceiptButton:
                    ReturnByReceipt();
                    break;
                case Resource.Id.offlineTransactionButton:
                    Intent intentOffline = new Intent();
                    intentOffline.SetClass(this.Activity, typeof(OfflineTransactions.OfflineTransactionActivity));
                    StartActivity(intentOffline);
                    break;
                case Resource.Id.recallButton:
                    Intent intentRecall = new Intent();
                    intentRecall.SetClass(this.Activity, typeof(SuspendedTransactions.SuspendedTransactionsActivity));
                    StartActivity(intentRecall);
                    break;
                case Resource.Id.xReportButton:
                    PrintXReport();
                    break;
                case Resource.Id.zReportButton:
                    PrintZReport();
                    break;
                case Resource.Id.tenderDecelerationButton:
                    TenderDeclaration();
                    break;
                case Resource.Id.floatEntryButton:
                    FloatEntry();
                    break;
            }
        }

        /// <summary>
        /// The offline transactions button is enabled in both states; every other button follows
        /// connectivity.
        /// </summary>
        protected override void NetworkChangedAsync(bool isConnected)
        {
            base.NetworkChangedAsync(isConnected);
            if (isConnected)
            {
                recallButton.Enabled = true;
                returnByReceiptButton.Enabled = true;
                xReportButton.Enabled = true;
                offlineTransactionButton.Enabled = true;
                zReportButton.Enabled = true;
                floatEntryButton.Enabled = true;
                tenderDeclarationButton.Enabled = true;
            }
            else
            {
                recallButton.Enabled = false;
                returnByReceiptButton.Enabled = false;
                xReportButton.Enabled = false;
                offlineTransactionButton.Enabled = true;
                zReportButton.Enabled = false;
                floatEntryButton.Enabled = false;
                tenderDeclarationButton.Enabled = false;
            }
        }

        private void ReturnByReceipt()
        {
            Intent intent = new Intent();
            intent.SetClass(this.Activity, typeof(ReturnByReceiptActivity));
            StartActivity(intent);
        }

        /// <summary>
        /// Any manager dialog result other than Positive ends the flow before the Yes/No prompt.
        /// The same gate opens the Z report flow.
        /// </summary>
        private async void PrintXReport()
        {
            if (!AppData.TerminalGetCurrent(this.Context).Staff.CanPrintXYZReports())
            {
                ManagerPermissionDialog dialog = new ManagerPermissionDialog(this.Context, PermissionEntry.XZReportPos);
                AsyncDialog.PosDialogResult result = await dialog.Show();
                if (result != AsyncDialog.PosDialogResult.Positive)
                    return;
            }

            transactionModel = new TransactionModel(this.Activity, null);

            AsyncDialog dialog1 = new AsyncDialog(this.Activity);
            dialog1.SetMessage(Resource.String.PrintXReport);
            dialog1.SetPositiveButton(Resource.String.Yes);
            dialog1.SetNegativeButton(Resource.String.No);
            AsyncDialog.PosDialogResult result1 = await dialog1.Show();
            if (result1 == AsyncDialog.PosDialogResult.Positive)
            {
                // The final argument true asks for an X report; the Z report flow passes false.
                // The call's result is not used here.
                transactionModel.PrintXZReport(AppData.TerminalGetCurrent(this.Activity).Store.Id, AppData.TerminalGetCurrent(this.Activity).Id, AppData.TerminalGetCurrent(this.Activity).Staff.Id, true);
            }

        }

        /// <summary>
        /// Same flow as PrintXReport, with its own prompt text and false as the last argument for a
        /// Z report.
        /// </summary>
        private async void PrintZReport()
        {
            if (!AppData.TerminalGetCurrent(this.Context).Staff.CanPrintXYZReports())
            {
                ManagerPermissionDialog dialog = new ManagerPermissionDialog(this.Context, PermissionEntry.XZReportPos);
                AsyncDialog.PosDialogResult result = await dialog.Show();
                if (result != AsyncDialog.PosDialogResult.Positive)
                    return;
            }

            transactionModel = new TransactionModel(this.Activity, null);

            AsyncDialog dialog1 = new AsyncDialog(this.Activity);
            dialog1.SetMessage(Resource.String.PrintZReport);
            dialog1.SetPositiveButton(Resource.String.Yes);
            dialog1.SetNegativeButton(Resource.String.No);
            AsyncDialog.PosDialogResult result1 = await dialog1.Show();
            if (result1 == AsyncDialog.PosDialogResult.Positive)
            {
                transactionModel.PrintXZReport(AppData.TerminalGetCurrent(this.Activity).Store.Id, AppData.TerminalGetCurrent(this.Activity).Id, AppData.TerminalGetCurrent(this.Activity).Staff.Id, false);
            }
        }

        /// <summary>
        /// Uses CanTenderDeclaration and the TendelDecl permission entry. The tender type is fixed
        /// to cash, and false as ShiftChange's fifth argument separates it from float entry.
        /// </summary>
        private async void TenderDeclaration()
        {
            if (!AppData.TerminalGetCurrent(this.Context).Staff.CanTenderDeclaration())
            {
                ManagerPermissionDialog managerPermissionDialog = new ManagerPermissionDialog(this.Context, PermissionEntry.TendelDecl);
                AsyncDialog.PosDialogResult result = await managerPermissionDialog.Show();
                if (result != AsyncDialog.PosDialogResult.Positive)
                    return;
            }

            transactionModel = new TransactionModel(this.Activity, null);
            TenderTypeName tenderType = TenderTypeName.Cash;

            EditTextDialog dialog = new EditTextDialog(this.Activity);
            dialog.SetTitle(Resource.String.TenderDeclaration);
            dialog.SetPositiveButton(Resource.String.Ok);
            dialog.SetNegativeButton(Resource.String.Cancel);
            AsyncDialog.PosDialogResult result1 = await dialog.Show();
            if (result1 == AsyncDialog.PosDialogResult.Positive)
            {
                // The text is checked with IsNumeric before ParseDecimal. Input such as "12a" only
                // shows the NotAValidInput message with that text filled in and sends nothing.
                // Pressing Cancel also sends nothing.
                if (DecimalUtils.IsNumeric(dialog.EditText.Text))
                {
                    transactionModel.ShiftChange(AppData.TerminalGetCurrent(this.Activity).Store.Id, AppData.TerminalGetCurrent(this.Activity).Id, AppData.TerminalGetCurrent(this.Activity).Staff.Id, DecimalUtils.ParseDecimal(dialog.EditText.Text), false, tenderType);
                }
                else
                {
                    AsyncDialog dialog1 = new AsyncDialog(this.Activity);
                    dialog1.SetMessage(String.Format(Resources.GetString(Resource.String.NotAValidInput), dialog.EditText.Text));
                    dialog1.SetPositiveButton(Resource.String.Ok);
                    await dialog1.Show();
                }
            }
        }

        /// <summary>
        /// Mirrors TenderDeclaration with the CanFloatingDeclaration check, the FloatEntry
        /// permission entry and its own title. It passes true as ShiftChange's fifth argument.
        /// </summary>
        private async void FloatEntry()
        {
            if (!AppData.TerminalGetCurrent(this.Context).Staff.CanFloatingDeclaration())
            {
                ManagerPermissionDialog managerPermissionDialog = new ManagerPermissionDialog(this.Context, PermissionEntry.FloatEntry);
                AsyncDialog.PosDialogResult result = await managerPermissionDialog.Show();
                if (result != AsyncDialog.PosDialogResult.Positive)
                    return;
            }

            transactionModel = new TransactionModel(this.Activity, null);
            TenderTypeName tenderType = TenderTypeName.Cash;

            EditTextDialog dialog = new EditTextDialog(this.Activity);
            dialog.SetTitle(Resource.String.functions_float_entry);
            dialog.SetPositiveButton(Resource.String.Ok);
            dialog.SetNegativeButton(Resource.String.Cancel);
            AsyncDialog.PosDialogResult result1 = await dialog.Show();
            if (result1 == AsyncDialog.PosDialogResult.Positive)
            {
                // Non-numeric input is handled as in TenderDeclaration: a message shows the
                // rejected text and no shift change is sent.
                if (DecimalUtils.IsNumeric(dialog.EditText.Text))
                {
                    transactionModel.ShiftChange(AppData.TerminalGetCurrent(this.Activity).Store.Id, AppData.TerminalGetCurrent(this.Activity).Id, AppData.TerminalGetCurrent(this.Activity).Staff.Id, DecimalUtils.ParseDecimal(dialog.EditText.Text), true, tenderType);
                }
                else
                {
                    AsyncDialog dialog1 = new AsyncDialog(this.Activity);
                    dialog1.SetMessage(String.Format(Resources.GetString(Resource.String.NotAValidInput), dialog.EditText.Text));
                    dialog1.SetPositiveButton(Resource.String.Ok);
                    await dialog1.Show();
                }
            }
        }
    }
}
