/*
 * Declares the SQLite schema: each replicated back-office record type is subclassed only to add a
 * text primary key, and the app's own data (log, hints, logged-in staff, saved transactions as
 * JSON, replication progress) has row types of its own. Tables.All is the list of types
 * SqliteHelper.CreateSchema creates, so a row type left out of it gets no table, and Indexes lists
 * the extra single-column indexes it adds. Key builds composite keys by joining parts with a bar.
 */
using System;
using LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Replication;
using SQLite;

namespace LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB
{
    /// <summary>
    /// A row with a text primary key.
    /// </summary>
    internal interface IKeyedRow
    {
        /// <summary>
        /// The key that SqliteHelper.Find, Save and Delete use; composite keys come from
        /// Tables.Key.
        /// </summary>
        string Key { get; set; }
    }

    /// <summary>
    /// A row that keeps a domain object whole as JSON, with the columns that are searched on.
    /// </summary>
    internal abstract class JsonRow : IKeyedRow
    {
        /// <summary>
        /// Each subclass supplies the table name and its searched columns; the key and the JSON
        /// text live here.
        /// </summary>
        [PrimaryKey]
        public string Key { get; set; }
        public string Json { get; set; }
    }

    internal static class Tables
    {
        /// <summary>
        /// CreateSchema creates the tables in this order; LogRow is the only type here without a
        /// text Key.
        /// </summary>
        internal static readonly Type[] All =
        {
            typeof(StoreRow), typeof(TerminalRow), typeof(FeatureFlagRow), typeof(StaffRow), typeof(CurrencyRow), typeof(CurrencyExchRateRow),
            typeof(StoreTenderTypeCurrencyRow), typeof(TenderTypeRow), typeof(UnitOfMeasureRow), typeof(ItemRow), typeof(VariantRow),
            typeof(ItemUnitOfMeasureRow), typeof(PriceRow), typeof(BarcodeRow), typeof(BarcodeMaskRow), typeof(BarcodeMaskSegmentRow),
            typeof(ImageRow), typeof(ImageLinkRow), typeof(PluRow), typeof(DiscountRow), typeof(SystemSettingRow), typeof(HintSetupRow),
            typeof(LogRow), typeof(HintRow), typeof(UnfinishedTransactionRow), typeof(OfflineTransactionRow), typeof(JournalRow), typeof(TerminalStaffRow),
            typeof(ReplicationStatusRow)
        };

        // Columns searched by item or terminal, beside the keys.
        internal static readonly string[][] Indexes =
        {
            new[] { "FeatureFlags", "TerminalId" }, new[] { "ItemVariants", "ItemId" }, new[] { "ItemUnitsOfMeasure", "ItemId" },
            new[] { "Prices", "ItemId" }, new[] { "Barcodes", "ItemId" }, new[] { "ImageLinks", "ItemId" }, new[] { "Discounts", "ItemId" },
            new[] { "Logs", "LogType" }
        };

        /// <summary>
        /// string.Join calls ToString on each part and turns null into empty, so Key("S1", "CASH")
        /// is "S1|CASH", Key(null, "X") is "|X" and an enum part contributes its member name.
        /// </summary>
        internal static string Key(params object[] parts)
        {
            return string.Join("|", parts);
        }
    }

    #region replicated master data (the back office's replication rows)

