/*
 * Works out, after an interruption, whether a card payment on the current transaction may have
 * been lost. It asks the payment device about the EFT transaction id last stored in cross-platform
 * settings, then matches the reply against the transaction's tender lines. With no provider
 * configured, nothing is checked. A PED that can fetch transactions is queried directly, while a
 * PIS is sent an Android intent whose answer returns later through HandlePisResponse. Both feed
 * HandleTransactionResponseAsync, which hands purchase, refund and void replies to the injected
 * PurchaseService, RefundService and VoidService. The outcome is written as
 * CouldHaveLostPaymentData = !success.
 */
using Android.Content;
using LSPay.Domain;
using EFT = LSPay.Domain.EFT;
using Presentation.Utils;
using System.Linq;
using System.Threading.Tasks;

namespace PaymentService
{
    public class RecoveryService : BaseService
    {
        /// <summary>
        /// Held weakly so this service does not keep the controller alive; once it has been
        /// collected the RecoveryController property yields null.
        /// </summary>
        private readonly System.WeakReference<IRecoveryController> recoveryController;
        private PurchaseService purchaseService;
        private RefundService refundService;
        private VoidService voidService;

        private IRecoveryController RecoveryController
        {
            get
            {
                if (recoveryController.TryGetTarget(out IRecoveryController controller))
                {
                    return controller;
                }
                return null;
            }
        }

        public RecoveryService(
            Context context,
            IRecoveryController recoveryController,
            SettingsService settingsService,
            PurchaseService purchaseService,
            RefundService refundService,
            VoidService voidService) : base(settingsService, context)
        {
            this.recoveryController = new System.WeakReference<IRecoveryController>(recoveryController);
            this.purchaseService = purchaseService;
            this.voidService = voidService;
            this.refundService = refundService;
        }

        /// <summary>
        /// Returns true only when the transaction's card payments are known to match the device.
        /// False means an error, an unresolved reply, or a PIS query still waiting for its answer.
        /// </summary>
        public async Task<bool> Recover(LSRetail.Omni.Domain.DataModel.Pos.Transactions.PayableTransaction transaction, LSRetail.Omni.Domain.DataModel.Base.Setup.Terminal terminal, LSRetail.Omni.Domain.DataModel.Pos.TenderTypes.TenderType cardTenderType)
        {
            // With no payment device configured there is nothing to ask, so the transaction is
            // marked safe and recovery succeeds at once.
            if (SettingsService.GetPaymentServiceProvider(LSPay.Factory.Droid.ExternalAccessoryType.None) == LSPay.Factory.Droid.ExternalAccessoryType.None)
            {
                transaction.CouldHaveLostPaymentData = false;
                return true;
            }

            bool success = false;

            // An empty value means no EFT id has ever been stored;
            // RefundService.HandleRefundResponseAsync writes this key after every non-failed
            // response.
            string lastEftTransactionId = Plugin.Settings.CrossSettings.Current.GetValueOrDefault(Constants.LastEftTransactionIdKey, string.Empty);
            if (!string.IsNullOrEmpty(lastEftTransactionId))
            {
                EFT.TransactionResponse response = null;
                try
                {
                    // A PED that does not implement IGetTransaction, or a device of any other
                    // kind, leaves response null. HandleTransactionResponseAsync treats null as
                    // not recovered, so the flag ends up true.
                    switch (SettingsService.GetEaManagement().GetEFT())
                    {
                        case EFT.IPED ped:
                            if (ped is EFT.IGetTransaction iGetTransaction)
                            {
                                response = await iGetTransaction.GetTransactionAsync(new EFT.TransactionIdentification { EFTTransactionId = lastEftTransactionId });
                            }
                            break;
                        case EFT.IPIS pis:
                            // Returns false straight away without touching
                            // CouldHaveLostPaymentData; the reply arrives later through
                            // HandlePisResponse.
                            return HandlePisRequest(pis);
                    }
                }
                catch (System.Exception exception)
                {
                    // Query failures are reported and recovery returns false, leaving the flag as
                    // it was.
                    await RecoveryController.HandleError(exception);
                    return false;
                }

                success = await HandleTransactionResponseAsync(response, transaction, terminal, cardTenderType);
            }
            else
            {
                // No ongoing eft transaction
                success = true;
            }

            // If transaction is no longer ongoing mark with false to attempt posting if payment was recovered successfully
            transaction.CouldHaveLostPaymentData = !success;
            return success;
        }

        private bool HandlePisRequest(EFT.IPIS pis)
        {
            // Builds an intent that asks the PIS for its last transaction, with the reply routed
            // to the response activity in this app's package. It always returns false because the
            // answer is asynchronous.
            Intent intent = (Intent)pis.GetLastTransaction(Android.App.Application.Context.PackageName, "LSOmni.LSPayPisResponseActivity");
            this.Context.StartActivity(intent);
            return false;
        }

        public async Task HandlePisResponse(EFT.TransactionResponse transactionResponse, LSRetail.Omni.Domain.DataModel.Base.Setup.Terminal terminal, LSRetail.Omni.Domain.DataModel.Pos.TenderTypes.TenderType tenderType)
        {
            // Null or failed replies are ignored and leave the flag unchanged. Otherwise the reply
            // is applied to the app-wide AppData.Transaction rather than to a transaction passed
            // in.
            if (transactionResponse != null && transactionResponse.AuthorizationStatus != EFT.AuthorizationStatus.Failed)
            {
                var success = await HandleTransactionResponseAsync(transactionResponse, AppData.Transaction, terminal, tenderType);
                AppData.Transaction.CouldHaveLostPaymentData = !success;
            }
        }

