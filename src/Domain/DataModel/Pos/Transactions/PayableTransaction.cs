using System.Collections.Generic;
using System.Linq;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Pos.Payments;
using LSRetail.Omni.Domain.DataModel.Pos.Payments.Exception;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;

namespace LSRetail.Omni.Domain.DataModel.Pos.Transactions
{
    // A transaction that is paid with tender lines.
    public abstract class PayableTransaction
    {
        protected PayableTransaction()
        {
            TenderLines = new List<PaymentLine>();
        }

        public Terminal Terminal { get; set; }
        public Customer Customer { get; set; }
        public List<PaymentLine> TenderLines { get; set; }
        // EFT communication broke during a payment: recover before anything else.
        public bool CouldHaveLostPaymentData { get; set; }

        public Currency Currency
        {
            get { return Terminal?.Store?.Currency ?? new Currency(); }
        }

        public abstract Money GrossAmount { get; }

        // Payments that count: not voided and not records of a void.
        public Money PaymentAmount
        {
            get { return new Money(TenderLines.Where(x => !x.Voided && x.Payment != null && x.Payment.TransactionType != PaymentTransactionType.Void).Sum(x => x.Payment.Amount?.Value ?? 0m), Currency); }
        }

        // Positive: still to pay; negative: change due or to refund.
        public Money BalanceAmount
        {
            get { return new Money(GrossAmount.Value - PaymentAmount.Value, Currency); }
        }

        public void AddTenderLine(Payment payment)
        {
            int lineNumber = TenderLines.Count == 0 ? 1 : TenderLines.Max(x => x.LineNumber) + 1;
            TenderLines.Add(new PaymentLine { LineNumber = lineNumber, Payment = payment });
        }

        public void VoidTenderLine(int lineNumber)
        {
            PaymentLine line = TenderLines.FirstOrDefault(x => x.LineNumber == lineNumber);
            if (line != null)
            {
                line.Voided = true;
            }
        }

        // Checks an amount of a tender type against the balance (a refund balance is negative and so
        // is its amount): under it needs AllowUnderTender; over it needs AllowOverTender and stays within
        // MaximumOverTenderAmount.
        public void ValidateTender(TenderType tenderType, decimal amount)
        {
            decimal balance = BalanceAmount.Value;
            decimal sign = balance < 0 ? -1m : 1m;
            decimal due = balance * sign;
            decimal paid = amount * sign;

            if (paid < due)
            {
                if (!tenderType.AllowUnderTender)
                {
                    throw new UndertenderingNotAllowedException();
                }
                return;
            }

            decimal over = paid - due;
            if (over == 0)
            {
                return;
            }
            if (!tenderType.AllowOverTender)
            {
                throw new OvertenderingNotAllowedException();
            }
            if (tenderType.MaximumOverTenderAmount > 0 && over > tenderType.MaximumOverTenderAmount)
            {
                throw new OvertenderingExceedsAllowedLimitException();
            }
        }
    }
}
