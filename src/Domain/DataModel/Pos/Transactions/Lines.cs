/*
 * Line types of a transaction: numbered tender lines, income/expense lines tied to a tender line
 * by reference, and offline transactions marked when posted.
 */
using LSRetail.Omni.Domain.DataModel.Pos.Payments;

namespace LSRetail.Omni.Domain.DataModel.Pos.Transactions
{
    public class BaseLine
    {
        public int LineNumber { get; set; }
    }

    public class PaymentLine : BaseLine
    {
        public Payment Payment { get; set; }
        public bool Voided { get; set; }
    }

    // An extra charge (e.g. a card surcharge) tied to the EFT transaction it belongs to.
    public class IncomeExpenseLine
    {
        public string AccountNumber { get; set; }
        public decimal Amount { get; set; }
        public string TenderLineReference { get; set; }
        public bool Voided { get; set; }

        /// <summary>
        /// Only the flag changes; the line stays in its list, and totals that filter on Voided
        /// leave it out.
        /// </summary>
        public void Void()
        {
            Voided = true;
        }
    }

    public class OffLineTransaction
    {
        public RetailTransaction RetailTransaction { get; set; }
        public bool Posted { get; set; }
        public string Email { get; set; }
    }

    public enum TransactionStatus
    {
        Unpaid,
        Complete,
        Overtendered
    }
}
