/*
 * Pairs an item found for a barcode with the quantity to sell; the parameterless constructor sets
 * the quantity to 1, while the other takes it as given.
 */
using LSRetail.Omni.Domain.DataModel.Pos.Items;

namespace LSRetail.Omni.Domain.DataModel.Pos.Barcodes
{
    public class BarcodeLookupResult
    {
        public BarcodeLookupResult()
        {
            Qty = 1m;
        }

        public BarcodeLookupResult(RetailItem retailItem, decimal qty)
        {
            RetailItem = retailItem;
            Qty = qty;
        }

        public RetailItem RetailItem { get; set; }
        public decimal Qty { get; set; }
    }
}