    /// <summary>
    /// Each replicated subclass adds only Key, so sqlite-net maps the record's inherited public
    /// properties as columns and the composed Key, not the record's own id, is the primary key.
    /// </summary>
    [Table("Stores")]
    internal class StoreRow : ReplStore, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    [Table("Terminals")]
    internal class TerminalRow : ReplTerminal, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    [Table("FeatureFlags")]
    internal class FeatureFlagRow : ReplFeatureFlag, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    [Table("Staff")]
    internal class StaffRow : ReplStaff, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    /// <summary>
    /// RowConvert.ToStore looks currencies up by the store's CurrencyId alone, so the key is the
    /// currency id.
    /// </summary>
    [Table("Currencies")]
    internal class CurrencyRow : ReplCurrency, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    [Table("CurrencyExchRates")]
    internal class CurrencyExchRateRow : ReplCurrencyExchRate, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    [Table("StoreTenderTypeCurrencies")]
    internal class StoreTenderTypeCurrencyRow : ReplStoreTenderTypeCurrency, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    /// <summary>
    /// RowConvert.ToTenderType finds a change tender type by Tables.Key(StoreId, id), so rows are
    /// expected to be keyed 'storeId|tenderTypeId'.
    /// </summary>
    [Table("TenderTypes")]
    internal class TenderTypeRow : ReplTenderType, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    [Table("UnitsOfMeasure")]
    internal class UnitOfMeasureRow : ReplUnitOfMeasure, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    /// <summary>
    /// ItemRepository finds items by the item id alone.
    /// </summary>
    [Table("Items")]
    internal class ItemRow : ReplItem, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    [Table("ItemVariants")]
    internal class VariantRow : ReplItemVariant, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    [Table("ItemUnitsOfMeasure")]
    internal class ItemUnitOfMeasureRow : ReplItemUnitOfMeasure, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    [Table("Prices")]
    internal class PriceRow : ReplPrice, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    /// <summary>
    /// ItemRepository.BarcodeGetByCode finds a barcode by its code alone, so the key is the code.
    /// </summary>
    [Table("Barcodes")]
    internal class BarcodeRow : ReplBarcode, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    [Table("BarcodeMasks")]
    internal class BarcodeMaskRow : ReplBarcodeMask, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    [Table("BarcodeMaskSegments")]
    internal class BarcodeMaskSegmentRow : ReplBarcodeMaskSegment, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    [Table("Images")]
    internal class ImageRow : ReplImage, IKeyedRow
    {
        /// <summary>
        /// Found by the image id that an image link carries.
        /// </summary>
        [PrimaryKey]
        public string Key { get; set; }
    }

    [Table("ImageLinks")]
    internal class ImageLinkRow : ReplImageLink, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    [Table("PluMenu")]
    internal class PluRow : ReplPlu, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    [Table("Discounts")]
    internal class DiscountRow : ReplDiscount, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    [Table("SystemSettings")]
    internal class SystemSettingRow : ReplSystemSetting, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    /// <summary>
    /// Keyed by the hint type's name, which HintRepository reads for a hint not saved yet.
    /// </summary>
    [Table("HintSetup")]
    internal class HintSetupRow : ReplHint, IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
    }

    #endregion

    #region the app's own data

    [Table("Logs")]
    internal class LogRow
    {
        /// <summary>
        /// GetAll uses the auto-increment id to order entries that share a timestamp.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public DateTime TimeStamp { get; set; }
        public int LogLevel { get; set; }
        public int LogType { get; set; }
        public string Message { get; set; }
        public string Stacktrace { get; set; }
    }

    [Table("Hints")]
    internal class HintRow : IKeyedRow
    {
        /// <summary>
        /// 'staffId|hintTypeName', as built by Tables.Key.
        /// </summary>
        [PrimaryKey]
        public string Key { get; set; }
        [Indexed]
        public string StaffId { get; set; }
        public int HintType { get; set; }
        /// <summary>
        /// Remaining showings; starts from the replicated ShowCount of the hint type.
        /// </summary>
        public int ShowCountLeft { get; set; }
    }

    // the staff member logged in on a terminal (Key: the terminal id)
    [Table("TerminalStaff")]
    internal class TerminalStaffRow : IKeyedRow
    {
        [PrimaryKey]
        public string Key { get; set; }
        public string StaffId { get; set; }
    }

    [Table("UnfinishedTransactions")]
    internal class UnfinishedTransactionRow : JsonRow
    {
        public string TerminalId { get; set; }
        public DateTime Saved { get; set; }
    }

    [Table("OfflineTransactions")]
    internal class OfflineTransactionRow : JsonRow
    {
        public bool Posted { get; set; }
        public string Email { get; set; }
        public DateTime Saved { get; set; }
    }

    [Table("Journal")]
    internal class JournalRow : JsonRow
    {
        public DateTime EndDateTime { get; set; }
    }

    [Table("ReplicationStatus")]
    internal class ReplicationStatusRow : IKeyedRow
    {
        // the replicated table's name
        [PrimaryKey]
        public string Key { get; set; }
        /// <summary>
        /// Empty before the first run and reset when a full run starts, so replication starts from
        /// the beginning.
        /// </summary>
        public string LastKey { get; set; }
        /// <summary>
        /// Rows received so far; reset to 0 for a full run and shown in the status text.
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// Set to true by ReplicationStatusRepository.Start.
        /// </summary>
        public bool Updating { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Stamped with each status change; GetLastUpdatingTableStatus shows the newest row's
        /// status when no table is being written.
        /// </summary>
        public DateTime LastUpdated { get; set; }
    }

    #endregion
}
