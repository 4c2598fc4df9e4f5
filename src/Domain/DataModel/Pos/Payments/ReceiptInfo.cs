/*
 * A keyed list of print lines for one receipt; both constructors ensure Value is a list, so a null
 * passed in becomes an empty one.
 */
using System.Collections.Generic;
using LSRetail.Omni.Domain.DataModel.Base.Printer;

namespace LSRetail.Omni.Domain.DataModel.Pos.Payments
{
    // A card receipt: Key "CustomerReceiptInfo" or "MerchantReceiptInfo", Value its print lines.
    public class ReceiptInfo
    {
        public ReceiptInfo()
        {
            Value = new List<PrintLine>();
        }

        public ReceiptInfo(string key, List<PrintLine> value)
        {
            Key = key;
            Value = value ?? new List<PrintLine>();
        }

        public string Key { get; set; }
        public List<PrintLine> Value { get; set; }
    }
}
