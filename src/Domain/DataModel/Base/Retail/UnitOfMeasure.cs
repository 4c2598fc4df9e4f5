namespace LSRetail.Omni.Domain.DataModel.Base.Retail
{
    public class UnitOfMeasure
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public int Decimals { get; set; }

        public string DisplayString
        {
            get { return string.IsNullOrEmpty(Description) ? Id : Description; }
        }
    }

    // A unit an item is sold in; QtyPerUnitOfMeasure base units make one of it.
    public class ItemUnitOfMeasure
    {
        public ItemUnitOfMeasure()
        {
            QtyPerUnitOfMeasure = 1m;
        }

        public string Id { get; set; }
        public string ItemId { get; set; }
        public decimal QtyPerUnitOfMeasure { get; set; }
        // The unit's own price incl. tax; null when it is priced as base price × QtyPerUnitOfMeasure.
        public decimal? Price { get; set; }
    }
}
