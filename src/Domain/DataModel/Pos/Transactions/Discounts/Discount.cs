using LSRetail.Omni.Domain.DataModel.Base.Retail;

namespace LSRetail.Omni.Domain.DataModel.Pos.Transactions.Discounts
{
    // A discount: an amount, or a percent (0-100) whose amount the calculation fills in.
    public class Discount
    {
        public Discount()
        {
            EntryType = DiscountEntryType.Amount;
            Amount = new Money();
        }

        public DiscountEntryType EntryType { get; set; }
        public Money Amount { get; set; }
        public decimal Percentage { get; set; }
    }

    public enum DiscountEntryType
    {
        Amount = 1,
        DiscountAmount = Amount,
        Percent = 2,
        Percentage = Percent
    }
}
