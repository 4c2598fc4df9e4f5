/*
 * A sale or return holding sale lines, extra income/expense lines, a cashier discount and the
 * tender lines inherited from PayableTransaction. Each line or discount method that makes a change
 * ends in Changed, which marks the transaction dirty and reruns Calculate(false). This keeps
 * percent discounts and the spread of the total discount in step with the lines. Lines are never
 * removed, so line numbers stay stable and voided lines remain in SaleLines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.DTO;
using LSRetail.Omni.Domain.DataModel.Pos.Items.SpecialCase;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions.Discounts;

namespace LSRetail.Omni.Domain.DataModel.Pos.Transactions
{
    // A sale (or return). Totals are sums over the lines that are not voided; the methods that change
    // lines or discounts recalculate, whoever changes lines directly calls Calculate.
    public class RetailTransaction : PayableTransaction
    {
        public RetailTransaction()
        {
            // A new GUID string gives each transaction an Id before any receipt number exists.
            Id = Guid.NewGuid().ToString();
            BeginDateTime = DateTime.Now;
            RefundedReceiptNo = string.Empty;
            SaleLines = new List<SaleLine>();
            IncomeExpenseLines = new List<IncomeExpenseLine>();
            // Calculate reads ManualDiscount.EntryType on every run, so ManualDiscount must not be
            // set to null.
            ManualDiscount = new Discount();
        }

        public string Id { get; set; }
        public string ReceiptNumber { get; set; }
        public string TransactionNumber { get; set; }
        public DateTime BeginDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        public bool Voided { get; set; }
        public bool OfflinePosted { get; set; }
        // Changed locally since the last calculation on the back office.
        public bool IsDirty { get; set; }
        // The next item added becomes a return line.
        public bool ReturnNextSaleLine { get; set; }
        // Receipt number of the sale this return is made from ("" otherwise).
        public string RefundedReceiptNo { get; set; }
        public MemberContact LoyaltyContact { get; set; }
        public List<SaleLine> SaleLines { get; set; }
        public List<IncomeExpenseLine> IncomeExpenseLines { get; set; }
        // The cashier's total (transaction) discount.
        public Discount ManualDiscount { get; set; }

        public bool IsRefundByReceiptTransaction
        {
            // The constructor sets RefundedReceiptNo to "", so a new transaction does not count as
            // a refund by receipt.
            get { return !string.IsNullOrEmpty(RefundedReceiptNo); }
        }

        // Including voided lines; line numbers run 1..NumberOfSaleLines.
        public int NumberOfSaleLines
        {
            get { return SaleLines.Count; }
        }

        #region Totals

        public override Money GrossAmount
        {
            // Income/expense lines add to gross, e.g. active lines of 10.00 and 5.00 plus a 0.50
            // charge give 15.50; BalanceAmount subtracts payments from this.
            get { return new Money(ActiveLines.Sum(x => x.GrossAmount.Value) + IncomeExpenseAmount.Value, Currency); }
        }

        public Money TaxAmount
        {
            get { return new Money(ActiveLines.Sum(x => x.TaxAmount.Value), Currency); }
        }

        public Money NetAmount
        {
            // Income/expense amounts carry no tax here, so they count fully in net.
            get { return new Money(GrossAmount.Value - TaxAmount.Value, Currency); }
        }

        public Money TotalDiscount
        {
            get { return new Money(ActiveLines.Sum(x => x.DiscountAmount), Currency); }
        }

        public Money IncomeExpenseAmount
        {
            get { return new Money(IncomeExpenseLines.Where(x => !x.Voided).Sum(x => x.Amount), Currency); }
        }

        private IEnumerable<SaleLine> ActiveLines
        {
            // Deferred: each read re-filters SaleLines, so totals follow the current Voided flags.
            get { return SaleLines.Where(x => !x.Voided); }
        }

        #endregion

        public SaleLine GetSaleLine(int lineNumber)
        {
            // Also finds voided lines; returns null when no line has the number.
            return SaleLines.FirstOrDefault(x => x.LineNumber == lineNumber);
        }

        // Nothing sold and nothing paid.
        public bool IsEmpty()
        {
            // Voided tender lines are ignored, and income/expense lines are not checked, so a
            // transaction holding only a charge counts as empty.
            return !ActiveLines.Any() && !TenderLines.Any(x => !x.Voided);
        }

        // Settled balance: Complete; paid beyond it in a sale: Overtendered; otherwise Unpaid.
        public TransactionStatus GetStatus(bool refundMode)
        {
            decimal balance = SaleLine.Round(BalanceAmount.Value);
            // && binds tighter than ||. With gross 100, paid 120 gives -20, which is Overtendered
            // in a sale and Unpaid in refund mode. Paid 80 gives 20, which is Unpaid in a sale and
            // Complete in refund mode.
            if (balance == 0 || refundMode && balance > 0)
            {
                return TransactionStatus.Complete;
            }
            return balance < 0 && !refundMode ? TransactionStatus.Overtendered : TransactionStatus.Unpaid;
        }

        #region Lines and discounts

        public SaleLine AddSaleLine(RetailItem item, decimal quantity)
        {
            if (ReturnNextSaleLine)
            {
                // The flag covers a single add and is cleared here: 5 becomes -5 and -5 stays -5,
                // and the next item is a sale again.
                quantity = -Math.Abs(quantity);
                ReturnNextSaleLine = false;
            }
            // Numbers continue from the highest one, including voided lines, so numbers are never
            // reused; the first line is 1. The price is taken once here, and later item changes
            // only reach the line through Calculate(true).
            SaleLine line = new SaleLine
            {
                LineNumber = SaleLines.Count == 0 ? 1 : SaleLines.Max(x => x.LineNumber) + 1,
                Item = item,
                Quantity = quantity,
                Price = item.GetUnitPrice(),
                TaxPercent = item.TaxPercent
            };
            SaleLines.Add(line);
            Changed();
            return line;
        }

        public void VoidSaleLine(int lineNumber)
        {
            // An unknown number does nothing and triggers no recalculation.
            SaleLine line = GetSaleLine(lineNumber);
            if (line != null)
            {
                line.Voided = true;
                Changed();
            }
        }

        // A return line keeps its negative sign.
        public void SetSaleLineQuantity(SaleLine line, decimal quantity)
        {
            // Zero is rejected; the line's own sign replaces the one given, so entering 3 on a
            // return line stores -3, and -3 on a sale line stores 3.
            if (quantity == 0)
            {
                throw new UIException(UIErrorMsgCode.InvalidQuantity);
            }
            line.Quantity = line.IsReturnLine ? -Math.Abs(quantity) : Math.Abs(quantity);
            Changed();
        }

        public void OverrideSaleLinePrice(SaleLine line, decimal price)
        {
            if (price < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(price), "Price must not be negative");
            }
            line.Price = price;
            // PriceOverridden makes Calculate(true) keep this price instead of repricing from the
            // item; a price of 0 is allowed.
            line.PriceOverridden = true;
            Changed();
        }

        public void SetLineDiscountAmount(SaleLine line, decimal amount)
        {
            CheckDiscountAllowed(line);
            // The cap uses the absolute amount so return lines can be discounted too, e.g. an
            // Amount of -20 allows 0 to 20.
            if (amount < 0 || amount > Math.Abs(line.Amount))
            {
                throw new UIException(UIErrorMsgCode.InvalidInput, "The discount exceeds the line amount");
            }
            // A new Discount replaces the previous one, so an earlier percent discount is dropped.
            line.LineDiscount = new Discount { EntryType = DiscountEntryType.Amount, Amount = new Money(amount, Currency) };
            Changed();
        }

        public void SetLineDiscountPercent(SaleLine line, decimal percent)
        {
            CheckDiscountAllowed(line);
            CheckPercent(percent);
            // Amount starts at 0; Calculate, run by Changed, fills it from the line amount.
            line.LineDiscount = new Discount { EntryType = DiscountEntryType.Percent, Percentage = percent, Amount = new Money(0m, Currency) };
            Changed();
        }

        // More than the discountable amount gives that amount.
        public void SetManualDiscountAmount(decimal amount)
        {
            if (amount < 0)
            {
                // Only a negative amount is rejected here; no upper bound is checked at this
                // point.
                throw new ArgumentOutOfRangeException(nameof(amount), "The discount must not be negative");
            }
            ManualDiscount = new Discount { EntryType = DiscountEntryType.Amount, Amount = new Money(amount, Currency) };
            Changed();
        }

        public void SetManualDiscountPercent(decimal percent)
        {
            CheckPercent(percent);
            ManualDiscount = new Discount { EntryType = DiscountEntryType.Percent, Percentage = percent, Amount = new Money(0m, Currency) };
            Changed();
        }

        // Recomputes percent discounts and spreads the total discount over the sale lines that allow
        // discounts, in proportion to their amounts (the last one takes the rounding rest). With
        // recalculatePrices, lines whose price was not overridden take the price of their item's
        // selected unit of measure.
        public void Calculate(bool recalculatePrices)
        {
            // The Currency getter may create a new instance on each read, so it is read once to
            // give every line the same object.
            Currency currency = Currency;
            foreach (SaleLine line in SaleLines)
            {
                line.Currency = currency;
                // Shares are reset on voided lines too, so a line voided since the last run loses
                // its old share.
                line.TotalDiscountShare = 0;
                if (line.Voided)
                {
                    continue;
                }
                // A line for an UnknownRetailItem keeps its price rather than being repriced from
                // an item that was not loaded.
                if (recalculatePrices && !line.PriceOverridden && line.Item != null && !(line.Item is UnknownRetailItem))
                {
                    line.Price = line.Item.GetUnitPrice();
                }
                if (line.LineDiscount.EntryType == DiscountEntryType.Percent)
                {
                    // The absolute value keeps the discount positive on return lines: Amount -30
                    // at 10 % gives 3.00.
                    line.LineDiscount.Amount = new Money(SaleLine.Round(Math.Abs(line.Amount) * line.LineDiscount.Percentage / 100m), currency);
                }
            }

            // Only positive-quantity lines with a positive gross whose item allows discounts
            // qualify, and a line without an Item counts. Return lines never take a share.
            List<SaleLine> discountable = ActiveLines.Where(x => x.Quantity > 0 && (x.Item == null || x.Item.DiscountAllowed) && x.GrossAmount.Value > 0).ToList();
            decimal discountableAmount = discountable.Sum(x => x.GrossAmount.Value);
            decimal total;
            if (ManualDiscount.EntryType == DiscountEntryType.Percent)
            {
                // For lines of 60 and 40 at 10 %, total is 10.00, written back to
                // ManualDiscount.Amount.
                total = SaleLine.Round(discountableAmount * ManualDiscount.Percentage / 100m);
                ManualDiscount.Amount = new Money(total, currency);
            }
            else
            {
                // Capped at the discountable amount: 150 off lines worth 100 spreads 100, while
                // ManualDiscount.Amount keeps the 150 entered.
                total = Math.Min(ManualDiscount.Amount?.Value ?? 0m, discountableAmount);
            }

            decimal rest = total;
            // With a total of 0 or no discountable lines the loop does not run, and all shares
            // stay 0.
            for (int i = 0; i < discountable.Count && total > 0; i++)
            {
                SaleLine line = discountable[i];
                // Shares follow each line's gross, and the last takes the rest so they sum exactly
                // to total: 10 over three lines of 10 gives 3.33, 3.33 and 3.34.
                decimal share = i == discountable.Count - 1 ? rest : SaleLine.Round(total * line.GrossAmount.Value / discountableAmount);
                line.TotalDiscountShare = share;
                rest -= share;
            }
        }

        #endregion

        /// <summary>
        /// Nothing here clears IsDirty; Calculate(false) refreshes discounts but leaves line prices
        /// as they are.
        /// </summary>
        private void Changed()
        {
            IsDirty = true;
            Calculate(false);
        }

        private static void CheckDiscountAllowed(SaleLine line)
        {
            // A line without an item may be discounted, matching the discountable filter in
            // Calculate.
            if (line.Item != null && !line.Item.DiscountAllowed)
            {
                throw new InvalidOperationException("Discounts are not allowed on this item");
            }
        }

        private static void CheckPercent(decimal percent)
        {
            // Both 0 and 100 are accepted; 100 % on a line discounts its whole absolute amount.
            if (percent < 0 || percent > 100)
            {
                throw new ArgumentOutOfRangeException(nameof(percent), "A percent is between 0 and 100");
            }
        }
    }
}
