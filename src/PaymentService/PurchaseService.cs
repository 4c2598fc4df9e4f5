/*
 * Runs a card purchase for a POS transaction and turns the result into a tender line.
 * PurchaseAsync computes the amount breakdown and picks one of three paths. A PED device answers
 * inline, and a PIS app is started through an Intent whose answer can later be passed to
 * HandlePisResponse. With no payment provider set, an approved response is made locally. Each
 * answer that arrives goes through HandlePurchaseResponseAsync, which adds the tender, prints
 * receipts, saves the transaction and calls back to the controller, which is held weakly.
 */
using Android.Content;
using Android.Runtime;
using LSPay.Core;
using LSPay.Domain;
using LSPay.Domain.EFT;
using LSPay.Domain.ExternalAccessoryManagement;
using LSPay.Factory.Droid;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.Services.Pos.Transactions;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Transactions;
using Plugin.Settings;
using System;
using System.Threading.Tasks;

namespace PaymentService
{
    public class PurchaseService : BaseService
    {
        /// <summary>
        /// Held weakly so this service does not keep the controller alive; the property returns
        /// null once the controller has been collected.
        /// </summary>
        private readonly WeakReference<IPurchaseController> purchaseController;
        private readonly Terminal terminal;

        /// <summary>
        /// Created with its own repository; used to save unfinished transactions and to add
        /// surcharges.
        /// </summary>
        private TransactionService transactionService;

        private IPurchaseController PurchaseController
        {
            get
            {
                IPurchaseController target;
                if (purchaseController.TryGetTarget(out target))
                    return target;
                return null;
            }
        }

        public PurchaseService(Context context, IPurchaseController purchaseController, SettingsService settingsService, Terminal terminal) :
            base(settingsService, context)
        {
            transactionService = new TransactionService(new TransactionRepository());
            this.purchaseController = new WeakReference<IPurchaseController>(purchaseController);
            this.terminal = terminal;
        }

        /// <summary>
        /// Entry point for one card payment of amount, which may exceed the open balance so that
        /// the excess becomes cashback.
        /// </summary>
        public async Task PurchaseAsync(LSRetail.Omni.Domain.DataModel.Pos.Transactions.PayableTransaction transaction, LSRetail.Omni.Domain.DataModel.Pos.TenderTypes.TenderType cardTenderType, decimal amount)
        {
            // This flag is set when an earlier PED call failed with EA_EXCEPTION or a PIS answer
            // was missing, and in that case the controller recovers instead of starting a new
            // charge.
            if (transaction.CouldHaveLostPaymentData)
            {
                //Last time when making the payment it crashed
                await PurchaseController.RecoverTransaction();
                return;
            }

            CurrencyCode currencyCode = CurrencyCodeService.Instance.GetCurrencyCode(terminal.Store.Currency.Id);

            PurchaseRequest purchaseRequest = new PurchaseRequest();

            AmountBreakdown amountBreakdown = new AmountBreakdown();

            if (transaction is RetailTransaction t)
            {
                // The tax rate is tax divided by gross minus income/expense, or 0 when those two
                // are equal, which avoids a division by zero. Example: gross 120, income/expense
                // 20 and tax 20 give a rate of 0.2. With balance -50 and amount 60, cashback is 10
                // and tax is 0.2 × 50 = 10. With amount 40, tax is 8.
                var taxPercentage = t.GrossAmount.Value != t.IncomeExpenseAmount.Value ? t.TaxAmount.Value / (t.GrossAmount.Value - t.IncomeExpenseAmount.Value) : 0;
                if (amount > Math.Abs(t.BalanceAmount.Value))
                {
                    amountBreakdown.CashbackAmount = amount - Math.Abs(t.BalanceAmount.Value);
                    amountBreakdown.TaxAmount = taxPercentage * Math.Abs(t.BalanceAmount.Value);
                }
                else
                {
                    amountBreakdown.TaxAmount = taxPercentage * Math.Abs(amount);
                }
            }

            // Total always equals the requested amount, cashback included; non-retail transactions
            // get no tax or cashback split.
            amountBreakdown.TotalAmount = amount;

            amountBreakdown.CurrencyCode = currencyCode;

            purchaseRequest.AmountBreakdown = amountBreakdown;

            // Each request gets a fresh GUID, so two calls never share a transaction id.
            purchaseRequest.TransactionId = Guid.NewGuid().ToString();

            TransactionResponse transactionResponse = null;

            // With a provider configured, the EFT device type chooses the PED or PIS path. A
            // device that is neither leaves the response null, and HandlePurchaseResponseAsync
            // reports that as an unknown error.
            if (SettingsService.GetPaymentServiceProvider(ExternalAccessoryType.None) != ExternalAccessoryType.None)
            {
                IEFT eft = SettingsService.GetEaManagement().GetEFT();
                if (eft is IPED ped)
                {
                    transactionResponse = await HandlePedRequest(ped, transaction, purchaseRequest);
                    // Null means the failure was already shown to the user.
                    if (transactionResponse == null)
                        return;
                }
                else
                if (eft is IPIS pis)
                {
                    HandlePisRequest(pis, purchaseRequest);
                    //Pis is not gonna follow through so no need for further calls
                    return;
                }
            }
            else
            {
                // With no provider, the purchase is approved locally with an undefined tender type
                // and an empty EFT id, and then follows the normal response path.
                transactionResponse = new TransactionResponse();
                transactionResponse.AmountBreakdown = purchaseRequest.AmountBreakdown;
                transactionResponse.TenderType = TenderType.Undefined;
                transactionResponse.Ids.EFTTransactionId = "";
                transactionResponse.AuthorizationStatus = LSPay.Domain.EFT.AuthorizationStatus.Approved;
            }

            await HandlePurchaseResponseAsync(transactionResponse, transaction, cardTenderType);
        }

