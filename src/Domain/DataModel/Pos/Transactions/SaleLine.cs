using System;
using System.Collections.Generic;
using System.Linq;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions.Discounts;

namespace LSRetail.Omni.Domain.DataModel.Pos.Transactions
{
    // An item line. Quantity is negative on return lines; prices include tax; discount amounts are
    // positive and reduce the line's amount (their sign follows the quantity).
    public class SaleLine : BaseLine
    {
        public SaleLine()
        {
            LineDiscount = new Discount();
            Discounts = new List<Discount>();
        }

        public RetailItem Item { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal TaxPercent { get; set; }
        public bool PriceOverridden { get; set; }
        public bool Voided { get; set; }
        public Currency Currency { get; set; }

        // The cashier's line discount.
        public Discount LineDiscount { get; set; }
        // Other discounts on the line (e.g. offers the back office applied).
        public List<Discount> Discounts { get; set; }
        // The line's share of the transaction's total discount (set by RetailTransaction.Calculate).
        public decimal TotalDiscountShare { get; set; }

        // On a return line, the line number in the original receipt; on a receipt's line, what can still be returned.
        public int OriginalTransactionLineNo { get; set; }
        public decimal ReturnQuantity { get; set; }

        public Discount ManualDiscount
        {
            get { return LineDiscount; }
        }

        public bool IsReturnLine
        {
            get { return Quantity < 0; }
        }

        // Price × quantity, before discounts.
        public decimal Amount
        {
            get { return Round(Price * Quantity); }
        }

        public decimal DiscountAmount
        {
            get { return (LineDiscount?.Amount?.Value ?? 0m) + (Discounts?.Sum(x => x.Amount?.Value ?? 0m) ?? 0m) + TotalDiscountShare; }
        }

        public Money UnitPriceWithTax
        {
            get { return new Money(Price, Currency); }
        }

        public Money GrossAmount
        {
            get { return new Money(Amount - Math.Sign(Quantity) * DiscountAmount, Currency); }
        }

        public Money NetAmount
        {
            get { return new Money(Round(GrossAmount.Value / (1 + TaxPercent / 100m)), Currency); }
        }

        public Money TaxAmount
        {
            get { return new Money(GrossAmount.Value - NetAmount.Value, Currency); }
        }

        internal static decimal Round(decimal value)
        {
            return Math.Round(value, 2, MidpointRounding.AwayFromZero);
        }
    }
}
