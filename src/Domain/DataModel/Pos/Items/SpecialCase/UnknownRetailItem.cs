namespace LSRetail.Omni.Domain.DataModel.Pos.Items.SpecialCase
{
    // An item that was not found or not loaded.
    public class UnknownRetailItem : RetailItem
    {
        public UnknownRetailItem()
        {
        }

        public UnknownRetailItem(string itemId)
            : base(itemId)
        {
        }
    }
}