        /// <summary>
        /// Wraps a PED purchase in a session when the device supports one. If starting the session
        /// or the purchase fails, the error is shown and null is returned, and the caller then
        /// stops.
        /// </summary>
        private async Task<TransactionResponse> HandlePedRequest(IPED ped, PayableTransaction transaction, PurchaseRequest purchaseRequest)
        {
            if (ped is ISession sessionPed)
            {
                try
                {
                    await sessionPed.StartSessionAsync("123456");
                }
                catch (Exception e)
                {
                    await HandleError(e);
                    return null;
                }
            }
            TransactionResponse transactionResponse;
            try
            {
                transactionResponse = await ped.PurchaseAsync(purchaseRequest);
            }
            catch (Exception e)
            {
                // Only this error code marks the transaction as possibly charged without a
                // recorded result, which sends the next PurchaseAsync call into recovery.
                if (e is EAException && ((EAException)e).ErrorCode == EAException.EAErrorCode.EA_EXCEPTION)
                {
                    transaction.CouldHaveLostPaymentData = true;
                }
                await HandleError(e);
                return null;
            }
            // Finishing the session is best effort: its errors are ignored and the purchase
            // response is still returned.
            if (ped is ISession finishSessionPed)
            {
                try
                {
                    await finishSessionPed.FinishSessionAsync();
                }
                catch (Exception ex) { }
            }
            return transactionResponse;
        }

        /// <summary>
        /// Hands the request to an external app; the result comes back to the named response
        /// activity, not to this call.
        /// </summary>
        private void HandlePisRequest(IPIS pis, PurchaseRequest purchaseRequest)
        {
            var intent = (Intent)pis.GetPurchaseInitiationService(purchaseRequest, Android.App.Application.Context.PackageName, "LSOmni.LSPayPisResponseActivity");
            Context.StartActivity(intent);
        }

        /// <summary>
        /// Completes a PIS payment against the shared AppData transaction. A usable status adds the
        /// tender and clears the lost-data flag, while a null or Unknown response sets the flag so
        /// the next PurchaseAsync recovers. Nothing happens when the current device is not an IPIS.
        /// </summary>
        public async Task HandlePisResponse(TransactionResponse transactionResponse, LSRetail.Omni.Domain.DataModel.Pos.TenderTypes.TenderType tenderType)
        {
            IPIS pis = SettingsService.GetEaManagement().GetEFT() as IPIS;
            if (pis != null)
            {
                if (transactionResponse != null && transactionResponse.AuthorizationStatus != LSPay.Domain.EFT.AuthorizationStatus.Unknown)
                {
                    await HandlePurchaseResponseAsync(transactionResponse, Presentation.Utils.AppData.Transaction, tenderType);
                    Presentation.Utils.AppData.Transaction.CouldHaveLostPaymentData = false;
                }
                else
                {
                    Presentation.Utils.AppData.Transaction.CouldHaveLostPaymentData = true;
                }
            }
        }