        /// <summary>
        /// Returns true when the transaction's tender lines now agree with what the device reports.
        /// Purchase and refund replies follow the same steps; void replies always succeed.
        /// </summary>
        public async Task<bool> HandleTransactionResponseAsync(EFT.TransactionResponse transactionResponse, LSRetail.Omni.Domain.DataModel.Pos.Transactions.PayableTransaction transaction, LSRetail.Omni.Domain.DataModel.Base.Setup.Terminal terminal, LSRetail.Omni.Domain.DataModel.Pos.TenderTypes.TenderType cardTenderType)
        {
            bool success = false;

            // Read again here because this method is also reached from HandlePisResponse, where
            // the caller has not read it.
            string lastEftTransactionId = Plugin.Settings.CrossSettings.Current.GetValueOrDefault(Constants.LastEftTransactionIdKey, string.Empty);
            if (transactionResponse == null)
            {
                // No transaction exists, assume rollback has happened on current transaction line and that the payment was not recorded.
                success = false;
            }
            else if (transactionResponse.TransactionType == EFT.TransactionType.Purchase)
            {
                // An id different from the stored one means the device's last transaction has not
                // yet been recorded here, so it is applied to the transaction now.
                if (transactionResponse.Ids.EFTTransactionId != lastEftTransactionId)
                {
                    // A Pending reply with no receipts is recorded with false as the final
                    // argument and then voided if a line was created. Success stays false when no
                    // card line with that id appears.
                    if (transactionResponse.AuthorizationStatus == EFT.AuthorizationStatus.Pending
                        && transactionResponse.CustomerReceipt == null
                        && transactionResponse.MerchantReceipt == null)
                    {

                        await purchaseService.HandlePurchaseResponseAsync(transactionResponse, transaction, cardTenderType, false);
                        // Example: the reply carries id X; the purchase handler adds a card line
                        // with id X, the line is found, and the last tender line is voided. This
                        // assumes the line just added is last.
                        if (transaction.TenderLines.FirstOrDefault(x => x.Payment.TenderType.Function == LSRetail.Omni.Domain.DataModel.Pos.TenderTypes.TenderTypeFunction.Card && x.Payment.EFTTransactionId == transactionResponse.Ids.EFTTransactionId) != null)
                        {
                            // Void success payment to get back in sync with the periphery
                            await voidService.Void(transaction, terminal, transaction.TenderLines.Last(), true);
                            success = true;
                        }
                    }
                    else
                    {
                        // Any other status is recorded normally and counts as success, whatever
                        // the handler did with it.
                        await purchaseService.HandlePurchaseResponseAsync(transactionResponse, transaction, cardTenderType);
                        success = true;
                    }
                }
                else
                {
                    // Transaction is ongoing and has not yet failed
                    success = true;
                }
            }
            else if (transactionResponse.TransactionType == EFT.TransactionType.Refund)
            {
                // If the handler added no matching line, success stays false.
                if (transactionResponse.Ids.EFTTransactionId != lastEftTransactionId)
                {
                    if (transactionResponse.AuthorizationStatus == EFT.AuthorizationStatus.Pending
                        && transactionResponse.CustomerReceipt == null
                        && transactionResponse.MerchantReceipt == null)
                    {

                        // RefundService stores this reply's EFT id, adds a negative card tender
                        // line and, for Pending, asks its controller to check the status.
                        await refundService.HandleRefundResponseAsync(transactionResponse, transaction, cardTenderType, false);
                        if (transaction.TenderLines.FirstOrDefault(x => x.Payment.TenderType.Function == LSRetail.Omni.Domain.DataModel.Pos.TenderTypes.TenderTypeFunction.Card && x.Payment.EFTTransactionId == transactionResponse.Ids.EFTTransactionId) != null)
                        {
                            // Void success payment to get back in sync with the periphery
                            await voidService.Void(transaction, terminal, transaction.TenderLines.Last(), true);
                            success = true;
                        }
                    }
                    else
                    {
                        await refundService.HandleRefundResponseAsync(transactionResponse, transaction, cardTenderType);
                        success = true;
                    }
                }
                else
                {
                    // Transaction is ongoing and has not yet failed
                    success = true;
                }
            }
            else if (transactionResponse.TransactionType == EFT.TransactionType.Void)
            {
                // Only card lines of payment or refund type carrying the same EFT id can be the
                // target of this void.
                var paymentLine = transaction.TenderLines.FirstOrDefault(x =>
                    x.Payment.EFTTransactionId == transactionResponse.Ids.EFTTransactionId
                    && x.Payment.TenderType.Function == LSRetail.Omni.Domain.DataModel.Pos.TenderTypes.TenderTypeFunction.Card
                    && (x.Payment.TransactionType == LSRetail.Omni.Domain.DataModel.Pos.Payments.PaymentTransactionType.Payment || x.Payment.TransactionType == LSRetail.Omni.Domain.DataModel.Pos.Payments.PaymentTransactionType.Refund));

                // A missing or already voided line is also treated as success, so void replies
                // never leave the payment marked as possibly lost.
                if (paymentLine != null && !paymentLine.Voided)
                {
                    await voidService.HandleVoidResponseAsync(transactionResponse, transaction, terminal, paymentLine, true);
                    success = true;
                }
                else
                {
                    // No payment line or allready voided payment, success is true
                    success = true;
                }
            }

            // Any other TransactionType falls through with success still false.
            return success;
        }

        /// <summary>
        /// Receives exceptions raised while querying the device.
        /// </summary>
        public interface IRecoveryController
        {
            Task HandleError(System.Exception exception);
        }
    }
}
