/*
 * Reads the replicated item data and assembles RetailItem objects: each item row is joined with
 * its base unit, its item-level price, its variants and units with their own prices, and its
 * pictures. Every public method does its queries inside one SqliteHelper.Run, and the private
 * builders take that connection instead of making calls of their own, so a whole item is built
 * under the database lock.
 */
using System.Collections.Generic;
using System.Linq;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Pos.Barcodes;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.Services.Pos.Items;
using SQLite;

namespace LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Items
{
    /// <summary>
    /// The replicated items with their variants, units of measure, prices, barcodes, pictures and the PLU menu.
    /// </summary>
    public class ItemRepository : ILocalItemRepository
    {
        /// <summary>
        /// Upper bound on ItemsSearch results, passed as the SQL LIMIT.
        /// </summary>
        public const int MaxSearchResults = 200;

        /// <summary>
        /// Items for sale whose id or barcode is the text or whose description contains it; "" lists the first
        /// items. Blocked items are left out.
        /// </summary>
        public List<RetailItem> ItemsSearch(string search)
        {
            // A null text is treated as empty, which lists the first items by description.
            search = search ?? string.Empty;
            return SqliteHelper.Run(db =>
            {
                // The first parameter makes an empty text match every unblocked item. Backslash, %
                // and _ in the text are escaped so they match literally, e.g. '50%_off' becomes
                // '%50\%\_off%'; SQLite's LIKE ignores case only for ASCII letters, while id and
                // barcode must match exactly.
                List<ItemRow> rows = db.Query<ItemRow>(
                    "SELECT * FROM Items WHERE NOT Blocked AND (? = '' OR Id = ? OR Description LIKE ? ESCAPE '\\' OR Id IN (SELECT ItemId FROM Barcodes WHERE Code = ?)) ORDER BY Description LIMIT ?",
                    search, search, "%" + search.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%", search, MaxSearchResults);
                // Each hit is expanded to a full item with further queries on the same connection.
                return rows.Select(x => ToItem(db, x)).ToList();
            });
        }

        /// <summary>
        /// The item with its variants, units, base unit, price, VAT and pictures; null when unknown.
        /// </summary>
        public RetailItem ItemGetById(string itemId)
        {
            return SqliteHelper.Run(db =>
            {
                // A null id is looked up as empty rather than passed to Find.
                ItemRow row = db.Find<ItemRow>(itemId ?? string.Empty);
                return row == null ? null : ToItem(db, row);
            });
        }

        public ItemBarcode BarcodeGetByCode(string code)
        {
            BarcodeRow row = SqliteHelper.Find<BarcodeRow>(code ?? string.Empty);
            // Barcodes are keyed by their code, so this is a direct primary-key lookup.
            return row == null ? null : new ItemBarcode { Code = row.Code, ItemId = row.ItemId, VariantId = row.VariantId, UnitOfMeasureId = row.UnitOfMeasureId };
        }

        public List<VariantRegistration> VariantsGetByItemId(string itemId)
        {
            return SqliteHelper.Run(db => Variants(db, itemId));
        }

        public UnitOfMeasure UnitOfMeasureGetById(string uomId)
        {
            UnitOfMeasureRow row = SqliteHelper.Find<UnitOfMeasureRow>(uomId ?? string.Empty);
            return row == null ? null : new UnitOfMeasure { Id = row.Id, Description = row.Description, Decimals = row.Decimals };
        }

        public List<ItemUnitOfMeasure> ItemUnitOfMeasuresGetByItemId(string itemId)
        {
            return SqliteHelper.Run(db => ItemUnits(db, itemId));
        }

        public List<PLUMenuRetailItem> PluMenuRetailItemsGet()
        {
            return SqliteHelper.Run(db =>
            {
                List<PLUMenuRetailItem> menu = new List<PLUMenuRetailItem>();
                // Ordered by page and then by position on the page; entries whose item is not in
                // the Items table are skipped.
                foreach (PluRow row in db.Table<PluRow>().OrderBy(x => x.PageId).ThenBy(x => x.PageIndex).ToList())
                {
                    ItemRow item = db.Find<ItemRow>(row.ItemId ?? string.Empty);
                    if (item != null)
                    {
                        menu.Add(new PLUMenuRetailItem { ItemId = row.ItemId, PageId = row.PageId, PageIndex = row.PageIndex, Item = ToItem(db, item) });
                    }
                }
                return menu;
            });
        }

        /// <summary>
        /// The pictures of the item's variant (or of the item when the variant has none), in display order.
        /// </summary>
        public List<ImageView> ImagesGetByItemId(string itemId, string variantId)
        {
            return SqliteHelper.Run(db =>
            {
                // With no variant only the item-level pictures are read; when the variant has no
                // linked pictures the item-level ones are used instead.
                List<ImageView> images = string.IsNullOrEmpty(variantId) ? new List<ImageView>() : Images(db, itemId, variantId);
                return images.Count > 0 ? images : Images(db, itemId, string.Empty);
            });
        }

        #region rows to items

        private static RetailItem ToItem(SQLiteConnection db, ItemRow row)
        {
            // A missing or unknown base unit gives a null UnitOfMeasure rather than an error.
            UnitOfMeasureRow unit = db.Find<UnitOfMeasureRow>(row.BaseUnitOfMeasure ?? string.Empty);
            // The item price is the row with empty variant and unit, and 0 when there is none; the
            // pictures are the item-level ones only.
            return new RetailItem(row.Id)
            {
                Description = row.Description ?? string.Empty,
                Detail = row.Detail ?? string.Empty,
                Price = PriceOf(db, row.Id, string.Empty, string.Empty) ?? 0m,
                TaxPercent = row.VatPercent,
                Blocked = row.Blocked,
                CrossSellingExists = row.CrossSellingExists,
                DiscountAllowed = row.DiscountAllowed,
                Variants = Variants(db, row.Id),
                UnitOfMeasure = unit == null ? null : new UnitOfMeasure { Id = unit.Id, Description = unit.Description, Decimals = unit.Decimals },
                ItemUnitOfMeasures = ItemUnits(db, row.Id),
                Images = Images(db, row.Id, string.Empty)
            };
        }

        private static List<VariantRegistration> Variants(SQLiteConnection db, string itemId)
        {
            // Filters by item in SQL, looks up each variant's price with one more query, where
            // null means none, then sorts by variant id in memory.
            return db.Table<VariantRow>().Where(x => x.ItemId == itemId).ToList().Select(x => new VariantRegistration
            {
                Id = x.VariantId,
                ItemId = x.ItemId,
                FrameworkCode = x.FrameworkCode,
                Dimension1 = x.Dimension1,
                Dimension2 = x.Dimension2,
                Dimension3 = x.Dimension3,
                Dimension4 = x.Dimension4,
                Dimension5 = x.Dimension5,
                Dimension6 = x.Dimension6,
                Price = PriceOf(db, itemId, x.VariantId, string.Empty)
            }).OrderBy(x => x.Id).ToList();
        }

        private static List<ItemUnitOfMeasure> ItemUnits(SQLiteConnection db, string itemId)
        {
            // Each unit's price is the item's price row with no variant and that unit, null when
            // there is none.
            return db.Table<ItemUnitOfMeasureRow>().Where(x => x.ItemId == itemId).ToList()
                .Select(x => new ItemUnitOfMeasure { Id = x.UnitOfMeasureId, ItemId = x.ItemId, QtyPerUnitOfMeasure = x.QtyPerUnit, Price = PriceOf(db, itemId, string.Empty, x.UnitOfMeasureId) }).ToList();
        }

        // The replicated price of the item, of one of its variants or of one of its units ("" for none); null when it has none.
        private static decimal? PriceOf(SQLiteConnection db, string itemId, string variantId, string uomId)
        {
            // All three columns must match exactly; when several rows match, the first one the
            // query returns wins.
            return db.Table<PriceRow>().Where(x => x.ItemId == itemId && x.VariantId == variantId && x.UnitOfMeasureId == uomId).FirstOrDefault()?.UnitPrice;
        }

        private static List<ImageView> Images(SQLiteConnection db, string itemId, string variantId)
        {
            // Links are sorted by DisplayOrder in SQL and each image is then fetched by id; links
            // whose image row is missing are dropped, and a null picture becomes empty.
            return db.Table<ImageLinkRow>().Where(x => x.ItemId == itemId && x.VariantId == variantId).OrderBy(x => x.DisplayOrder).ToList()
                .Select(x => db.Find<ImageRow>(x.ImageId ?? string.Empty))
                .Where(x => x != null)
                .Select(x => new ImageView { Id = x.Id, Image = x.Image ?? string.Empty }).ToList();
        }

        #endregion
    }
}