        /// <summary>
        /// Common end of every purchase path; passing acceptSignature as false skips the signature
        /// screen on approval.
        /// </summary>
        public async Task HandlePurchaseResponseAsync(TransactionResponse transactionResponse, PayableTransaction transaction, LSRetail.Omni.Domain.DataModel.Pos.TenderTypes.TenderType cardTenderType, bool acceptSignature = true)
        {
            if (transactionResponse == null || transactionResponse.AuthorizationStatus == LSPay.Domain.EFT.AuthorizationStatus.Unknown)
            {
                await HandleError(new EAException(EAException.EAErrorCode.UNKNOWN, transactionResponse?.EftMessage));
            }
            else
            {
                // The EFT id is stored before the tender is added, so it is kept even if adding
                // the tender fails.
                CrossSettings.Current.AddOrUpdateValue(Constants.LastEftTransactionIdKey, transactionResponse.Ids.EFTTransactionId);
                try
                {
                    // Auth code and EFT message are left empty, and the card type is the name of
                    // the response's tender type enum value.
                    this.AddCardTender(new Money(transactionResponse.AmountBreakdown.TotalAmount, terminal.Store.Currency), transaction, terminal, cardTenderType, "", 
                    transactionResponse.CardDetails.CardNumber, Enum.GetName(typeof(TenderType), transactionResponse.TenderType), "", transactionResponse.Ids.EFTTransactionId, transactionResponse.Ids.TransactionId,
                    transactionResponse.VerificationMethod, transactionResponse.AuthorizationStatus, LSRetail.Omni.Domain.DataModel.Pos.Payments.PaymentTransactionType.Sale, transactionResponse.CustomerReceipt, transactionResponse.MerchantReceipt);
                } catch(Exception e)
                {
                    await HandleError(e);
                    // If the tender could not be recorded, the controller is asked to void the EFT
                    // transaction by its id.
                    PurchaseController.Void(transactionResponse.Ids.EFTTransactionId);
                    return;
                }

                // Declined, Referral and Error each print receipts and save the transaction, with
                // Error printing under the Declined status.
                if (transactionResponse.AuthorizationStatus == LSPay.Domain.EFT.AuthorizationStatus.Declined)
                {
                    await PurchaseController.PrintReceipts(LSRetail.Omni.Domain.DataModel.Pos.Payments.AuthorizationStatus.Declined);
                    if (transaction is RetailTransaction)
                    {
                        await SaveTransaction((RetailTransaction)transaction, transactionService);
                    }
                }
                else if (transactionResponse.AuthorizationStatus == LSPay.Domain.EFT.AuthorizationStatus.Referral)
                {
                    await PurchaseController.PrintReceipts(LSRetail.Omni.Domain.DataModel.Pos.Payments.AuthorizationStatus.Referral);
                    if (transaction is RetailTransaction)
                    {
                        await SaveTransaction((RetailTransaction)transaction, transactionService);
                    }
                }
                else if (transactionResponse.AuthorizationStatus == LSPay.Domain.EFT.AuthorizationStatus.Approved)
                {
                    await PurchaseController.PrintReceipts(LSRetail.Omni.Domain.DataModel.Pos.Payments.AuthorizationStatus.Approved);
                    // A positive surcharge is added as an income/expense line that references the
                    // EFT transaction id. This happens after printing and before saving.
                    if (transactionResponse.AmountBreakdown.SurchargeAmount > 0)
                    {
                        AddIncomeExpenseToTransaction(transaction, transactionService, "1", transactionResponse.AmountBreakdown.SurchargeAmount, transactionResponse.Ids.EFTTransactionId);
                    }

                    if (transaction is RetailTransaction)
                    {
                        await SaveTransaction((RetailTransaction)transaction, transactionService);
                    }
                    // A signature is asked for when verification was signature, none or PIN entry;
                    // other methods go straight to the status check.
                    if (acceptSignature && (transactionResponse.VerificationMethod == LSPay.Domain.EFT.EFTVerificationMethod.SignatureRequired || transactionResponse.VerificationMethod == LSPay.Domain.EFT.EFTVerificationMethod.None
                || transactionResponse.VerificationMethod == LSPay.Domain.EFT.EFTVerificationMethod.PinEntry))
                    {
                        PurchaseController.SignatureScreen();
                    }
                    else
                    {
                        OnSignatureDone(true);
                    }
                }
                else if (transactionResponse.AuthorizationStatus == LSPay.Domain.EFT.AuthorizationStatus.Error)
                {
                    await PurchaseController.PrintReceipts(LSRetail.Omni.Domain.DataModel.Pos.Payments.AuthorizationStatus.Declined);
                    if (transaction is RetailTransaction)
                    {
                        await SaveTransaction((RetailTransaction)transaction, transactionService);
                    }
                }
            }
        }

        /// <summary>
        /// Reached after the signature step or directly on approval; it moves the flow on by having
        /// the controller recheck the transaction status.
        /// </summary>
        public void OnSignatureDone(bool success)
        {
            PurchaseController.CheckTransactionStatus();
        }

        /// <summary>
        /// Every error in this service is shown through PrintModel with the same true flag.
        /// </summary>
        private async Task HandleError(Exception exception)
        {
            await PrintModel.HandleUIExceptionAsync(exception, true);
        }
    }
}
