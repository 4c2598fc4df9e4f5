using System.Collections.Generic;
using System.Linq;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;
using LSRetail.Omni.Domain.DataModel.Pos.Barcodes;
using LSRetail.Omni.Domain.Services.Pos.Items;

namespace LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Items
{
    /// <summary>
    /// The replicated barcode masks (barcodes with an embedded quantity, weight or price). The mask text marks
    /// the item digits I, the quantity digits Q and the price digits P; the decimals are those of the
    /// quantity, weight or price segment.
    /// </summary>
    public class BarcodeMaskRepository : IBarcodeMaskRepository
    {
        public List<BarcodeMask> BarcodeMasksGet()
        {
            return SqliteHelper.Run(db =>
            {
                List<BarcodeMaskSegmentRow> segments = db.Table<BarcodeMaskSegmentRow>().ToList();
                return db.Table<BarcodeMaskRow>().ToList().Select(mask => new BarcodeMask
                {
                    Mask = mask.Mask,
                    Decimals = segments.Where(x => x.MaskId == mask.Id && (x.Type == "Quantity" || x.Type == "Weight" || x.Type == "Price"))
                        .Select(x => x.Decimals).FirstOrDefault()
                }).ToList();
            });
        }
    }
}
