/*
 * Copies back-office master data into the local SQLite store. ReplicateAll sets up one ReplRequest
 * and the status callback as instance state, then calls Replicate once per table in a fixed order.
 * Each Replicate loops over batches. For each batch it sets the request's LastKey from the table's
 * status row, fetches the batch, turns every reply object into a row through ToRow, and writes the
 * rows together with the updated status in a single SQLite transaction. The loop stops when the
 * server reports nothing remaining or sends an empty batch. Because request and statusChanged are
 * shared fields, each call to ReplicateAll overwrites them for the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DataImport;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Log;
using LSRetail.Omni.Domain.DataModel.Pos.Log;
using LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Replication;

namespace Infrastructure.Replication
{
    /// <summary>
    /// Pulls the back office's master data into the local store, table by table in batches, and records
    /// each table's progress (ReplicationStatusRepository) so a delta run goes on where the last one ended.
    /// </summary>
    public class Main
    {
        /// <summary>
        /// Used whenever the caller passes a batch size of zero or less.
        /// </summary>
        public const int DefaultBatchSize = 10000;

        private readonly ReplicationRepository repository = new ReplicationRepository();
        /// <summary>
        /// Shared by every table's Replicate. Its LastKey is rewritten before each batch request.
        /// </summary>
        private ReplRequest request;
        private Action<string> statusChanged;

        // The argument names no other store: the store is the app's database.
        public Main(string connection)
        {
        }

        /// <summary>
        /// Synchronous; throws what the back office throws (the tables done so far stay replicated).
        /// statusChanged, when given, gets each status text as the replication goes.
        /// </summary>
        public void ReplicateAll(string appId, string storeId, string terminalId, bool fullReplication, int batchSize, Action<string> statusChanged)
        {
            this.statusChanged = statusChanged;
            // BatchSize example: an argument of 0 or -5 gives 10000, while 500 stays 500.
            request = new ReplRequest
            {
                AppId = appId,
                StoreId = storeId,
                TerminalId = terminalId,
                BatchSize = batchSize > 0 ? batchSize : DefaultBatchSize,
                FullReplication = fullReplication
            };
            LogRepository.Write(LogLevel.Information, LogType.Update, (fullReplication ? "Full" : "Delta") + " replication started for store " + storeId + ", terminal " + terminalId);
            try
            {
                // Summed across all tables, but used only for the closing log line.
                int rows = 0;
                // Tables run one after another in this order. If one throws, the tables before it
                // stay replicated and the ones after it are not touched. Each lambda builds the
                // row's Key, and composite keys use Tables.Key; for example, FeatureFlags combines
                // terminal and flag name, so one terminal can hold several flags.
                rows += Replicate<ReplStore, StoreRow>("Stores", x => x.Id);
                rows += Replicate<ReplTerminal, TerminalRow>("Terminals", x => x.Id);
                rows += Replicate<ReplFeatureFlag, FeatureFlagRow>("FeatureFlags", x => Tables.Key(x.TerminalId, x.Name));
                rows += Replicate<ReplStaff, StaffRow>("Staff", x => x.Id);
                rows += Replicate<ReplCurrency, CurrencyRow>("Currencies", x => x.Id);
                rows += Replicate<ReplCurrencyExchRate, CurrencyExchRateRow>("CurrencyExchRates", x => x.CurrencyId);
                rows += Replicate<ReplStoreTenderTypeCurrency, StoreTenderTypeCurrencyRow>("StoreTenderTypeCurrencies", x => Tables.Key(x.StoreId, x.CurrencyId));
                rows += Replicate<ReplTenderType, TenderTypeRow>("TenderTypes", x => Tables.Key(x.StoreId, x.Id));
                rows += Replicate<ReplUnitOfMeasure, UnitOfMeasureRow>("UnitsOfMeasure", x => x.Id);
                rows += Replicate<ReplItem, ItemRow>("Items", x => x.Id);
                rows += Replicate<ReplItemVariant, VariantRow>("ItemVariants", x => Tables.Key(x.ItemId, x.VariantId));
                rows += Replicate<ReplItemUnitOfMeasure, ItemUnitOfMeasureRow>("ItemUnitsOfMeasure", x => Tables.Key(x.ItemId, x.UnitOfMeasureId));
                rows += Replicate<ReplPrice, PriceRow>("Prices", x => Tables.Key(x.ItemId, x.VariantId, x.UnitOfMeasureId, x.CurrencyId));
                rows += Replicate<ReplBarcode, BarcodeRow>("Barcodes", x => x.Code);
                rows += Replicate<ReplBarcodeMask, BarcodeMaskRow>("BarcodeMasks", x => x.Id);
                rows += Replicate<ReplBarcodeMaskSegment, BarcodeMaskSegmentRow>("BarcodeMaskSegments", x => Tables.Key(x.MaskId, x.Number));
                rows += Replicate<ReplImage, ImageRow>("Images", x => x.Id);
                rows += Replicate<ReplImageLink, ImageLinkRow>("ImageLinks", x => Tables.Key(x.ImageId, x.ItemId, x.VariantId));
                rows += Replicate<ReplPlu, PluRow>("PluMenu", x => Tables.Key(x.PageId, x.PageIndex));
                rows += Replicate<ReplDiscount, DiscountRow>("Discounts", x => Tables.Key(x.OfferId, x.ItemId));
                rows += Replicate<ReplSystemSetting, SystemSettingRow>("SystemSettings", x => x.Id);
                rows += Replicate<ReplHint, HintSetupRow>("HintSetup", x => x.Type);
                LogRepository.Write(LogLevel.Information, LogType.Update, "Replication finished: " + rows + " rows received");
            }
            catch (Exception ex)
            {
                LogRepository.Write(LogLevel.Error, LogType.Update, "Replication failed: " + ex.Message, ex.StackTrace);
                // Rethrowing with a bare throw keeps the original stack trace for the caller.
                throw;
            }
            finally
            {
                // Runs after both success and failure, so no table is left reported as the current
                // one.
                ReplicationStatusRepository.CurrentStatus = null;
            }
        }

        /// <summary>
        /// The constraint TRow : TRepl is what lets ToRow copy every TRepl property onto a new
        /// TRow, and IKeyedRow supplies the Key it sets.
        /// </summary>
        private int Replicate<TRepl, TRow>(string table, Func<TRepl, string> key) where TRepl : class where TRow : TRepl, IKeyedRow, new()
        {
            // The returned status row's LastKey is the point the first batch request starts from.
            ReplicationStatusRow status = ReplicationStatusRepository.Start(table, request.FullReplication);
            statusChanged?.Invoke(status.Status);
            // Clearing happens only for the first batch of a full run. The delete shares a
            // transaction with that batch's inserts, so if the batch fails the old rows remain.
            bool clear = request.FullReplication;
            int received = 0;
            while (true)
            {
                request.LastKey = status.LastKey;
                ReplResponse<TRepl> response = repository.Replicate<TRepl>(request);
                // Rows are built before the transaction opens, so a failure while mapping writes
                // nothing.
                List<TRow> rows = response.Items.Select(x => ToRow<TRepl, TRow>(x, key(x))).ToList();
                SqliteHelper.RunInTransaction(db =>
                {
                    if (clear)
                    {
                        db.DeleteAll<TRow>();
                    }
                    foreach (TRow row in rows)
                    {
                        db.InsertOrReplace(row, typeof(TRow));
                    }
                    // A null LastKey in the response keeps the previous key, so the next request
                    // does not start over from the beginning.
                    status.LastKey = response.LastKey ?? status.LastKey;
                    status.Count += rows.Count;
                    // An empty batch also ends the loop. For example, RecordsRemaining = 3 with 0
                    // rows stops the loop instead of requesting the same key forever.
                    status.Updating = response.RecordsRemaining > 0 && rows.Count > 0;
                    ReplicationStatusRepository.SetStatus(status, status.Updating
                        ? "Replicating " + table + " " + status.LastKey + "/" + response.MaxKey
                        : table + " replicated (" + status.Count + ")");
                    // Saving the status in the same transaction as the data means progress and
                    // rows commit together. A run that fails after a committed batch resumes after
                    // that batch.
                    db.InsertOrReplace(status);
                });
                // Later batches must add to the rows just written, not wipe them.
                clear = false;
                received += rows.Count;
                statusChanged?.Invoke(status.Status);
                if (!status.Updating)
                {
                    return received;
                }
            }
        }

        /// <summary>
        /// Uses reflection over TRepl's public properties. For example, a TRepl with Id and Name
        /// gives a TRow with Key, Id and Name filled in.
        /// </summary>
        private static TRow ToRow<TRepl, TRow>(TRepl value, string key) where TRow : TRepl, IKeyedRow, new()
        {
            TRow row = new TRow { Key = key };
            foreach (PropertyInfo property in typeof(TRepl).GetProperties())
            {
                property.SetValue(row, property.GetValue(value));
            }
            return row;
        }
    }
}
