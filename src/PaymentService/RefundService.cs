/*
 * Sends a card refund to the configured payment device and records the result on the POS
 * transaction. RefundAsync builds an amount breakdown, then either awaits a PED through
 * HandlePedRequest, hands a PIS the request by intent, or makes up a Pending reply when no device
 * is set. Direct replies, and PIS replies arriving via HandlePisResponse, go through
 * HandleRefundResponseAsync. That method stores the EFT id that RecoveryService compares against,
 * adds a negative card tender line, prints receipts and saves retail transactions. Errors,
 * printing, voiding and status checks are routed to a weakly held controller.
 */
using Android.Content;
using LSPay.Domain;
using EFT = LSPay.Domain.EFT;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Transactions;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Pos.Payments;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.Services.Pos.Transactions;
using Presentation.Utils;
using System.Threading.Tasks;

namespace PaymentService
{
    public class RefundService : BaseService
    {
        /// <summary>
        /// Weak so the service does not keep its controller alive; the RefundController property
        /// returns null once it has been collected.
        /// </summary>
        private readonly System.WeakReference<IRefundController> refundController;
        private readonly Terminal terminal;
        private readonly TransactionService transactionService;

        private IRefundController RefundController
        {
            get
            {
                if (refundController.TryGetTarget(out IRefundController controller))
                {
                    return controller;
                }
                return null;
            }
        }

        public RefundService(Context context,
            IRefundController refundController,
            SettingsService settingsService,
            Terminal terminal) : base(settingsService, context)
        {
            // Built here over a fresh repository rather than injected; used to save transactions
            // and add income/expense lines.
            transactionService = new TransactionService(new TransactionRepository());
            this.refundController = new System.WeakReference<IRefundController>(refundController);
            this.terminal = terminal;
        }

        public async Task RefundAsync(PayableTransaction transaction, TenderType cardTenderType, decimal amount)
        {
            var currencyCode = LSPay.Core.CurrencyCodeService.Instance.GetCurrencyCode(terminal.Store.Currency.Id);
            var refundRequest = new EFT.RefundRequest();
            var amountBreakDown = new EFT.AmountBreakdown();

            if (transaction is RetailTransaction retailTransaction)
            {
                // Tax is apportioned by the ratio of tax to the net amount, where net is gross
                // minus income/expense, and the ratio is zero when net is zero. Example: gross
                // 100, income/expense 0 and tax 20 give a ratio of 0.2. With balance -50,
                // refunding 60 gives cashback 10 and tax 10, while refunding 30 gives tax 6.
                decimal netAmount = retailTransaction.GrossAmount.Value - retailTransaction.IncomeExpenseAmount.Value;
                decimal taxPercentage = netAmount != 0 ? retailTransaction.TaxAmount.Value / netAmount : 0;
                if (amount > System.Math.Abs(retailTransaction.BalanceAmount.Value))
                {
                    amountBreakDown.CashbackAmount = amount - System.Math.Abs(retailTransaction.BalanceAmount.Value);
                    amountBreakDown.TaxAmount = taxPercentage * System.Math.Abs(retailTransaction.BalanceAmount.Value);
                }
                else
                {
                    amountBreakDown.TaxAmount = taxPercentage * System.Math.Abs(amount);
                }
            }

            // Non-retail transactions carry only this total and the currency.
            amountBreakDown.TotalAmount = amount;

            amountBreakDown.CurrencyCode = currencyCode;
            refundRequest.AmountBreakdown = amountBreakDown;
            refundRequest.TransactionId = "123456"; // This can be set to whatever you need to identify in other systems (POS Reciept Id? transaction id?) Max 16 positions. Alphanumerical. Unique per unit and day. EFT Mandatory but silly value on SAFT which wont provide you with info but also allowes "test"-values.
            EFT.TransactionResponse eftResp = null;
            // GetPaymentServiceProvider returns None when no device is configured, so the else
            // branch records the refund without contacting any hardware.
            if (SettingsService.GetPaymentServiceProvider(LSPay.Factory.Droid.ExternalAccessoryType.None) != LSPay.Factory.Droid.ExternalAccessoryType.None)
            {
                var eft = SettingsService.GetEaManagement().GetEFT();

                switch (eft)
                {
                    case EFT.IPED ped:
                        // Null means the error has already been reported, so nothing is recorded.
                        eftResp = await HandlePedRequest(ped, transaction, refundRequest);
                        if (eftResp == null)
                            return;
                        break;
                    case EFT.IPIS pis:
                        // The PIS result comes back later through HandlePisResponse, so nothing
                        // more happens here.
                        HandlePisRequest(pis, refundRequest);
                        return;
                }
            }
            else
            {
                // The made-up reply uses the request's breakdown and Pending status, which leads
                // to the Pending branch of HandleRefundResponseAsync.
                eftResp = new EFT.TransactionResponse
                {
                    AmountBreakdown = refundRequest.AmountBreakdown,
                    AuthorizationStatus = EFT.AuthorizationStatus.Pending
                };
            }
            
            await HandleRefundResponseAsync(eftResp, transaction, cardTenderType);
        }

