// Stand-in for the LS Pay library (LSPay.Domain.EFT): the payment requests and answers the app's
// payment services exchange with a payment terminal (PED) or a payment app started by intent (PIS).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LSPay.Domain.EFT
{
    #region Interfaces

    public interface IEFT
    {
    }

    public interface IPED : IEFT
    {
        Task<TransactionResponse> PurchaseAsync(PurchaseRequest request);
        Task<TransactionResponse> RefundAsync(RefundRequest request);
        Task<TransactionResponse> VoidAsync(VoidRequest request);
    }

    public interface IPIS : IEFT
    {
        object GetPurchaseInitiationService(PurchaseRequest request, string packageName, string responseActivity);
        object GetRefundInitiationService(RefundRequest request, string packageName, string responseActivity);
        object GetVoidInitiationService(VoidRequest request, string packageName, string responseActivity);
        object GetLastTransaction(string packageName, string responseActivity);
        TransactionResponse ProcessResponse(AndroidResponse response);
    }

    public interface ISession
    {
        Task StartSessionAsync(string sessionId);
        Task FinishSessionAsync();
    }

    public interface IGetTransaction
    {
        Task<TransactionResponse> GetTransactionAsync(TransactionIdentification id);
    }

    #endregion

    #region Data

    public class CurrencyCode
    {
        public CurrencyCode(string code)
        {
            Code = code;
        }

        public string Code { get; }

        public override string ToString()
        {
            return Code;
        }
    }

    public class TransactionIdentification
    {
        public string EFTTransactionId { get; set; }
        public string TransactionId { get; set; }
    }

    public class AmountBreakdown
    {
        public decimal TotalAmount { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal CashbackAmount { get; set; }
        public decimal SurchargeAmount { get; set; }
        public CurrencyCode CurrencyCode { get; set; }
    }

    public class CardDetails
    {
        public string CardNumber { get; set; }
    }

    public class PurchaseRequest
    {
        public AmountBreakdown AmountBreakdown { get; set; }
        public string TransactionId { get; set; }
    }

    public class RefundRequest
    {
        public AmountBreakdown AmountBreakdown { get; set; }
        public string TransactionId { get; set; }
    }

    public class VoidRequest
    {
        public string TransactionId { get; set; }
        public TransactionIdentification OriginalIds { get; set; } = new TransactionIdentification();
        public TenderType TenderType { get; set; }
        public CardDetails CardDetails { get; set; } = new CardDetails();
        public AmountBreakdown AmountBreakdown { get; set; }
    }

    public class ReceiptLine
    {
        public string Line { get; set; }
        public TextSize TextSize { get; set; }
        public TextWeight TextWeight { get; set; }
    }

    public class Receipt
    {
        public List<ReceiptLine> Lines { get; set; } = new List<ReceiptLine>();
    }

    public class TransactionResponse
    {
        public AmountBreakdown AmountBreakdown { get; set; }
        public TenderType TenderType { get; set; }
        public TransactionIdentification Ids { get; set; } = new TransactionIdentification();
        public AuthorizationStatus AuthorizationStatus { get; set; }
        public string EftMessage { get; set; }
        public CardDetails CardDetails { get; set; } = new CardDetails();
        public EFTVerificationMethod VerificationMethod { get; set; }
        public Receipt CustomerReceipt { get; set; }
        public Receipt MerchantReceipt { get; set; }
        public TransactionType TransactionType { get; set; }
    }

    public class AndroidResponse
    {
        public Android.Content.Context Context { get; set; }
        public Android.Content.Intent Intent { get; set; }
    }

    #endregion

    #region Enums

    public enum AuthorizationStatus
    {
        Unknown,
        Approved,
        Declined,
        Referral,
        Error,
        Failed,
        Pending,
        Successful,
        Cancelled
    }

    public enum TransactionType
    {
        Purchase,
        Refund,
        Void
    }

    public enum TenderType
    {
        Undefined,
        Visa,
        MasterCard,
        Maestro,
        AmericanExpress
    }

    public enum EFTVerificationMethod
    {
        ChipAndPin,
        EnterPin,
        SignatureRequired,
        VerifiedByChip,
        None,
        PinEntry
    }

    public enum TextSize
    {
        Normal,
        Large,
        Small
    }

    public enum TextWeight
    {
        Normal,
        Bold
    }

    #endregion

    public class EFTException : Exception
    {
        public enum EFTErrorCode
        {
            EnterPresentCard,
            Declined,
            UnknownCard,
            TerminalBusy,
            Refused,
            Error_WrongCredentials
        }

        public EFTException(EFTErrorCode errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public EFTErrorCode ErrorCode { get; }
    }
}
