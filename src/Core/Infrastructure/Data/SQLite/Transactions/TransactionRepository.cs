using System;
using System.Collections.Generic;
using System.Linq;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Pos.Currencies;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.Services.Pos.Transactions;

namespace LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Transactions
{
    /// <summary>
    /// The terminal's own transactions (the unfinished sale, the offline queue, the journal of finished ones),
    /// kept whole as JSON, and the replicated data a sale needs: tender types, currencies, exchange rates, VAT.
    /// </summary>
    public class TransactionRepository : ILocalTransactionRepository
    {
        #region unfinished transaction

        public void SaveUnfinishedTransaction(RetailTransaction transaction)
        {
            SqliteHelper.Save(new UnfinishedTransactionRow
            {
                Key = transaction.Id,
                TerminalId = transaction.Terminal?.Id ?? string.Empty,
                Saved = DateTime.Now,
                Json = JsonData.Serialize(transaction)
            });
        }

        public void DeleteUnfinishedTransaction(string transactionId)
        {
            SqliteHelper.Delete<UnfinishedTransactionRow>(transactionId ?? string.Empty);
        }

        /// <summary>
        /// The sale last saved unfinished on the terminal, null when there is none.
        /// </summary>
        public RetailTransaction UnfinishedTransactionGet(string terminalId)
        {
            terminalId = terminalId ?? string.Empty;
            UnfinishedTransactionRow row = SqliteHelper.Run(db => db.Table<UnfinishedTransactionRow>().Where(x => x.TerminalId == terminalId).OrderByDescending(x => x.Saved).FirstOrDefault());
            return row == null ? null : JsonData.Deserialize<RetailTransaction>(row.Json);
        }

        #endregion

        #region offline transactions

        /// <summary>
        /// Queues a transaction finished while the back office could not be reached. Saving it again replaces
        /// the transaction and the e-mail address but keeps its place in the queue and its posted flag.
        /// </summary>
        public void OfflineTransactionSave(RetailTransaction transaction, string email)
        {
            OfflineTransactionRow saved = SqliteHelper.Find<OfflineTransactionRow>(transaction.Id);
            SqliteHelper.Save(new OfflineTransactionRow
            {
                Key = transaction.Id,
                Posted = saved?.Posted ?? false,
                Email = email ?? string.Empty,
                Saved = saved?.Saved ?? DateTime.Now,
                Json = JsonData.Serialize(transaction)
            });
        }

        /// <summary>
        /// The queue in the order the transactions were saved; only those not posted yet when onlyUnposted.
        /// </summary>
        public List<OffLineTransaction> OfflineTransactionsGet(bool onlyUnposted)
        {
            List<OfflineTransactionRow> rows = SqliteHelper.Run(db => db.Table<OfflineTransactionRow>().OrderBy(x => x.Saved).ToList());
            return rows.Where(x => !onlyUnposted || !x.Posted).Select(ToOffLineTransaction).ToList();
        }

        public OffLineTransaction OfflineTransactionGetById(string transactionId)
        {
            OfflineTransactionRow row = SqliteHelper.Find<OfflineTransactionRow>(transactionId ?? string.Empty);
            return row == null ? null : ToOffLineTransaction(row);
        }

        /// <summary>
        /// Marks a queued transaction as posted to the back office (it stays listed as posted).
        /// </summary>
        public void OfflineTransactionSetPosted(string transactionId)
        {
            SqliteHelper.Run(db => db.Execute("UPDATE OfflineTransactions SET Posted = 1 WHERE Key = ?", transactionId ?? string.Empty));
        }

        public void OfflineTransactionDelete(string transactionId)
        {
            SqliteHelper.Delete<OfflineTransactionRow>(transactionId ?? string.Empty);
        }

        private static OffLineTransaction ToOffLineTransaction(OfflineTransactionRow row)
        {
            return new OffLineTransaction { RetailTransaction = JsonData.Deserialize<RetailTransaction>(row.Json), Posted = row.Posted, Email = row.Email };
        }

        #endregion

        #region journal

        /// <summary>
        /// Keeps a finished (posted or voided) transaction in the terminal's journal.
        /// </summary>
        public void JournalTransactionSave(RetailTransaction transaction)
        {
            SqliteHelper.Save(new JournalRow
            {
                Key = transaction.Id,
                EndDateTime = transaction.EndDateTime ?? DateTime.Now,
                Json = JsonData.Serialize(transaction)
            });
        }

        /// <summary>
        /// The journal, newest first.
        /// </summary>
        public List<RetailTransaction> JournalTransactionsGet()
        {
            return SqliteHelper.Run(db => db.Table<JournalRow>().OrderByDescending(x => x.EndDateTime).ToList())
                .Select(x => JsonData.Deserialize<RetailTransaction>(x.Json)).ToList();
        }

        public RetailTransaction JournalTransactionGetById(string transactionId)
        {
            JournalRow row = SqliteHelper.Find<JournalRow>(transactionId ?? string.Empty);
            return row == null ? null : JsonData.Deserialize<RetailTransaction>(row.Json);
        }

        #endregion

        #region tender types, currencies, VAT

        /// <summary>
        /// The store's tender type of that kind (with its change tender type); null when the store has none.
        /// </summary>
        public TenderType TenderTypeGetByName(TenderTypeName name, string storeId)
        {
            string kind = name.ToString();
            storeId = storeId ?? string.Empty;
            TenderTypeRow row = SqliteHelper.Run(db => db.Table<TenderTypeRow>().Where(x => x.StoreId == storeId && x.TenderTypeName == kind).OrderBy(x => x.Id).FirstOrDefault());
            return row == null ? null : RowConvert.ToTenderType(row);
        }

        public List<TenderType> TenderTypesGet(string storeId)
        {
            storeId = storeId ?? string.Empty;
            return SqliteHelper.Run(db => db.Table<TenderTypeRow>().Where(x => x.StoreId == storeId).OrderBy(x => x.Id).ToList())
                .Select(x => RowConvert.ToTenderType(x)).ToList();
        }

        /// <summary>
        /// The replicated currency; null when unknown.
        /// </summary>
        public Currency CurrencyGetById(string currencyId)
        {
            CurrencyRow row = SqliteHelper.Find<CurrencyRow>(currencyId ?? string.Empty);
            return row == null ? null : RowConvert.ToCurrency(row, currencyId);
        }

        /// <summary>
        /// The rate of the currency (store-currency amount / CurrencyFactor = amount in it); null when unknown.
        /// </summary>
        public CurrencyExchRate CurrencyExchRateGetById(string currencyId)
        {
            CurrencyExchRateRow row = SqliteHelper.Find<CurrencyExchRateRow>(currencyId ?? string.Empty);
            return row == null ? null : new CurrencyExchRate { CurrencyCode = row.CurrencyId, CurrencyFactor = row.CurrencyFactor };
        }

        /// <summary>
        /// The foreign currencies the store takes as cash.
        /// </summary>
        public List<StoreTenderTypeCurrency> StoreTenderTypeCurrenciesGet(string storeId)
        {
            storeId = storeId ?? string.Empty;
            return SqliteHelper.Run(db => db.Table<StoreTenderTypeCurrencyRow>().Where(x => x.StoreId == storeId).OrderBy(x => x.CurrencyId).ToList())
                .Select(x => new StoreTenderTypeCurrency { Id = x.CurrencyId }).ToList();
        }

        public decimal? TaxPercentageGetByItemId(string itemId, string storeId)
        {
            return SqliteHelper.Find<ItemRow>(itemId ?? string.Empty)?.VatPercent;
        }

        #endregion
    }
}
