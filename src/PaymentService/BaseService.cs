/*
 * Shared base for payment services that turns card-terminal results into POS tender lines.
 * AddCardTender builds a Payment from EFT values, converts the payment library's enums and receipt
 * text through the Map methods, and appends the payment with both receipt copies to the
 * transaction. SaveTransaction stores the transaction as unfinished, and
 * AddIncomeExpenseToTransaction records extra amounts such as surcharges. The settings service and
 * Android context given to the constructor are kept for subclasses. They also feed the PrintModel
 * and the PIS response reader.
 */
using Android.Content;
using LSPay.Domain.EFT;
using LSRetail.Omni.Domain.DataModel.Base.Printer;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Pos.Payments;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.Services.Pos.Transactions;
using Presentation.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AuthorizationStatus = LSRetail.Omni.Domain.DataModel.Pos.Payments.AuthorizationStatus;
using TenderType = LSRetail.Omni.Domain.DataModel.Pos.TenderTypes.TenderType;

namespace PaymentService
{
    public abstract class BaseService
    {
        /// <summary>
        /// Source of the external accessory manager; GetPisTransactionResponse asks it for the
        /// current EFT device.
        /// </summary>
        protected SettingsService SettingsService { get; set; }
        protected Context Context { get; set; }

        protected PrintModel PrintModel { get; set; }

        protected BaseService(SettingsService settingsService, Context context)
        {
            SettingsService = settingsService;
            Context = context;
            // PrintModel is built from the same context, so it exists as soon as the constructor
            // returns and subclasses can report errors through it.
            PrintModel = new PrintModel(context);
        }

        /// <summary>
        /// Precondition: transaction must be a RetailTransaction, since the direct cast throws
        /// InvalidCastException for any other PayableTransaction type.
        /// </summary>
        protected void AddIncomeExpenseToTransaction(PayableTransaction transaction, TransactionService transactionService, string accountNumber, decimal amount, string tenderLineReference)
        {
            transactionService.AddIncomeExpenseToRetailTransaction((RetailTransaction)transaction, accountNumber, amount, tenderLineReference);
        }

        /// <summary>
        /// Replaces any stored unfinished copy that has the same Id, and deleting first keeps one
        /// saved copy per transaction. Any exception from either step is swallowed, so callers
        /// never see a save failure and the in-memory transaction is left as it was.
        /// </summary>
        protected async Task SaveTransaction(RetailTransaction transaction, TransactionService transactionService)
        {
            try
            {
                await transactionService.DeleteUnfinishedTransactionAsync(transaction.Id);
                await transactionService.SaveUnfinishedTransactionAsync(transaction);
            }
            catch (Exception ex)
            {
                //Fail silently, saving of pending transaction is not vital
            }
        }

        /// <summary>
        /// Builds one Payment tender line from an EFT result and adds it to the transaction. Store,
        /// terminal and staff ids come from terminal, so terminal.Store and terminal.Staff must be
        /// set. The timestamp is UTC at the moment of the call.
        /// </summary>
        protected void AddCardTender(Money amount, PayableTransaction transaction, Terminal terminal, TenderType cardTenderType, string authCode,
            string cardNumber, string cardType, string eftMessage, string eftTransactionId, string transactionId, EFTVerificationMethod eftVerificationMethod, 
            LSPay.Domain.EFT.AuthorizationStatus authorizationStatus, PaymentTransactionType paymentTransactionType, Receipt customerReceipt, Receipt merchantReceipt)
        {
            Payment payment = new Payment()
            {
                Amount = amount,
                TenderType = cardTenderType,
                DateTime = DateTime.UtcNow,
                StoreId = terminal.Store.Id,
                TerminalId = terminal.Id,
                StaffId = terminal.Staff.Id,
                AuthenticationCode = authCode,
                CardNumber = cardNumber,
                CardType = cardType,
                EFTMessage = eftMessage,
                EFTTransactionId = eftTransactionId,
                TransactionId = transactionId,
                VerificationMethod = MapVerificationMethod(eftVerificationMethod),
                AuthorizationStatus = MapAuthStatus(authorizationStatus),
                TransactionType = paymentTransactionType,
                ReceiptInfo = new List<ReceiptInfo>()
            };
            // Both lists are always added below, so the payment gets exactly two ReceiptInfo
            // entries even when a receipt is null; a missing receipt just gives an empty list.
            List <PrintLine> customerReceiptLines = new List<PrintLine>();
            List<PrintLine> merchantReceiptLines = new List<PrintLine>();
            if (customerReceipt != null)
            {
                foreach (var line in customerReceipt.Lines)
                {
                    customerReceiptLines.Add(new PrintLine()
                    {
                        LineType = PrintLineType.Normal,
                        Text = line.Line,
                        FontSize = MapFontSize(line.TextSize),
                        FontType = MapFontType(line.TextWeight)
                    });
                }
                // A star line closes each receipt that was supplied, so a customer receipt with 3
                // lines yields 4 print lines and one with no lines yields only the star line.
                customerReceiptLines.Add(new PrintLine() { LineType = PrintLineType.StarLine });
            }
            if (merchantReceipt != null)
            {
                foreach (var line in merchantReceipt.Lines)
                {
                    merchantReceiptLines.Add(new PrintLine()
                    {
                        LineType = PrintLineType.Normal,
                        Text = line.Line,
                        FontSize = MapFontSize(line.TextSize),
                        FontType = MapFontType(line.TextWeight)
                    });
                }
                merchantReceiptLines.Add(new PrintLine() { LineType = PrintLineType.StarLine });
            }
            // Customer copy first, merchant copy second, each stored under its own name.
            payment.ReceiptInfo.Add(new ReceiptInfo("CustomerReceiptInfo", customerReceiptLines));
            payment.ReceiptInfo.Add(new ReceiptInfo("MerchantReceiptInfo", merchantReceiptLines));
            transaction.AddTenderLine(payment);
        }

