namespace LSRetail.Omni.Domain.DataModel.Pos.Barcodes
{
    // A barcode printed on an item: the item, variant and unit it stands for.
    public class ItemBarcode
    {
        public string Code { get; set; }
        public string ItemId { get; set; }
        public string VariantId { get; set; }
        public string UnitOfMeasureId { get; set; }
    }
}
