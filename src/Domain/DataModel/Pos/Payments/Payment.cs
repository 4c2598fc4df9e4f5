/*
 * Describes one payment: its amount and tender type, where and by whom it was taken, card and EFT
 * data, and the authorization outcome. The constructor stamps the local time and creates an empty
 * Money and an empty receipt list. The three enums classify the transaction, the authorization
 * result and how the cardholder was verified.
 */
using System;
using System.Collections.Generic;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;

namespace LSRetail.Omni.Domain.DataModel.Pos.Payments
{
    // One tender: cash, card (with its EFT data), currency or points. Negative amounts are refunds.
    public class Payment
    {
        public Payment()
        {
            Amount = new Money();
            // DateTime.Now is local time, not UTC.
            DateTime = DateTime.Now;
            ReceiptInfo = new List<ReceiptInfo>();
        }

        public Money Amount { get; set; }
        public TenderType TenderType { get; set; }
        public DateTime DateTime { get; set; }
        public string StoreId { get; set; }
        public string TerminalId { get; set; }
        public string StaffId { get; set; }
        public string AuthenticationCode { get; set; }
        public string CardNumber { get; set; }
        public string CardType { get; set; }
        public string EFTMessage { get; set; }
        public string EFTTransactionId { get; set; }
        public string TransactionId { get; set; }
        public VerificationMethod VerificationMethod { get; set; }
        public AuthorizationStatus AuthorizationStatus { get; set; }
        public PaymentTransactionType TransactionType { get; set; }
        // [0] customer receipt, [1] merchant receipt.
        public List<ReceiptInfo> ReceiptInfo { get; set; }
    }

    public enum PaymentTransactionType
    {
        Sale,
        Payment,
        Refund,
        Void
    }

    /// <summary>
    /// Successful, Pending and Ok have the same value as Approved, so a Pending status compares
    /// equal to Approved. ToString on that value may print any one of the four names.
    /// </summary>
    public enum AuthorizationStatus
    {
        NotSet,
        Unknown,
        Approved,
        Declined,
        Referral,
        Error,
        Successful = Approved,
        Pending = Approved,
        Ok = Approved
    }

    public enum VerificationMethod
    {
        Unknown,
        None,
        ChipAndPin,
        EnterPin,
        PinEntry,
        SignatureRequired,
        VerifiedByChip
    }
}
