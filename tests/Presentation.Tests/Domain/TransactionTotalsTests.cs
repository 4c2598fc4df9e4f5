/*
 * Checks how RetailTransaction derives gross, net and tax totals from its sale lines, including
 * voided lines, return lines, line and total discounts, and recalculation by unit of measure.
 * Prices include VAT, so each line's tax is its amount × rate / (100 + rate). Discounts are set
 * through the transaction's own methods, which recompute the totals. Total discounts are spread
 * over lines as TotalDiscountShare, with any rounding remainder placed on the last line.
 */
using System;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions.Discounts;
using LSRetail.Omni.Domain.DataModel.Pos.DTO;
using Xunit;
using static Presentation.Tests.Domain.DomainTestData;

namespace Presentation.Tests.Domain
{
    public class TransactionTotalsTests
    {
        [Fact]
        public void GrossNetAndTaxFollowQuantitiesAndEachLinesVat()
        {
            RetailTransaction t = Transaction();
            t.AddSaleLine(Item("A", 12.50m, 25m), 2m);
            t.AddSaleLine(Item("B", 10.70m, 7m), 3m);

            // A at 12.50 × 2 = 25 and B at 10.70 × 3 = 32.10 give a gross of 57.10.
            Assert.Equal(57.10m, t.GrossAmount.Value);
            // 25 × 25 / 125 = 5 and 32.10 × 7 / 107 = 2.10, which leaves a net of 50.
            Assert.Equal(5m + 2.10m, t.TaxAmount.Value);
            Assert.Equal(50m, t.NetAmount.Value);
            Assert.Equal(57.10m, t.BalanceAmount.Value);
            Assert.True(t.IsDirty);
        }

        [Fact]
        public void VoidedLinesKeepTheirNumberButLeaveTheTotals()
        {
            RetailTransaction t = Transaction();
            t.AddSaleLine(Item("A", 10m), 1m);
            t.AddSaleLine(Item("B", 5m), 1m);
            // The voided line keeps number 1, still counts in NumberOfSaleLines and leaves
            // GetSaleLine(2) pointing to B. It only drops out of the totals.
            t.VoidSaleLine(1);

            Assert.Equal(5m, t.GrossAmount.Value);
            Assert.Equal(2, t.NumberOfSaleLines);
            Assert.Equal("B", t.GetSaleLine(2).Item.Id);
            Assert.False(t.IsEmpty());
            t.VoidSaleLine(2);
            // The transaction is empty only once every line is voided.
            Assert.True(t.IsEmpty());
        }

        [Fact]
        public void ReturnNextSaleLineMakesOneNegativeLineThatKeepsItsSign()
        {
            RetailTransaction t = Transaction();
            t.ReturnNextSaleLine = true;
            SaleLine ret = t.AddSaleLine(Item("A", 10m), 2m);
            SaleLine sale = t.AddSaleLine(Item("B", 4m), 1m);
            t.SetSaleLineQuantity(ret, 3m);

            Assert.True(ret.IsReturnLine);
            // ReturnNextSaleLine affects only the next line added. Setting the return line to 3
            // keeps it negative at -3, so the gross is -30 + 4 = -26.
            Assert.Equal(-3m, ret.Quantity);
            Assert.False(sale.IsReturnLine);
            Assert.Equal(-26m, t.GrossAmount.Value);
            // A zero quantity is refused with InvalidQuantity.
            Assert.Equal(UIErrorMsgCode.InvalidQuantity, Assert.Throws<UIException>(() => t.SetSaleLineQuantity(sale, 0m)).ErrorMsgCode);
        }

        [Fact]
        public void LinePercentDiscountFollowsTheQuantityAndAmountDiscountIsFixed()
        {
            RetailTransaction t = Transaction();
            SaleLine line = t.AddSaleLine(Item("A", 10m, 25m), 2m);
            t.SetLineDiscountPercent(line, 10m);
            // 10 percent of 2 × 10 = 20 is 2, leaving a gross of 18 and tax of 18 × 25 / 125 =
            // 3.60.
            Assert.Equal(2m, line.LineDiscount.Amount.Value);
            Assert.Equal(18m, t.GrossAmount.Value);
            Assert.Equal(3.60m, t.TaxAmount.Value);

            t.SetSaleLineQuantity(line, 3m);
            // The percent discount is recomputed for the new quantity: 3 × 10 = 30, less 3, gives
            // 27.
            Assert.Equal(27m, t.GrossAmount.Value);

            t.SetLineDiscountAmount(line, 5m);
            Assert.Equal(DiscountEntryType.DiscountAmount, line.ManualDiscount.EntryType);
            // An amount discount stays fixed at 5, so 30 - 5 = 25.
            Assert.Equal(25m, t.GrossAmount.Value);
            Assert.Equal(5m, t.TotalDiscount.Value);
        }

