/*
 * Runs the payment screen for the sale or refund held in AppData.Transaction: it shows the totals,
 * lets staff add cash, card or loyalty-point tenders, and finishes by posting the transaction,
 * printing a receipt and emailing it. Each pay button opens NumpadActivity with a request code.
 * OnActivityResult either adds the tender directly or passes card amounts to the purchase or
 * refund service, which were given this fragment as their controller (PrintReceipts,
 * CheckTransactionStatus, RecoverTransaction, HandleError). After each change,
 * ValidateTransactionStatus decides whether to post, ask for change or just redisplay. The status
 * field records how far posting has got and is kept in the saved-instance bundle, so OnResume can
 * continue an interrupted posting.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Infrastructure.Services;
using LSPay.Domain.EFT;
using LSPay.Factory.Droid;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Pos.Currencies;
using LSRetail.Omni.Domain.DataModel.Pos.Payments;
using LSRetail.Omni.Domain.DataModel.Pos.Utils;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes.SpecialCase;
using LSRetail.Omni.Domain.DataModel.Base.Utils;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members.SpecialCase;
using Presentation.Activities.Numpad;
using Presentation.Activities.RetailHome;
using Presentation.Activities.TenderLine;
using Presentation.Activities.Base;
using Presentation.Dialogs;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using Presentation.Views;
using PaymentService;
using LSRetail.Omni.GUIExtensions.Android.Text;
using Presentation.Activities.CashBack;
using DecimalUtils = Presentation.Utils.Utils.DecimalUtils;
using TenderType = LSRetail.Omni.Domain.DataModel.Pos.TenderTypes.TenderType;
using AuthorizationStatus = LSRetail.Omni.Domain.DataModel.Pos.Payments.AuthorizationStatus;

namespace Presentation.Activities.Payment
{
    /// <summary>
    /// Implements the purchase, refund and recovery controller interfaces so the payment services
    /// can report back into this screen; View.IOnClickListener routes all four pay and send buttons
    /// to OnClick.
    /// </summary>
    public class PaymentFragment : PosFragment, View.IOnClickListener, IPurchaseController, IRefundController, RecoveryService.IRecoveryController
    {
        #region Fields

        #region Constant

        /// <summary>
        /// Request codes passed to StartActivityForResult; OnActivityResult uses them to tell apart
        /// numpad, cash-back and signature results.
        /// </summary>
        private const int PayCashResultCode = 0;
        private const int PayCardResultCode = 1;
        private const int CashBackResultCode = 2;
        private const int PayCardCashBackResultCode = 3;
        private const int SignatureResultCode = 4;
        private const int PayLoyaltyPointsResultCode = 5;
        /// <summary>
        /// Bundle key under which the integer value of status is saved and restored across
        /// recreation.
        /// </summary>
        private const string StatusBundleCode = "StatusBundleCode";

        #endregion

        #region Fields

        /// <summary>
        /// Intent supplied through NewInstance; Init inspects it for a payment terminal response
        /// once setup is done, then sets it to null so the response is handled only once.
        /// </summary>
        private Intent paymentResponseIntent;
        /// <summary>
        /// Becomes true only at the end of Init; NetworkChangedAsync checks it so a reconnect does
        /// not start a recalculation while Init is still running.
        /// </summary>
        private bool isInitialized = false;
        /// <summary>
        /// Set by CheckTransactionType when the balance is negative; it flips the sign of numpad
        /// amounts, changes the button texts and routes card amounts to the refund service instead
        /// of the purchase service.
        /// </summary>
        private bool refundMode = false;
        /// <summary>
        /// Progress of the posting sequence; the enum values are ordered so
        /// PostRetailTransactionAsync can skip steps already completed.
        /// </summary>
        private PaymentStatus status = PaymentStatus.None;

        #endregion

        #region Widgets

        private TextView loyaltyContact;
        private TextView subTotal;
        private TextView discount;
        private TextView tax;
        private TextView payment;
        private TextView balance;

        private ColoredButton payPointsButton;
        private ColoredButton payCashButton;
        private ColoredButton payCardButton;
        private ColoredButton sendToRegisterButton;

        #endregion

        #region Models

        private TransactionModel transactionModel;
        private LoyaltyContactModel loyaltyContactModel;
        private CurrencyModel currencyModel;
        private PrintModel printModel;

        #endregion

        #region Services

        /// <summary>
        /// The purchase and refund services receive this fragment as controller; the recovery
        /// service is built on top of all three other services.
        /// </summary>
        private PurchaseService purchaseService;
        private RefundService refundService;
        private VoidService voidService;
        private RecoveryService recoveryService;

        #endregion

        /// <summary>
        /// Looked up by name in Init for the current store; they stay null if the lookup throws,
        /// and the matching pay button is then disabled.
        /// </summary>
        private TenderType cashTender;
        private TenderType cardTender;

        #endregion

        #region Life cycle methods

        /// <summary>
        /// The intent can carry a response from the payment terminal, which Init handles after
        /// recovery and recalculation.
        /// </summary>
        public static PaymentFragment NewInstance(Intent intent)
        {
            return new PaymentFragment { paymentResponseIntent = intent };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Models and services are created for each view; recoveryService is built last because
            // it needs the purchase, refund and void services already constructed.
            this.transactionModel = new TransactionModel(this.Activity, null);
            this.loyaltyContactModel = new LoyaltyContactModel(this.Activity);
            this.currencyModel = new CurrencyModel(this.Activity);
            this.purchaseService = new PurchaseService(this.Activity, this, AppData.SettingsService, AppData.TerminalGetCurrent(Context));
            this.refundService = new RefundService(this.Activity, this, AppData.SettingsService, AppData.TerminalGetCurrent(Context));
            this.voidService = new VoidService(this.Activity, AppData.SettingsService);
            this.recoveryService = new RecoveryService(this.Activity, this, AppData.SettingsService, this.purchaseService, this.refundService, this.voidService);
            this.printModel = new PrintModel(this.Activity);

            this.HasOptionsMenu = true;

            View view = ViewUtils.Inflate(inflater, Resource.Layout.payment_fragment, null, true);

            this.loyaltyContact = view.FindViewById<TextView>(Resource.Id.transactionLine3TextView);
            this.subTotal = view.FindViewById<TextView>(Resource.Id.paymentBalanceTextView);
            this.discount = view.FindViewById<TextView>(Resource.Id.paymentDiscountTextView);
            this.tax = view.FindViewById<TextView>(Resource.Id.paymentTaxTextView);
            this.payment = view.FindViewById<TextView>(Resource.Id.paymentPaidTextView);
            this.balance = view.FindViewById<TextView>(Resource.Id.paymentTotalTextView);
            this.payPointsButton = view.FindViewById<ColoredButton>(Resource.Id.paymentPayPointsButton);
            this.payPointsButton.SetOnClickListener(this);
            this.payCashButton = view.FindViewById<ColoredButton>(Resource.Id.paymentPayCashButton);
            this.payCardButton = view.FindViewById<ColoredButton>(Resource.Id.paymentPayCardButton);
            this.sendToRegisterButton = view.FindViewById<ColoredButton>(Resource.Id.sendToRegisterButton);

            this.payCashButton.SetOnClickListener(this);
            this.payCardButton.SetOnClickListener(this);
            this.sendToRegisterButton.SetOnClickListener(this);

            // CheckTransactionType sets button texts and refund mode from the current balance
            // before Init runs; Init is async void, so the view is returned before tender lookup
            // and recovery finish.
            CheckTransactionType();
            Init();

            return view;
        }

        /// <summary>
        /// While resumed, the fragment is registered as an observer of the host PosActivity;
        /// OnPause removes it again.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            if (this.Activity is PosActivity)
                (this.Activity as PosActivity).AddObserver(this);

            DisplayTransaction();

            // A status other than None means posting was interrupted, for example by recreation
            // after the app was closed. PostTransaction resumes it, and PostRetailTransactionAsync
            // skips the steps already recorded.
            if (this.status != PaymentStatus.None)
                PostTransaction();
        }

        public override void OnPause()
        {
            if (this.Activity is PosActivity)
                (this.Activity as PosActivity).RemoveObserver(this);

            base.OnPause();
        }

        /// <summary>
        /// Runs after OnCreateView and before OnResume, so the restored status is in place when
        /// OnResume decides whether to resume posting.
        /// </summary>
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            if (savedInstanceState != null)
            {
                this.status = (PaymentStatus)savedInstanceState.GetInt(StatusBundleCode);
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt(StatusBundleCode, (int)this.status);
        }

        /// <summary>
        /// Setup order matters: the tenders are loaded first, because recovery and the PIS response
        /// handlers take cardTender. Recovery then runs before any recalculation, and status
        /// validation comes after both.
        /// </summary>
        private async void Init()
        {
            try
            {
                this.cashTender = await this.transactionModel.GetTenderTypeByNameAsync(TenderTypeName.Cash, AppData.TerminalGetCurrent(this.Activity).Store.Id);
                this.cardTender = await this.transactionModel.GetTenderTypeByNameAsync(TenderTypeName.Card, AppData.TerminalGetCurrent(this.Activity).Store.Id);
            }
            catch (Exception ex)
            {
                // The error is reported and setup continues; the tender that failed to load stays
                // null, which disables its button below.
                await HandleError(ex);
            }

            // A pay button is disabled when its tender is missing, is an UnknownTenderType, or is
            // not flagged valid on mobile POS.
            if (this.cashTender == null || this.cashTender is UnknownTenderType || !this.cashTender.ValidOnMobilePOS)
                this.payCashButton.Enabled = false;

            if (this.cardTender == null || this.cardTender is UnknownTenderType || !this.cardTender.ValidOnMobilePOS)
                this.payCardButton.Enabled = false;

            // Payment data may have been lost, for example when the app closed during a card
            // payment, so the recovery service reconciles it behind a progress dialog before
            // anything else touches the transaction.
            if (AppData.Transaction.CouldHaveLostPaymentData)
            {
                PosProgressDialog progressDialog = new PosProgressDialog(this.Activity);
                progressDialog.SetMessage(GetString(Resource.String.recovering_payment));
                progressDialog.Show();

                await this.recoveryService.Recover(AppData.Transaction, AppData.TerminalGetCurrent(this.Activity), this.cardTender);

                progressDialog.Dismiss();
            }

            // A dirty transaction has changes that have not been recalculated, so totals are
            // recomputed before they are trusted.
            if (AppData.Transaction.IsDirty)
            {
                await this.CalculateRetailTransaction();
            }

            // Passing false stops an already complete transaction from being posted during setup.
            // An overtendered sale still opens the cash-back screen.
            this.ValidateTransactionStatus(false);

            if (this.paymentResponseIntent != null)
            {
                // A response is only handled when the intent carries data; the intent is cleared
                // either way.
                if (this.paymentResponseIntent.Data != null)
                    HandlePisResponse(this.paymentResponseIntent);

                this.paymentResponseIntent = null;
            }

            this.isInitialized = true;
        }

        #endregion

        #region Calculate retail transaction

        /// <summary>
        /// Recalculates the transaction remotely, using the refund calculation when a refunded
        /// receipt number is set and the normal remote calculation otherwise.
        /// </summary>
        private async Task CalculateRetailTransaction()
        {
            bool success = false;

            PosProgressDialog progressDialog = new PosProgressDialog(Context);
            progressDialog.SetMessage(Context.Resources.GetString(Resource.String.transaction_calculating_message));
            progressDialog.Show();

            if(string.IsNullOrEmpty(AppData.Transaction.RefundedReceiptNo))
            {
                success = await this.transactionModel.CalculateRetailTransactionRemotelyAsync();
            }
            else
            {
                success = await this.transactionModel.CalculateRefundTransaction();
            }

            // The display and refund mode are refreshed whether or not the calculation succeeded,
            // because the balance may have changed sign.
            DisplayTransaction();
            CheckTransactionType();

            progressDialog.Dismiss();

            // On failure the user chooses between Retry, which calls this method again and repeats
            // until it succeeds or the user gives up, and Reload app, which finishes the activity.
            if (!success)
            {
                AsyncDialog.PosDialogResult result = await new AsyncDialog(this.Activity)
                    .SetMessage(Resource.String.failed_to_calculate_transaction)
                    .SetPositiveButton(Resource.String.retry)
                    .SetNegativeButton(Resource.String.reload_app)
                    .Show();

                //retry
                if (result == AsyncDialog.PosDialogResult.Ok)
                {
                    await this.CalculateRetailTransaction();
                }
                else
                {
                    this.Activity.Finish();
                }
            }
        }

        #endregion

        #region Handling Transaction Recovery

        /// <summary>
        /// Tells the user the last payment response was problematic, then runs the same recovery as
        /// Init. Only a successful recovery leads to a status check, and that check may post the
        /// transaction.
        /// </summary>
        private async Task RecoverLostTransactionData()
        {
            AsyncDialog asyncDialog = new AsyncDialog(this.Activity);
            asyncDialog.SetMessage(Resource.String.problem_with_transaction_response);
            asyncDialog.SetPositiveButton(Resource.String.ok);
            await asyncDialog.Show();

            PosProgressDialog progressDialog = new PosProgressDialog(this.Activity);
            progressDialog.SetMessage(GetString(Resource.String.recovering_payment));
            progressDialog.Show();

            bool success = await this.recoveryService.Recover(AppData.Transaction, AppData.TerminalGetCurrent(this.Activity), this.cardTender);

            progressDialog.Dismiss();

            if (success)
                this.ValidateTransactionStatus(true);
        }

        #endregion

        #region Display transaction

        /// <summary>
        /// Refreshes the loyalty line and all amount fields from AppData.Transaction, formatting
        /// each amount with the app's decimal format.
        /// </summary>
        private void DisplayTransaction()
        {
            if (AppData.Transaction.LoyaltyContact != null)
            {
                // A contact that is an UnknownMemberContact falls through without changing the
                // visibility of the points button or contact line.
                if (!(AppData.Transaction.LoyaltyContact is UnknownMemberContact))
                {
                    this.payPointsButton.Visibility = ViewStates.Visible;
                    this.loyaltyContact.Visibility = ViewStates.Visible;
                    this.loyaltyContact.Text = AppData.Transaction.LoyaltyContact.Name + " - " + string.Format(this.GetString(Resource.String.points_available), AppData.Transaction.LoyaltyContact.FormatPoints(DecimalUtils.GetDecimalFormat(this.Activity)));
                }
            }
            else
            {
                this.payPointsButton.Visibility = ViewStates.Gone;
                this.loyaltyContact.Visibility = ViewStates.Gone;
            }

            this.subTotal.Text = AppData.Transaction.GrossAmount.RoundForDisplay(true, DecimalUtils.GetDecimalFormat(this.Activity));
            this.discount.Text = AppData.Transaction.TotalDiscount.RoundForDisplay(true, DecimalUtils.GetDecimalFormat(this.Activity));
            this.tax.Text = AppData.Transaction.TaxAmount.RoundForDisplay(true, DecimalUtils.GetDecimalFormat(this.Activity));
            this.payment.Text = AppData.Transaction.PaymentAmount.RoundForDisplay(true, DecimalUtils.GetDecimalFormat(this.Activity));
            this.balance.Text = AppData.Transaction.BalanceAmount.RoundForDisplay(true, DecimalUtils.GetDecimalFormat(this.Activity));
        }

        /// <summary>
        /// Derives refund mode from the balance sign. A zero balance counts as a sale and disables
        /// card and points payment, while cash stays enabled. A balance of -12.50 turns on refund
        /// mode, relabels the buttons as refunds and disables points payment.
        /// </summary>
        private void CheckTransactionType()
        {
            if (AppData.Transaction.BalanceAmount.Value >= decimal.Zero)
            {
                this.refundMode = false;

                if (AppData.Transaction.BalanceAmount.Value == decimal.Zero)
                {
                    this.payCardButton.Enabled = false;
                    this.payPointsButton.Enabled = false;
                }

                this.payCashButton.Text = GetString(Resource.String.pay_with_cash);
                this.payCardButton.Text = GetString(Resource.String.pay_with_card);
            }
            else if (AppData.Transaction.GrossAmount.Value < decimal.Zero || AppData.Transaction.BalanceAmount.Value < decimal.Zero)
            {
                refundMode = true;

                this.payCashButton.Text = GetString(Resource.String.refund_cash);
                this.payCardButton.Text = GetString(Resource.String.refund_card);
                this.payPointsButton.Enabled = false;
            }
        }

        #endregion

        #region On click

        /// <summary>
        /// Shared click handler for the pay, points and send-to-register buttons; each pay branch
        /// checks permissions, then opens the numpad with mode, limits and default amount in intent
        /// extras.
        /// </summary>
        public async void OnClick(View v)
        {
            // While payment data may have been lost, any click only triggers recovery and is not
            // acted on further; the user must click again afterwards.
            if (AppData.Transaction.CouldHaveLostPaymentData)
            {
                await RecoverLostTransactionData();
                return;
            }

            switch (v.Id)
            {
                case Resource.Id.paymentPayPointsButton:

                    // Staff without permission to add a payment need a manager to approve through
                    // a dialog; anything but OK cancels the click.
                    if (!AppData.TerminalGetCurrent(this.Context).Staff.CanAddPayment())
                    {
                        AsyncDialog.PosDialogResult managerResult = await new ManagerPermissionDialog(this.Context, PermissionEntry.PostSale).Show();
                        if (managerResult != AsyncDialog.PosDialogResult.Ok)
                            return;
                    }

                    if (AppData.Transaction.LoyaltyContact.Account.PointBalance == 0)
                    {
                        AsyncDialog dialog = new AsyncDialog(this.Activity);
                        dialog.SetMessage(Resource.String.contact_has_no_points);
                        dialog.SetPositiveButton(Resource.String.ok);
                        await dialog.Show();
                        return;
                    }

                    // The remaining balance is converted into points by dividing it by the LOY
                    // exchange rate's currency factor, then capped at the contact's point balance.
                    // A balance of 10.00 with a factor of 0.05 gives 200 points; if the contact
                    // has 150 points, 150 is offered.
                    var currency = currencyModel.GetCurrency("LOY");
                    var currencyExchRate = currencyModel.GetCurrencyExchRate("LOY");
                    Money remainingAmount = new Money(AppData.Transaction.BalanceAmount.Value / currencyExchRate.CurrencyFactor, currency);

                    if (remainingAmount.Value > AppData.Transaction.LoyaltyContact.Account.PointBalance)
                    {
                        remainingAmount = new Money(AppData.Transaction.LoyaltyContact.Account.PointBalance, currency);
                    }

                    Intent loyaltyIntent = new Intent();
                    loyaltyIntent.SetClass(this.Activity, typeof(NumpadActivity));
                    // The capped amount is used as both the default and the maximum, so the numpad
                    // cannot ask for more points than the balance needs or the contact holds.
                    loyaltyIntent.PutExtra("NumpadDefaultAmount", remainingAmount.RoundForDisplay(false, DecimalUtils.GetDecimalFormat(this.Activity)));
                    loyaltyIntent.PutExtra("NumpadMode", (int)NumpadFragment.NumpadMode.SpecificCurrencyInput);
                    loyaltyIntent.PutExtra("NumpadCurrency", "LOY");
                    loyaltyIntent.PutExtra("NumpadMax", remainingAmount.RoundForDisplay(false, DecimalUtils.GetDecimalFormat(this.Activity)));
                    loyaltyIntent.PutExtra("NumpadTitle", this.Resources.GetString(Resource.String.pay_with_loyalty_points));
                    loyaltyIntent.PutExtra("NumpadPrompt", this.GetString(Resource.String.specify_amount));
                    StartActivityForResult(loyaltyIntent, PayLoyaltyPointsResultCode);
                    break;

                case Resource.Id.paymentPayCashButton:

                    if (!AppData.TerminalGetCurrent(this.Context).Staff.CanAddPayment())
                    {
                        AsyncDialog.PosDialogResult managerResult = await new ManagerPermissionDialog(this.Context, PermissionEntry.PostSale).Show();
                        if (managerResult != AsyncDialog.PosDialogResult.Ok)
                            return;
                    }

                    // originalAmount is the exact absolute balance. defaultAmount is the balance
                    // rounded with the cash tender's RoundOff and RoundOffType. Both are formatted
                    // with the culture of the app's decimal format, which matches how the result
                    // is read back.
                    string originalAmount = Math.Abs(AppData.Transaction.BalanceAmount.Value).ToString(LSRetail.Omni.Domain.DataModel.Base.Utils.DecimalUtils.GetCultureInfo(DecimalUtils.GetDecimalFormat(this.Activity)));
                    string defaultAmount = Math.Abs(AppData.Transaction.BalanceAmount.RoundToUnit(this.cashTender.RoundOff, this.cashTender.RoundOffType)).ToString(LSRetail.Omni.Domain.DataModel.Base.Utils.DecimalUtils.GetCultureInfo(DecimalUtils.GetDecimalFormat(this.Activity)));
                    Intent moneyIntent = new Intent();
                    moneyIntent.SetClass(this.Activity, typeof(NumpadActivity));
                    moneyIntent.PutExtra("NumpadOriginalAmount", originalAmount);
                    moneyIntent.PutExtra("NumpadDefaultAmount", defaultAmount);
                    moneyIntent.PutExtra("NumpadMode", (int)NumpadFragment.NumpadMode.ForeignCurrencyInput);
                    moneyIntent.PutExtra("NumpadTitle", this.Resources.GetString(Resource.String.pay_with_cash));
                    moneyIntent.PutExtra("NumpadPrompt", this.GetString(Resource.String.specify_amount));
                    // In refund mode the numpad works with negative amounts and cannot go above
                    // the rounded refund due; OnActivityResult later negates the returned value.
                    if (refundMode)
                    {
                        moneyIntent.PutExtra("NumpadMax", defaultAmount);
                        moneyIntent.PutExtra("NumpadNegative", true);
                    }
                    StartActivityForResult(moneyIntent, PayCashResultCode);
                    break;

                case Resource.Id.paymentPayCardButton:

                    if (!AppData.TerminalGetCurrent(this.Context).Staff.CanAddPayment())
                    {
                        AsyncDialog.PosDialogResult managerResult = await new ManagerPermissionDialog(this.Context, PermissionEntry.PostSale).Show();
                        if (managerResult != AsyncDialog.PosDialogResult.Ok)
                            return;
                    }

                    Intent cardIntent = new Intent();
                    cardIntent.SetClass(this.Activity, typeof(NumpadActivity));
                    cardIntent.PutExtra("NumpadMode", (int)NumpadFragment.NumpadMode.CurrencyInput);
                    cardIntent.PutExtra("NumpadTitle", this.Resources.GetString(Resource.String.pay_with_card));
                    cardIntent.PutExtra("NumpadPrompt", this.GetString(Resource.String.specify_amount));
                    // A refund defaults to and is capped at the absolute balance. A sale only gets
                    // a default with no maximum, so overpaying by card is possible and is checked
                    // in PayCard.
                    if (refundMode)
                    {
                        cardIntent.PutExtra("NumpadDefaultAmount", Math.Abs(AppData.Transaction.BalanceAmount.Value).ToString(LSRetail.Omni.Domain.DataModel.Base.Utils.DecimalUtils.GetCultureInfo(DecimalUtils.GetDecimalFormat(this.Activity))));
                        cardIntent.PutExtra("NumpadMax", Math.Abs(AppData.Transaction.BalanceAmount.Value).ToString(LSRetail.Omni.Domain.DataModel.Base.Utils.DecimalUtils.GetCultureInfo(DecimalUtils.GetDecimalFormat(this.Activity))));
                        cardIntent.PutExtra("NumpadNegative", true);
                    }
                    else
                    {
                        cardIntent.PutExtra("NumpadDefaultAmount", AppData.Transaction.BalanceAmount.Value.ToString(LSRetail.Omni.Domain.DataModel.Base.Utils.DecimalUtils.GetCultureInfo(DecimalUtils.GetDecimalFormat(this.Activity))));
                    }
                    StartActivityForResult(cardIntent, PayCardResultCode);
                    break;

                case Resource.Id.sendToRegisterButton:
                    SendToRegister();
                    break;
            }
        }

        #endregion

        #region Handle activity responses

        /// <summary>
        /// Only results returned with Ok are handled; a cancelled numpad or dialog leaves the
        /// transaction unchanged.
        /// </summary>
        public override async void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode == (int)Result.Ok)
            {
                if (requestCode == PayCashResultCode)
                {
                    // The numpad returns a positive amount, so refunds are negated here before the
                    // tender is added.
                    var amount = decimal.Parse(data.Extras.GetString("NumpadResult"));

                    if (this.refundMode)
                    {
                        amount *= -1;
                    }

                    string currencyCode = data.Extras.GetString("NumpadCurrency");
                    var currencyModel = new CurrencyModel(this.Activity);
                    var currency = currencyModel.GetCurrency(currencyCode);
                    var currencyExchRate = currencyModel.GetCurrencyExchRate(currencyCode);

                    // A cash amount in the store currency becomes a cash tender after the
                    // round-off check. Any other currency becomes a currency tender converted with
                    // that currency's exchange rate.
                    if (AppData.Transaction.Terminal.Store.Currency.Id == currencyCode)
                    {
                        // Store-currency cash must be a multiple of the cash tender's RoundOff
                        // when one is set. With RoundOff 0.05, an amount of 10.03 leaves a
                        // remainder of 0.03, so the message is shown and no cash tender is added
                        // in this branch.
                        if (this.cashTender.RoundOff != decimal.Zero && amount % this.cashTender.RoundOff != decimal.Zero)
                        {
                            AsyncDialog dialog = new AsyncDialog(this.Activity);
                            dialog.SetMessage(string.Format(this.GetString(Resource.String.round_off_amount_cash), this.cashTender.RoundOff)).SetPositiveButton(Resource.String.ok);
                            await dialog.Show();
                        }
                        else if (!this.transactionModel.AddCashTender(AppData.Transaction, new Money(amount, AppData.Transaction.Terminal.Store.Currency)))
                            return;
                    }
                    else
                    {
                        if (!this.transactionModel.AddCurrencyTender(AppData.Transaction, amount, currency, currencyExchRate))
                            return;
                    }

                    // The transaction is saved locally before the status check, so a tender that
                    // was added survives the app closing.
                    await SaveTransaction();
                    ValidateTransactionStatus();
                }

                else if (requestCode == PayLoyaltyPointsResultCode)
                {
                    // The returned amount is in the numpad currency (LOY for points) and is added
                    // as a point tender using that currency's exchange rate.
                    var amount = decimal.Parse(data.Extras.GetString("NumpadResult"));

                    string currencyCode = data.Extras.GetString("NumpadCurrency");
                    var currencyModel = new CurrencyModel(this.Activity);
                    var currency = currencyModel.GetCurrency(currencyCode);
                    var currencyExchRate = currencyModel.GetCurrencyExchRate(currencyCode);

                    if (!this.transactionModel.AddPointTender(AppData.Transaction, new Money(amount, currency), currencyExchRate))
                        return;

                    await SaveTransaction();
                    ValidateTransactionStatus();
                }

                else if (requestCode == PayCardResultCode)
                {
                    decimal amount = 0;
                    // TryParse leaves amount at 0 when the text cannot be parsed, and PayCard then
                    // receives 0.
                    decimal.TryParse(data.Extras.GetString("NumpadResult"), out amount);

                    PayCard(amount);
                }

                else if (requestCode == CashBackResultCode)
                {
                    // Returning from the cash-back screen means change has been handled, so
                    // posting starts.
                    PostTransaction();
                }

                else if (requestCode == SignatureResultCode)
                {
                    ValidateTransactionStatus();
                }
            }
        }

        /// <summary>
        /// Validates a card amount and sends it to the payment terminal through the refund or
        /// purchase service; the results come back through the controller methods.
        /// </summary>
        private async void PayCard(decimal amount)
        {
           if (this.refundMode)
           {
                amount *= -1;
           }
           // When a card pays more than the balance, the excess becomes change and must be a
           // multiple of the change tender's RoundOff. With a balance of 20.00, an amount of 25.03
           // and RoundOff 0.05, the excess 5.03 leaves 0.03, so the message is shown and nothing
           // is sent.
           if(amount > AppData.Transaction.BalanceAmount.Value && this.cardTender.ChangeTenderType.RoundOff > decimal.Zero && (amount - AppData.Transaction.BalanceAmount.Value) % this.cardTender.ChangeTenderType.RoundOff != decimal.Zero)
           {
               AsyncDialog dialog = new AsyncDialog(this.Activity);
               dialog.SetMessage(string.Format(this.GetString(Resource.String.round_off_amount_card), this.cardTender.ChangeTenderType.RoundOff)).SetPositiveButton(Resource.String.ok);
               await dialog.Show();
               return;
           }

            // The transaction model must accept the card tender in the store currency before any
            // request goes out. The refund service receives the absolute value because amount was
            // negated for refunds above.
            if (await transactionModel.ValidateCardTenderCanBeAddedToTransaction(new Money(amount, AppData.Transaction.Terminal.Store.Currency)))
            {
                if (refundMode)
                {
                    PosProgressDialog progressDialog = new PosProgressDialog(this.Activity);
                    progressDialog.SetMessage(GetString(Resource.String.sending_refund_request));
                    progressDialog.Show();

                    await refundService.RefundAsync(AppData.Transaction, this.cardTender, Math.Abs(amount));

                    progressDialog.Dismiss();
                }
                else
                {
                    var progressDialog = new PosProgressDialog(this.Activity);
                    progressDialog.SetMessage(GetString(Resource.String.sending_payment_request));
                    progressDialog.Show();

                    await purchaseService.PurchaseAsync(AppData.Transaction, this.cardTender, amount);

                    progressDialog.Dismiss();
                }
            }
        }

        #endregion

        #region PIS

        /// <summary>
        /// Turns a payment terminal response intent into a TransactionResponse and dispatches it. A
        /// null response and transaction types other than purchase, void and refund are ignored.
        /// </summary>
        public async void HandlePisResponse(Intent intent)
        {
            TransactionResponse transactionResponse = purchaseService.GetPisTransactionResponse(intent);
            if (transactionResponse != null)
            {
                // This is for recovery of transaction when it was lost in app closure
                if (AppData.Transaction.CouldHaveLostPaymentData)
                {
                    await this.recoveryService.HandlePisResponse(transactionResponse, AppData.TerminalGetCurrent(this.Activity), this.cardTender);
                }
                else if (transactionResponse.TransactionType == TransactionType.Purchase)
                {
                    // Purchase
                    await this.purchaseService.HandlePisResponse(transactionResponse, this.cardTender);
                }

                else if (transactionResponse.TransactionType == TransactionType.Void)
                {
                    await voidService.HandlePisResponse(transactionResponse);
                }

                else if (transactionResponse.TransactionType == TransactionType.Refund)
                {
                    await refundService.HandlePisResponse(transactionResponse, this.cardTender);
                }
            }
        }

        #endregion

        #region Send to register

        /// <summary>
        /// Suspends the transaction remotely so a register can finish it. Only a successful suspend
        /// returns home, which also deletes the local copy.
        /// </summary>
        private async void SendToRegister()
        {
            if (await this.transactionModel.SuspendTransactionRemotelyWithDialog())
            {
                this.ReturnHome();
            }
        }

        #endregion

        #region Validating transaction status

        /// <summary>
        /// Acts on the transaction status computed for the current mode: a complete transaction is
        /// posted unless postIfPossible is false, an overtendered sale opens the cash-back screen,
        /// and an unpaid one is redisplayed. An overtendered refund is left as it is.
        /// </summary>
        private void ValidateTransactionStatus(bool postIfPossible = true)
        {
            switch (AppData.Transaction.GetStatus(this.refundMode))
            {
                case TransactionStatus.Complete:
                    {
                        if (postIfPossible)
                        {
                            PostTransaction();
                        }
                    }
                    break;
                case TransactionStatus.Overtendered:
                    {
                        if (!this.refundMode)
                        {
                            Intent changeIntent = new Intent();
                            changeIntent.SetClass(this.Activity, typeof(CashBackActivity));
                            StartActivityForResult(changeIntent, CashBackResultCode);
                        }
                    }
                    break;
                case TransactionStatus.Unpaid:
                    {
                        DisplayTransaction();
                    }
                    break;
            }
        }

        #endregion

        #region Post retail transaction

        /// <summary>
        /// Returns home only when posting, printing and emailing all went through; on failure the
        /// user stays on this screen.
        /// </summary>
        private async void PostTransaction()
        {
            if (await PostRetailTransactionAsync())
                ReturnHome();
        }

        /// <summary>
        /// Runs posting, receipt printing and receipt email as resumable steps, advancing status
        /// after each one so a repeated call, for example after recreation, skips what was done. If
        /// status is already Posted, posting is skipped and the call moves on to printing and
        /// email.
        /// </summary>
        public async Task<bool> PostRetailTransactionAsync()
        {
            bool success = false;

            if (this.status == PaymentStatus.None)
            {
                // If the remote post fails, status stays None and false is returned, so the next
                // call tries to post again.
                success = await this.transactionModel.PostRetailTransactionRemotelyAsync(refundMode, true);

                if(success)
                {
                    this.status = PaymentStatus.Posted;
                }
            }
            else
            {
                success = true;
            }

            if (success)
            {
                //Printing and emailing receipt
                if (this.status < PaymentStatus.PrintedTransactionReceipt)
                {
                    // When printing is optional the user is asked; status still advances to
                    // PrintedTransactionReceipt if they decline, so the question is not repeated
                    // on a resumed call.
                    if (MPOSFeatures.ReceiptPrintingOptional)
                    {
                        AsyncDialog printInDialog = new AsyncDialog(this.Context);
                        printInDialog.SetTitle(Resource.String.print_receipt_title);
                        printInDialog.SetMessage(Resource.String.print_receipt);
                        printInDialog.SetPositiveButton(Resource.String.yes);
                        printInDialog.SetNegativeButton(Resource.String.no);
                        if (await printInDialog.Show() == AsyncDialog.PosDialogResult.Ok)
                        {
                            await this.printModel.PrintTransactionReceipt(AppData.Transaction, AppData.Transaction.OfflinePosted);
                        }
                    }
                    else
                    {
                        await this.printModel.PrintTransactionReceipt(AppData.Transaction, AppData.Transaction.OfflinePosted);
                    }
                    this.status = PaymentStatus.PrintedTransactionReceipt;
                }
                if (this.status < PaymentStatus.SentReceiptEmail)
                {
                    // The email step is marked done even when the EmailReceipt feature flag turns
                    // it off, so later calls skip it.
                    if (AppData.TerminalGetCurrent(this.Activity).Features.GetFlagBool(FeatureFlagName.EmailReceipt, true))
                        await this.transactionModel.EmailReceipt("");

                    this.status = PaymentStatus.SentReceiptEmail;
                }

                return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// The local copy is deleted and AppData.Transaction is cleared before the home activity
        /// starts. ClearTop with SingleTop brings back an existing RetailHomeActivity and removes
        /// the activities above it.
        /// </summary>
        private async void ReturnHome()
        {
            await this.transactionModel.DeleteLocalRetailTransaction();
            AppData.Transaction = null;
            Intent intent = new Intent();
            intent.SetClass(this.Activity, typeof(RetailHomeActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            intent.AddFlags(ActivityFlags.SingleTop);
            StartActivity(intent);
        }

        #region Saving local retail transaction

        /// <summary>
        /// Deleting before saving leaves a single current local copy of the transaction.
        /// </summary>
        private async Task SaveTransaction()
        {
            await this.transactionModel.DeleteLocalRetailTransaction();
            await this.transactionModel.SaveLocalRetailTransaction();
        }

        #endregion

        #region Broadcast

        /// <summary>
        /// Transaction updates and added items only refresh the display; they do not recompute
        /// refund mode or button states.
        /// </summary>
        public override void BroadcastReceived(Intent intent)
        {
            base.BroadcastReceived(intent);
            string action = intent.Action;
            if (action == BroadcastUtils.TransactionUpdated || action == BroadcastUtils.RetailItemAddedToTransaction)
            {
                DisplayTransaction();
            }
        }

        #endregion

        #region Menu

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            inflater.Inflate(Resource.Menu.paymentmenu, menu);
        }

        /// <summary>
        /// The print tender lines entry opens TenderLineActivity; every selection is still passed
        /// to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.action_print_tender_lines:
                    {
                        Intent intent = new Intent();
                        intent.SetClass(this.Activity, typeof(TenderLineActivity));
                        StartActivity(intent);
                    }
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        #endregion

        #region Network change

        /// <summary>
        /// Send-to-register and points payment need the network, so both are disabled offline. On
        /// reconnect, points are enabled only for a sale with a nonzero balance, and a dirty
        /// transaction is recalculated, but only once Init has finished.
        /// </summary>
        protected async override void NetworkChangedAsync(bool isConnected)
        {
            base.NetworkChangedAsync(isConnected);

            if (isConnected)
            {
                this.sendToRegisterButton.Enabled = true;
                this.payPointsButton.Enabled = !this.refundMode && AppData.Transaction.BalanceAmount.Value != decimal.Zero;

                if (this.isInitialized && AppData.Transaction.IsDirty)
                {
                    await this.CalculateRetailTransaction();
                }
            }
            else
            {
                this.sendToRegisterButton.Enabled = false;
                this.payPointsButton.Enabled = false;
            }
        }

        #endregion
        /// <summary>
        /// Prints or offers a receipt for the last tender line after a card authorization. Nothing
        /// happens when the PrinterPrintReceiptsWithTransactionReceipt preference is set.
        /// </summary>
        public async Task PrintReceipts(AuthorizationStatus authorizationStatus)
        {
            if (!PreferenceUtils.GetBool(this.Context, "PrinterPrintReceiptsWithTransactionReceipt", false))
            {
                //Printing and emailing receipt
                if (authorizationStatus == AuthorizationStatus.Ok)
                {
                    await this.printModel.PrintTenderLineReceipt(AppData.Transaction.TenderLines.Last(), false, PrintModel.ReceiptType.Merchant);

                    AsyncDialog printInDialog = new AsyncDialog(this.Context);
                    printInDialog.SetTitle(Resource.String.payment_succeeded).SetMessage(this.Context.GetString(Resource.String.print_tender_line_receipt)).SetPositiveButton(Resource.String.yes).SetNegativeButton(Resource.String.no);
                    if (await printInDialog.Show() == AsyncDialog.PosDialogResult.Ok)
                    {
                        await this.printModel.PrintTenderLineReceipt(AppData.Transaction.TenderLines.Last(), false, PrintModel.ReceiptType.Customer);
                    }
                }
                else if (authorizationStatus == AuthorizationStatus.Unknown)
                {
                    AsyncDialog printInDialog = new AsyncDialog(this.Context);
                    printInDialog.SetTitle(Resource.String.payment_unknown).SetMessage(this.Context.GetString(Resource.String.print_tender_line_receipt)).SetPositiveButton(Resource.String.yes).SetNegativeButton(Resource.String.no);
                    if (await printInDialog.Show() == AsyncDialog.PosDialogResult.Ok)
                    {
                        await this.printModel.PrintTenderLineReceipt(AppData.Transaction.TenderLines.Last(), false, PrintModel.ReceiptType.Customer);
                    }
                }
                else if (authorizationStatus == AuthorizationStatus.Declined)
                {
                    AsyncDialog printInDialog = new AsyncDialog(this.Context);
                    printInDialog.SetTitle(Resource.String.payment_failed).SetMessage(this.Context.GetString(Resource.String.print_tender_line_receipt)).SetPositiveButton(Resource.String.yes).SetNegativeButton(Resource.String.no);
                    if (await printInDialog.Show() == AsyncDialog.PosDialogResult.Ok)
                    {
                        await this.printModel.PrintTenderLineReceipt(AppData.Transaction.TenderLines.Last(), false, PrintModel.ReceiptType.Customer);
                    }
                }
            }
        }
        /// <summary>
        /// Lets the services start the same dialog-driven recovery that OnClick uses.
        /// </summary>
        public Task RecoverTransaction()
        {
            return this.RecoverLostTransactionData();
        }
        public void Void(string eftTransactionId)
        {
        }
        /// <summary>
        /// Exceptions from the services and from Init are handed to the transaction model's UI
        /// handler with true as its second argument.
        /// </summary>
        public async Task HandleError(Exception exception)
        {
            await this.transactionModel.HandleUIExceptionAsync(exception, true);
        }
        /// <summary>
        /// Reports the signature step to the purchase service as done with true, without showing a
        /// signature screen.
        /// </summary>
        public void SignatureScreen()
        {
            this.purchaseService.OnSignatureDone(true);
        }
        /// <summary>
        /// Lets the services ask for a status check after a card result, with posting allowed.
        /// </summary>
        public void CheckTransactionStatus()
        {
            this.ValidateTransactionStatus();
        }

        /// <summary>
        /// Posting stages in order; the numeric values are saved in the bundle and compared with
        /// less-than, so their order must follow the order of the steps.
        /// </summary>
        public enum PaymentStatus
        {
            None = 0,
            Posted = 1,
            PrintedTransactionReceipt = 2,
            SentReceiptEmail = 3,
        }
    }
}