        /// <summary>
        /// Normal maps to Normal and Large maps to XL; every other TextSize value falls to Small.
        /// </summary>
        protected FontSize MapFontSize(TextSize textSize)
        {
            switch (textSize)
            {
                case TextSize.Normal:
                    return FontSize.Normal;
                case TextSize.Large:
                    return FontSize.XL;
                default:
                    return FontSize.Small;
            }
        }

        /// <summary>
        /// Only Bold is carried over, and any other weight prints as Normal.
        /// </summary>
        protected FontType MapFontType(TextWeight textWeight) 
        {
            switch (textWeight)
            {
                case TextWeight.Bold:
                    return FontType.Bold;
            }
            return FontType.Normal;
        }

        /// <summary>
        /// Translates the payment library's status into the POS value of the same name; any value
        /// not listed, including the library's Unknown, becomes Unknown.
        /// </summary>
        protected AuthorizationStatus MapAuthStatus(LSPay.Domain.EFT.AuthorizationStatus authorizationStatus)
        {
            AuthorizationStatus status = AuthorizationStatus.Unknown;
            switch (authorizationStatus)
            {
                case LSPay.Domain.EFT.AuthorizationStatus.Approved:
                    status = AuthorizationStatus.Approved;
                    break;
                case LSPay.Domain.EFT.AuthorizationStatus.Declined:
                    status = AuthorizationStatus.Declined;
                    break;
                case LSPay.Domain.EFT.AuthorizationStatus.Referral:
                    status = AuthorizationStatus.Referral;
                    break;
                case LSPay.Domain.EFT.AuthorizationStatus.Error:
                    status = AuthorizationStatus.Error;
                    break;
            }
            return status;
        }

        /// <summary>
        /// Same-name mapping for the six listed verification methods; anything else becomes
        /// Unknown.
        /// </summary>
        protected VerificationMethod MapVerificationMethod(EFTVerificationMethod verificationMethod)
        {
            VerificationMethod method = VerificationMethod.Unknown;
            switch (verificationMethod)
            {
                case EFTVerificationMethod.ChipAndPin:
                    method = VerificationMethod.ChipAndPin;
                    break;
                case EFTVerificationMethod.EnterPin:
                    method = VerificationMethod.EnterPin;
                    break;
                case EFTVerificationMethod.SignatureRequired:
                    method = VerificationMethod.SignatureRequired;
                    break;
                case EFTVerificationMethod.VerifiedByChip:
                    method = VerificationMethod.VerifiedByChip;
                    break;
                case EFTVerificationMethod.None:
                    method = VerificationMethod.None;
                    break;
                case EFTVerificationMethod.PinEntry:
                    method = VerificationMethod.PinEntry;
                    break;
            }
            return method;
        }

        /// <summary>
        /// Reads the result of an external PIS payment from the Intent it came back with. Returns
        /// null when the configured EFT device is not an IPIS, so callers must handle null;
        /// HandlePisResponse treats null as a possibly lost payment.
        /// </summary>
        public TransactionResponse GetPisTransactionResponse(Intent intent)
        {
            IPIS pis = SettingsService.GetEaManagement().GetEFT() as IPIS;
            return pis?.ProcessResponse(new AndroidResponse() { Context = Context, Intent = intent });
        }
    }
}