        [Fact]
        public void LineDiscountIsRefusedBeyondTheLineOrOnItemsWithoutDiscount()
        {
            RetailTransaction t = Transaction();
            SaleLine line = t.AddSaleLine(Item("A", 10m), 1m);
            SaleLine fixedPrice = t.AddSaleLine(Item("B", 10m, discountAllowed: false), 1m);

            // A line discount above the line's total of 10 throws UIException, a percent over 100
            // throws ArgumentOutOfRangeException, and an item that does not allow discounts throws
            // InvalidOperationException.
            Assert.Equal(UIErrorMsgCode.InvalidInput, Assert.Throws<UIException>(() => t.SetLineDiscountAmount(line, 10.01m)).ErrorMsgCode);
            Assert.Throws<ArgumentOutOfRangeException>(() => t.SetLineDiscountPercent(line, 101m));
            Assert.Throws<InvalidOperationException>(() => t.SetLineDiscountPercent(fixedPrice, 5m));
        }

        [Fact]
        public void TotalPercentDiscountIsSpreadOverDiscountableLinesAndTaxedPerLine()
        {
            RetailTransaction t = Transaction();
            SaleLine a = t.AddSaleLine(Item("A", 100m, 25m), 1m);
            SaleLine b = t.AddSaleLine(Item("B", 50m, 0m), 1m);
            SaleLine c = t.AddSaleLine(Item("C", 30m, 0m, discountAllowed: false), 1m);
            t.SetManualDiscountPercent(10m);

            // Only A (100) and B (50) allow discounts, so 10 percent gives 15, split as 10 and 5;
            // C gets no share.
            Assert.Equal(15m, t.ManualDiscount.Amount.Value);
            Assert.Equal(DiscountEntryType.Percentage, t.ManualDiscount.EntryType);
            Assert.Equal(10m, a.TotalDiscountShare);
            Assert.Equal(5m, b.TotalDiscountShare);
            Assert.Equal(0m, c.TotalDiscountShare);
            Assert.Equal(165m, t.GrossAmount.Value);
            // The gross is 180 - 15 = 165. A's 90 at 25 percent carries 18 tax, and B carries
            // none.
            Assert.Equal(18m, t.TaxAmount.Value);
            Assert.Equal(15m, t.TotalDiscount.Value);
        }

        [Fact]
        public void TotalAmountDiscountIsCappedAndItsRoundingRestGoesToTheLastLine()
        {
            RetailTransaction t = Transaction();
            SaleLine a = t.AddSaleLine(Item("A", 10m), 1m);
            SaleLine b = t.AddSaleLine(Item("B", 10m), 1m);
            SaleLine c = t.AddSaleLine(Item("C", 10m), 1m);
            t.SetManualDiscountAmount(1m);
            Assert.Equal(0.33m, a.TotalDiscountShare);
            Assert.Equal(0.33m, b.TotalDiscountShare);
            // 1 split over three lines gives 0.33 each, and the 0.01 remainder goes to the last
            // line.
            Assert.Equal(0.34m, c.TotalDiscountShare);
            Assert.Equal(29m, t.GrossAmount.Value);

            t.SetManualDiscountAmount(50m);
            // A discount of 50 on 30 worth of goods brings the gross down to 0 and no lower, while
            // the discount is still recorded as 50.
            Assert.Equal(0m, t.GrossAmount.Value);
            Assert.Equal(50m, t.ManualDiscount.Amount.Value);
        }

        [Fact]
        public void CalculateWithPricesTakesTheSelectedUnitUnlessThePriceWasOverridden()
        {
            RetailTransaction t = Transaction();
            var item = Item("A", 2m);
            item.ItemUnitOfMeasures = new() { new ItemUnitOfMeasure { Id = "BOX", QtyPerUnitOfMeasure = 6m } };
            SaleLine line = t.AddSaleLine(item, 1m);
            SaleLine overridden = t.AddSaleLine(item, 1m);
            t.OverrideSaleLinePrice(overridden, 1.5m);

            // Both lines share this item object, so choosing BOX applies to both.
            item.UnitOfMeasure = new UnitOfMeasure { Id = "BOX" };
            t.Calculate(false);
            Assert.Equal(2m, line.UnitPriceWithTax.Value);
            t.Calculate(true);
            // Calculate(true) reprices from the selected unit: 2 × 6 = 12. Calculate(false) had
            // kept the price at 2.
            Assert.Equal(12m, line.UnitPriceWithTax.Value);
            Assert.Equal(1.5m, overridden.UnitPriceWithTax.Value);
            // The overridden line keeps 1.5, so the gross is 12 + 1.5 = 13.5.
            Assert.Equal(13.5m, t.GrossAmount.Value);
        }
    }
}
