/*
 * Voids an earlier card payment line of a transaction. It builds a VoidRequest from the stored
 * payment and sends it to the provider's EFT interface. An IPED device is awaited in-process,
 * wrapped in a session when it supports one. An IPIS provider starts an Android activity, and its
 * outcome comes back later through HandlePisResponse. With no provider selected, an approved
 * response is built locally. HandleVoidResponseAsync then applies an approved result to the
 * transaction, or shows a failure dialog.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using LSPay.Domain.EFT;
using LSPay.Domain.ExternalAccessoryManagement;
using LSPay.Factory.Droid;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Transactions;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Pos.Payments;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.Services.Pos.Transactions;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using Plugin.Settings;
using Presentation;
using Presentation.Models;
using Presentation.Utils;
using Exception = System.Exception;
using AuthorizationStatus = LSPay.Domain.EFT.AuthorizationStatus;
using PaymentAuthorizationStatus = LSRetail.Omni.Domain.DataModel.Pos.Payments.AuthorizationStatus;
using TenderType = LSPay.Domain.EFT.TenderType;
using TenderTypes = LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;

namespace PaymentService
{
    public class VoidService : BaseService
    {
        /// <summary>
        /// Owns its own TransactionService over a new TransactionRepository and uses it to save
        /// retail transactions after a void.
        /// </summary>
        private readonly TransactionService transactionService;

        public VoidService(Context context, SettingsService settingsService) : base(settingsService, context)
        {
            transactionService = new TransactionService(new TransactionRepository());
        }

        public async Task Void(PayableTransaction payableTransaction, Terminal terminal, PaymentLine tenderLine, bool printReceipts)
        {
            var voidRequest = new VoidRequest();
            voidRequest.TransactionId = tenderLine.Payment.TransactionId;
            voidRequest.OriginalIds.EFTTransactionId = tenderLine.Payment.EFTTransactionId;
            // CardType must hold the name of an LSPay TenderType member; otherwise Enum.Parse
            // throws before any device is contacted.
            voidRequest.TenderType = (TenderType)Enum.Parse(typeof(TenderType), tenderLine.Payment.CardType);
            voidRequest.CardDetails.CardNumber = tenderLine.Payment.CardNumber;
            voidRequest.AmountBreakdown = new AmountBreakdown();
            voidRequest.AmountBreakdown.TotalAmount = tenderLine.Payment.Amount.Value;

            TransactionResponse transactionResponse = null;

            if (SettingsService.GetPaymentServiceProvider(ExternalAccessoryType.UNDEFINED) != ExternalAccessoryType.UNDEFINED)
            {
                var eft = SettingsService.GetEaManagement().GetEFT();

                switch (eft)
                {
                    case IPED ped:
                        transactionResponse = await HandlePedRequest(ped, payableTransaction, voidRequest);
                        // A null response means HandlePedRequest has already shown the error, so
                        // the transaction is left unchanged.
                        if (transactionResponse == null)
                        {
                            return;
                        }
                        break;
                    case IPIS pis:
                        HandlePisRequest(pis, voidRequest);
                        // The IPIS outcome arrives asynchronously through another activity, so
                        // nothing is applied to the transaction here.
                        return;
                }
            }
            else
            {
                // With no payment provider configured, the void is treated as approved for the
                // full payment amount under the original EFT transaction id.
                transactionResponse = new TransactionResponse();
                transactionResponse.Ids.EFTTransactionId = voidRequest.OriginalIds.EFTTransactionId;
                transactionResponse.AuthorizationStatus = AuthorizationStatus.Approved;
                transactionResponse.AmountBreakdown = new AmountBreakdown();
                transactionResponse.AmountBreakdown.TotalAmount = tenderLine.Payment.Amount.Value;
            }

            await HandleVoidResponseAsync(transactionResponse, payableTransaction, terminal, tenderLine, printReceipts);
        }

        /// <summary>
        /// Returns null after any failure in session start or in the void itself, once the error
        /// has been shown through HandleError. Each void opens a session keyed by a new GUID.
        /// </summary>
        private async Task<TransactionResponse> HandlePedRequest(IPED ped, PayableTransaction transaction, VoidRequest voidRequest)
        {
            Exception exception;
            TransactionResponse transactionResponse;

            // Session start
            if (ped is ISession iSession)
            {
                try
                {
                    await iSession.StartSessionAsync(Guid.NewGuid().ToString());
                }
                catch (Exception e)
                {
                    exception = e;
                    await HandleError(exception);
                    return null;
                }
            }

            // Payment start
            try
            {
                transactionResponse = await ped.VoidAsync(voidRequest);
            }
            catch (Exception e)
            {
                exception = e;

                if ((exception is EAException eaException && eaException.ErrorCode == EAException.EAErrorCode.D_BROKEN_PIPE))
                {
                    // A broken pipe means the terminal may have processed the void even though no
                    // response arrived, so the transaction is flagged as possibly missing payment
                    // data.
                    transaction.CouldHaveLostPaymentData = true;
                }

                await HandleError(exception);
                return null;
            }

            // Session finish
            if (ped is ISession endSession)
            {
                try
                {
                    // A failure to close the session is ignored; the void response is still
                    // returned and applied.
                    await endSession.FinishSessionAsync();
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            return transactionResponse;
        }

        private void HandlePisRequest(IPIS pis, VoidRequest voidRequest)
        {

            // The intent sends the result back to this app's package and names the activity that
            // receives it.
            var initiationService = (Intent)pis.GetVoidInitiationService(voidRequest, Android.App.Application.Context.PackageName, "LSOmni.LSPayPisResponseActivity");
            Context.StartActivity(initiationService);
        }


        /// <summary>
        /// Uses the app-wide current transaction and terminal, not the objects from the original
        /// Void call. It acts only when the current EFT is IPIS.
        /// </summary>
        public async Task HandlePisResponse(TransactionResponse transactionResponse)
        {
            if (SettingsService.GetEaManagement().GetEFT() is IPIS)
            {
                if (transactionResponse != null && transactionResponse.AuthorizationStatus != AuthorizationStatus.Cancelled)
                {
                    // The response is matched to the original Sale or Refund payment line, first
                    // by EFT transaction id and then by transaction id.
                    var paymentLine = AppData.Transaction.TenderLines.FirstOrDefault(x => x.Payment.EFTTransactionId == transactionResponse.Ids.EFTTransactionId && x.Payment.TenderType.Function == TenderTypes.TenderTypeFunction.Payment && (x.Payment.TransactionType == PaymentTransactionType.Sale || x.Payment.TransactionType == PaymentTransactionType.Refund));

                    if (paymentLine == null)
                    {
                        paymentLine = AppData.Transaction.TenderLines.FirstOrDefault(x => x.Payment.TransactionId == transactionResponse.Ids.TransactionId && x.Payment.TenderType.Function == TenderTypes.TenderTypeFunction.Payment && (x.Payment.TransactionType == PaymentTransactionType.Sale || x.Payment.TransactionType == PaymentTransactionType.Refund));
                    }

                    if (paymentLine != null)
                    {
                        await HandleVoidResponseAsync(transactionResponse, AppData.Transaction, AppData.TerminalGetCurrent(Context), paymentLine, true);
                    }

                    // The flag is cleared once a non-cancelled response arrives, even if no
                    // matching line was found and nothing was voided.
                    AppData.Transaction.CouldHaveLostPaymentData = false;
                }
                else
                {
                    // A missing or cancelled response leaves the outcome unknown, so the
                    // transaction is flagged.
                    AppData.Transaction.CouldHaveLostPaymentData = true;
                }
            }
        }

        public async Task HandleVoidResponseAsync(TransactionResponse transactionResponse, PayableTransaction payableTransaction, Terminal terminal, PaymentLine tenderLine, bool printReceipts)
        {
            if (transactionResponse.AuthorizationStatus == AuthorizationStatus.Approved)
            {
                // The id is kept in settings as the last EFT transaction seen.
                CrossSettings.Current.AddOrUpdateValue(Constants.LastEftTransactionIdKey, transactionResponse.Ids.EFTTransactionId);

                // Records the void as a new tender line. It uses the amount from the response, in
                // the store currency, with empty card fields and transaction type Void.
                AddCardTender(
                    new Money(transactionResponse.AmountBreakdown.TotalAmount, payableTransaction.Terminal.Store.Currency),
                    payableTransaction,
                    terminal,
                    tenderLine.Payment.TenderType,
                    string.Empty, //cardNumber,
                    string.Empty, //cardFirstNumber
                    string.Empty, //cardLastNumber
                    string.Empty, //cardType
                    transactionResponse.Ids.EFTTransactionId,
                    transactionResponse.Ids.TransactionId,
                    transactionResponse.VerificationMethod,
                    transactionResponse.AuthorizationStatus,
                    PaymentTransactionType.Void,
                    transactionResponse.CustomerReceipt,
                    transactionResponse.MerchantReceipt);

                if (payableTransaction is RetailTransaction)
                {
                    // An income or expense line linked to the original payment through its EFT
                    // transaction id is voided together with it.
                    var incomeExpenseLine = ((RetailTransaction)payableTransaction).IncomeExpenseLines.Find(x => x.TenderLineReference == tenderLine.Payment.EFTTransactionId);
                    incomeExpenseLine?.Void();
                }

                // The void line is added first and the original line is voided after, because
                // PrintVoidReceipts prints the last tender line of AppData.Transaction.
                payableTransaction.VoidTenderLine(tenderLine.LineNumber);

                if (payableTransaction is RetailTransaction)
                {
                    // Only RetailTransaction instances are saved here.
                    await SaveTransaction((RetailTransaction)payableTransaction, transactionService);
                }

                if (printReceipts)
                {
                    await PrintVoidReceipts(PaymentAuthorizationStatus.Approved, tenderLine);
                }
            }
            else
            {
                // A non-approved response shows the failure dialog even when printReceipts is
                // false.
                await PrintVoidReceipts(PaymentAuthorizationStatus.Declined, tenderLine);
            }
        }

        private async Task PrintVoidReceipts(PaymentAuthorizationStatus authorizationStatus, PaymentLine paymentLine)
        {
            if (authorizationStatus == PaymentAuthorizationStatus.Approved)
            {
                var yesNoDialog = new AsyncDialog(Context).SetMessage(Resource.String.ConfirmVoidPaymentPrint).SetPositiveButton(Resource.String.DialogButton_Yes).SetNegativeButton(Resource.String.DialogButton_No);
                // The customer receipt is printed only when the dialog returns
                // PosDialogResult.Second.
                if (await yesNoDialog.Show() == AsyncDialog.PosDialogResult.Second)
                {
                    await PrintModel.PrintTenderLineReceipt(AppData.Transaction.TenderLines.Last(), false, PrintModel.ReceiptType.Customer);
                }
            }
            else
            {
                var posDialog = new AsyncDialog(Context).SetMessage(Resource.String.DialogVoid_Failure);
                posDialog.SetPositiveButton(Resource.String.DialogButton_OK);
                await posDialog.Show();
            }
        }

        private async Task HandleError(Exception exception)
        {
            // Errors are shown through the shared UI exception handler with its flag set to true.
            await PrintModel.HandleUIExceptionAsync(exception, true);
        }
    }
}
