/*
 * Runs a full replication into an empty local store in batches of three and checks the data each
 * table brought in. It then fakes a run that stopped partway through the items and checks that a
 * delta run carries on from the saved last key. Progress messages are collected through the
 * callback passed to ReplicateAll. Each table's saved key and count are read through
 * ReplicationStatusRepository and are changed directly with SQL between the two runs.
 */
using System.Collections.Generic;
using System.Linq;
using Infrastructure.Replication;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DataImport;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Hints;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Items;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.SystemSettings;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Terminals;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Transactions;
using LSRetail.Omni.Domain.DataModel.Base.Setup.SpecialCase;
using LSRetail.Omni.Domain.DataModel.Pos.Hints;
using LSRetail.Omni.Domain.DataModel.Pos.SystemSettings;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;
using Xunit;

namespace Presentation.Tests.Core
{
    /// <summary>
    /// Same xUnit collection as LocalStoreTests, so the two classes never use the static
    /// SqliteHelper data folder at the same time.
    /// </summary>
    [Collection("LocalStore")]
    public class ReplicationTests
    {
        [Fact]
        public void FullReplicationFillsAnEmptyStoreThenDeltaGoesOnFromTheLastKey()
        {
            using TestStore store = new TestStore(replicate: false);
            // The TestStore is built with replicate: false, so the tables exist but are empty:
            // there is no terminal and no table status yet.
            ItemRepository items = new ItemRepository();
            ReplicationStatusRepository status = new ReplicationStatusRepository();
            Assert.IsType<UnknownTerminal>(new TerminalRepository().GetTerminal(TestStore.TerminalId));
            Assert.Null(status.GetLastUpdatingTableStatus());

            List<string> statuses = new List<string>();
            // true asks for a full run and 3 is the batch size; each progress message is added to
            // statuses.
            new Main("").ReplicateAll("app", TestStore.StoreId, TestStore.TerminalId, true, 3, statuses.Add);

            Assert.Equal(9, items.ItemsSearch("").Count);
            // After the full run the Items key stands at 10 and the progress counts ten records,
            // although the empty search returns nine items.
            Assert.Equal("10", status.GetLastKey("Items"));
            // With a batch size of 3, the first Items message reports 3 of 10.
            Assert.Contains("Replicating Items 3/10", statuses);
            // HintSetup is the last table reported, with three records.
            Assert.Equal("HintSetup replicated (3)", status.GetLastUpdatingTableStatus());
            Assert.Equal("Main Street Store", new TerminalRepository().GetTerminal(TestStore.TerminalId).Store.Description);
            TransactionRepository transactions = new TransactionRepository();
            // The cash tender rounds to 0.05.
            Assert.Equal(0.05m, transactions.TenderTypeGetByName(TenderTypeName.Cash, TestStore.StoreId).RoundOff);
            Assert.Equal("Card", transactions.TenderTypeGetByName(TenderTypeName.Card, TestStore.StoreId).Name);
            Assert.Equal(0.92m, transactions.CurrencyExchRateGetById("USD").CurrencyFactor);
            Assert.Equal(new[] { "GBP", "USD" }, transactions.StoreTenderTypeCurrenciesGet(TestStore.StoreId).Select(x => x.Id));
            Assert.Equal(11m, transactions.TaxPercentageGetByItemId("40010", TestStore.StoreId));
            Assert.StartsWith("<Template>", new SystemSettingsRepository().SystemSettingGetById(ConfigKey.StoreReceiptTemplate.ToString()));
            // Hints are read per staff; the priority-1 hint of staff 101 starts with two shows
            // left.
            Assert.Equal(2, new HintRepository().HintGet("101", Hint.HintTypes.Priority_1).ShowCountLeft);

            // as if the last run had stopped after four items: a delta run fetches only the six after them
            SqliteHelper.Run(db => db.Execute("DELETE FROM Items WHERE Id > '40040'"));
            // LastKey and Count are set to 4 to match the four item rows that are left.
            SqliteHelper.Run(db => db.Execute("UPDATE ReplicationStatus SET LastKey = '4', Count = 4 WHERE Key = 'Items'"));
            // Cleared so that the asserts below see only the delta run's messages.
            statuses.Clear();

            // false makes this a delta run, which starts after the saved key 4 instead of from the
            // beginning.
            new Main("").ReplicateAll("app", TestStore.StoreId, TestStore.TerminalId, false, 3, statuses.Add);

            Assert.Equal(9, items.ItemsSearch("").Count);
            Assert.Equal(10, status.GetCount("Items"));
            // The first batch of three after key 4 reports 4 + 3 = 7 of 10, and the 3/10 message
            // of a fresh start never appears.
            Assert.Contains("Replicating Items 7/10", statuses);
            Assert.DoesNotContain("Replicating Items 3/10", statuses);
            // Rows fetched again keep their details, such as the blocked flag of 40100, and the
            // variants of 40040 are still four.
            Assert.True(items.ItemGetById("40100").Blocked);
            Assert.Equal(4, items.VariantsGetByItemId("40040").Count);
        }
    }
}