        /// <summary>
        /// Wraps the refund in a session when the PED supports one and returns null after reporting
        /// any failure to start the session or perform the refund.
        /// </summary>
        private async Task<EFT.TransactionResponse> HandlePedRequest(EFT.IPED ped, PayableTransaction transaction, EFT.RefundRequest refundRequest)
        {
            EFT.TransactionResponse transactionResponse = null;

            if (ped is EFT.ISession session)
            {
                try
                {
                    await session.StartSessionAsync("123456");
                }
                catch (System.Exception exception)
                {
                    await this.RefundController.HandleError(exception);
                    return null;
                }
            }

            try
            {
               transactionResponse = await ped.RefundAsync(refundRequest);
            }
            catch (System.Exception exception)
            {
                if (exception is LSPay.Domain.ExternalAccessoryManagement.EAException ea
                    && ea.ErrorCode == LSPay.Domain.ExternalAccessoryManagement.EAException.EAErrorCode.LostConnection)
                {
                    // A lost connection means the device may have refunded without this app
                    // knowing, so the flag makes RecoveryService query it later.
                    transaction.CouldHaveLostPaymentData = true;
                }

                await this.RefundController.HandleError(exception);
                return null;
            }

            if (ped is EFT.ISession sessionT)
            {
                try
                {
                    await sessionT.FinishSessionAsync();
                }
                catch (System.Exception) { }
            }

            return transactionResponse;
        }

        private void HandlePisRequest(EFT.IPIS pis, EFT.RefundRequest refundRequest)
        {
            // The intent carries the refund request and targets the response activity in this
            // app's package.
            Intent intent = (Intent)pis.GetRefundInitiationService(refundRequest, Android.App.Application.Context.PackageName, "LSOmni.LSPayPisResponseActivity");
            this.Context.StartActivity(intent);
        }

        /// <summary>
        /// Acts only while the configured device is still a PIS. A usable reply is recorded on
        /// AppData.Transaction and clears the flag, while a null or failed one sets it so recovery
        /// will query again.
        /// </summary>
        public async Task HandlePisResponse(EFT.TransactionResponse transactionResponse, TenderType tenderType)
        {
            if (SettingsService.GetEaManagement().GetEFT() is EFT.IPIS)
            {
                if (transactionResponse != null && transactionResponse.AuthorizationStatus != EFT.AuthorizationStatus.Failed)
                {
                    await HandleRefundResponseAsync(transactionResponse, AppData.Transaction, tenderType);
                    AppData.Transaction.CouldHaveLostPaymentData = false;
                }
                else
                {
                    AppData.Transaction.CouldHaveLostPaymentData = true;
                }
            }
        }

