namespace LSRetail.Omni.Domain.DataModel.Pos.Barcodes
{
    // A barcode with embedded data, e.g. "22IIIIIQQQQQC": digits at the start are the prefix,
    // I = item barcode or item id, Q = quantity, P = price (both with Decimals decimals), C = check digit.
    public class BarcodeMask
    {
        public string Mask { get; set; }
        public int Decimals { get; set; }
    }
}
