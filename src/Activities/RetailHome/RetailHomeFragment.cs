/*
 * Retail home screen. Buttons open the sale, functions, item search or scan lookup, and journal
 * screens, and the options menu handles log off and hints. On every resume CheckTransaction
 * inspects the shared AppData.Transaction. An empty transaction is deleted locally and cleared,
 * and a refund-by-receipt transaction reopens the return screen. Any other transaction is
 * recalculated on the server before the sale screen opens; if that returns false, the user either
 * retries or is logged off.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using Presentation.Models;
using Presentation.Dialogs;
using Presentation.Activities.Base;
using Presentation.Activities.ReturnByReceipt;
using Presentation.Utils;
using Presentation.Activities.RetailHomeFunctions;
using Presentation.Activities.RetailItemSearch;
using Presentation.Activities.RetailScanLookup;
using AndroidX.Core.Content;

namespace Presentation.Activities.RetailHome
{
    public class RetailHomeFragment : PosFragment, View.IOnClickListener
    {
        private HintModel hintModel;
        private TransactionModel transactionModel;

        public static RetailHomeFragment NewInstance()
        {
            return new RetailHomeFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Both models are recreated each time the view is built, with null as the second
            // argument.
            hintModel = new HintModel(this.Activity, null);
            transactionModel = new TransactionModel(this.Activity, null);

            // Needed so that OnCreateOptionsMenu and OnOptionsItemSelected are called for this
            // fragment.
            this.HasOptionsMenu = true;
			var view = Presentation.Utils.Utils.ViewUtils.Inflate(inflater, Resource.Layout.RetailHomeLayout, null, true);
            var okButton = view.FindViewById<Views.ColoredButton>(Resource.Id.nextButton);
            var functionsButton = view.FindViewById<Views.ColoredButton>(Resource.Id.posFunctionsButton);
            var searchButton = view.FindViewById<Views.ColoredButton>(Resource.Id.searchButton);
            var journalButton = view.FindViewById<Views.ColoredButton>(Resource.Id.journalButton);

            functionsButton.SetOnClickListener(this);
            searchButton.SetOnClickListener(this);
            journalButton.SetOnClickListener(this);
            okButton.SetOnClickListener(this);

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Runs on every resume, so coming back from any screen started here rechecks the open
            // transaction.
            CheckTransaction();
        }

        private async void CheckTransaction()
        {
            if(AppData.Transaction != null)
            {
                if (AppData.Transaction.IsEmpty())
                {
                    // The local copy is deleted before the shared reference is cleared. A null
                    // AppData.Transaction is what stops later resumes from acting on it.
                    await transactionModel.DeleteLocalRetailTransaction();
                    AppData.Transaction = null;
                }
                else if (AppData.Transaction.IsRefundByReceiptTransaction)
                {
                    var intent = new Intent();
                    intent.SetClass(this.Activity, typeof(RetailPosReturn.RetailPosReturnActivity));
                    // The return screen receives the refunded receipt number under the
                    // "TransactionId" key.
                    intent.PutExtra("TransactionId", AppData.Transaction.RefundedReceiptNo);
                    StartActivity(intent);
                }
                else
                {
                    // The progress dialog covers the server round trip and is dismissed before the
                    // result is acted on.
                    PosProgressDialog progressDialog = new PosProgressDialog(this.Activity);
                    progressDialog.SetMessage(GetString(Resource.String.Loading));
                    progressDialog.Show();
                    bool hasServerTransaction = await transactionModel.CalculateRetailTransactionRemotelyAsync();
                    progressDialog.Dismiss();
                    if (hasServerTransaction)
                    {
                        StartPos();
                    }
                    else
                    {
                        // Reached when the server recalculation returns false. The positive button
                        // calls CheckTransaction again, which repeats the whole check with a new
                        // progress dialog. The negative button logs off without returning the user
                        // and without a confirmation prompt.
                        AsyncDialog dialog = new AsyncDialog(this.Activity);
                        dialog.SetMessage(Resource.String.AnOtherDevice);
                        dialog.SetPositiveButton(Resource.String.Abort);
                        dialog.SetNegativeButton(Resource.String.Close);
                        AsyncDialog.PosDialogResult result = await dialog.Show();
                        if (result == AsyncDialog.PosDialogResult.Positive)
                        {
                            CheckTransaction();
                        }
                        else
                        {
                            Logoff(false, false);
                        }
                    }
                }
            }
        }

        private void StartPos()
        {
            Intent intent = new Intent();
            intent.SetClass(this.Activity, typeof(RetailPos.RetailPosActivity));
            StartActivity(intent);
        }

        /// <summary>
        /// Forwards only when hosted by RetailHomeActivity; in any other host it does nothing.
        /// </summary>
        public void Logoff(bool returnUser = false, bool showConfirmation = true)
        {
            if (this.Activity is RetailHomeActivity)
            {
                ((RetailHomeActivity)this.Activity).Logoff(returnUser, showConfirmation);
            }
        }

        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.nextButton:
                    StartPos();
                    break;
                case Resource.Id.posFunctionsButton:
                    Intent intent = new Intent();
                    intent.SetClass(this.Activity, typeof(RetailHomeFunctionsActivity));
                    StartActivity(intent);
                    break;
                case Resource.Id.searchButton:
                    // A missing ItemLook flag counts as true, so scan lookup is the default. Only
                    // an explicit false opens item search.
                    if (AppData.TerminalGetCurrent(this.Activity).Features.GetFlagBool(FeatureFlagName.ItemLook, true))
                    {
                        Intent intentScanLookup = new Intent();
                        intentScanLookup.SetClass(this.Activity, typeof(RetailScanLookupActivity));
                        StartActivity(intentScanLookup);
                    }
                    else
                    {
                        Intent intentItemSearch = new Intent();
                        intentItemSearch.SetClass(this.Activity, typeof(RetailItemSearchActivity));
                        StartActivity(intentItemSearch);
                    }
                    break;
                case Resource.Id.journalButton:
                    Intent intentJournal = new Intent();
                    intentJournal.SetClass(this.Activity, typeof(Journal.JournalActivity));
                    StartActivity(intentJournal);
                    break;
            }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            // The inventory menu is added only if the inventory app package is installed and
            // InventoryViewPos is not switched off. That flag also defaults to true.
            if (Presentation.Utils.Utils.AppUtils.IsPackageInstalled("lsretail.omni.inventory.android", this.Activity) &&
                AppData.TerminalGetCurrent(this.Activity).Features.GetFlagBool(FeatureFlagName.InventoryViewPos, true))
            {
                inflater.Inflate(Resource.Menu.menu_retail_home_inventory, menu);
            }

            inflater.Inflate(Resource.Menu.menu_retail_home, menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Log off returns true so the base handler is skipped. The hint actions fall
                // through to the base handler.
                case Resource.Id.action_logoff:
                    Logoff(true, false);
                    return true;
                case Resource.Id.action_clearHint:
                    hintModel.ClearHints();
                    break;
                case Resource.Id.action_resetHint:
                    hintModel.ResetHints();
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