        public async Task HandleRefundResponseAsync(
            EFT.TransactionResponse transactionResponse,
            PayableTransaction transaction,
            TenderType cardTenderType,
            bool acceptSignature = true)
        {
            // Failures are reported with the device's message, or null when there is no reply, and
            // the stored EFT id is left unchanged.
            if (transactionResponse == null || transactionResponse.AuthorizationStatus == EFT.AuthorizationStatus.Failed)
            {
                await this.RefundController.HandleError(new LSPay.Domain.ExternalAccessoryManagement.EAException(LSPay.Domain.ExternalAccessoryManagement.EAException.EAErrorCode.NotSpecified, transactionResponse?.EftMessage));
                return;
            }
            else
            {
                // Stored before the tender line is added, so the id stays saved even if adding the
                // line fails below.
                Plugin.Settings.CrossSettings.Current.AddOrUpdateValue(Constants.LastEftTransactionIdKey, transactionResponse.Ids.EFTTransactionId);
            }

            try
            {
                // The total is negated: refunding 25 adds a card tender line of -25 in the store
                // currency, and the tender type's enum name is stored as text.
                AddCardTender(
                        new Money(transactionResponse.AmountBreakdown.TotalAmount * -1M, terminal.Store.Currency),
                        transaction,
                        terminal,
                        cardTenderType,
                        "",
                        "",
                        System.Enum.GetName(typeof(EFT.TenderType), transactionResponse.TenderType),
                        "",
                        transactionResponse.Ids.EFTTransactionId,
                        transactionResponse.Ids.TransactionId,
                        transactionResponse.VerificationMethod,
                        transactionResponse.AuthorizationStatus,
                        PaymentTransactionType.Refund,
                        transactionResponse.CustomerReceipt,
                        transactionResponse.MerchantReceipt);
            }
            catch (System.Exception exception)
            {
                // Returns before any receipt is printed or any save is made.
                await this.RefundController.HandleError(exception);
                // If we end up here customer should be refunded but our POS did not manage to save the data, so we void the transaction on the terminal
                this.RefundController.Void(transactionResponse.Ids.EFTTransactionId);
                return;
            }

            // Successful and Unknown are handled alike: receipts are printed with the matching
            // status and retail transactions are saved. Statuses other than these and Pending add
            // the line but print and save nothing.
            if (transactionResponse.AuthorizationStatus == EFT.AuthorizationStatus.Successful)
            {
                // Print customer receipt
                await this.RefundController.PrintReceipts(AuthorizationStatus.Successful);

                if (transaction is RetailTransaction)
                {
                    await SaveTransaction((RetailTransaction)transaction, transactionService);
                }
            }
            else if (transactionResponse.AuthorizationStatus == EFT.AuthorizationStatus.Unknown)
            {
                // Print customer receipt
                await this.RefundController.PrintReceipts(AuthorizationStatus.Unknown);

                if (transaction is RetailTransaction)
                {
                    await SaveTransaction((RetailTransaction)transaction, transactionService);
                }
            }
            else if (transactionResponse.AuthorizationStatus == EFT.AuthorizationStatus.Pending)
            {
                // Print customer recipt
                await this.RefundController.PrintReceipts(AuthorizationStatus.Pending);

                // Only a positive surcharge adds an income/expense line, and this happens after
                // receipts are printed.
                if (transactionResponse.AmountBreakdown.SurchargeAmount > 0)
                {
                    AddIncomeExpenseToTransaction(transaction, transactionService, "1", transactionResponse.AmountBreakdown.SurchargeAmount, transactionResponse.Ids.EFTTransactionId);
                }

                if (transaction is RetailTransaction)
                {
                    await SaveTransaction((RetailTransaction)transaction, transactionService);
                }

                // Runs after saving so the controller can follow up on a refund that is still
                // pending.
                this.RefundController.CheckTransactionStatus();
            }
        }
    }
}
