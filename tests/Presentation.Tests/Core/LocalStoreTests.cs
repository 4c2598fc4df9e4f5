using System;
using System.Linq;
using System.Threading.Tasks;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Items;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Log;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Terminals;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Transactions;
using LSRetail.Omni.Domain.DataModel.Base;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Base.Setup.SpecialCase;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;
using LSRetail.Omni.Domain.DataModel.Pos.Barcodes;
using LSRetail.Omni.Domain.DataModel.Pos.Items.SpecialCase;
using LSRetail.Omni.Domain.DataModel.Pos.Log;
using LSRetail.Omni.Domain.DataModel.Pos.Payments;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions.Exceptions;
using LSRetail.Omni.Domain.Services.Pos.Items;
using LSRetail.Omni.Domain.Services.Pos.Log;
using Xunit;
using DomainLog = LSRetail.Omni.Domain.DataModel.Pos.Log.Log;

namespace Presentation.Tests.Core
{
    /// <summary>
    /// Shares the LocalStore collection with ReplicationTests, so xUnit runs their tests one at a
    /// time; TestStore sets and clears the static SqliteHelper.DataFolder, which tests running side
    /// by side would overwrite.
    /// </summary>
    [Collection("LocalStore")]
    public class LocalStoreTests
    {
        private readonly ItemService itemService = new ItemService();
        private readonly ItemRepository items = new ItemRepository();

        /// <summary>
        /// Builds a sale on the given terminal with one line of quantity 1 per id, in the given
        /// order. Each id is looked up in the local store through the item service, so a missing or
        /// blocked id throws, as the last asserts of the barcode test show.
        /// </summary>
        private RetailTransaction Sale(Terminal terminal, params string[] itemIds)
        {
            RetailTransaction transaction = new RetailTransaction { Terminal = terminal };
            foreach (string id in itemIds)
            {
                transaction.AddSaleLine(itemService.GetRetailItemById(items, id, ""), 1m);
            }
            return transaction;
        }

        /// <summary>
        /// Saves an unfinished sale and reads it back by terminal id. It checks that lines, totals,
        /// a line discount, a payment, the logged-in staff, currency, loyalty contact and customer
        /// all survive the round trip, and that after a delete there is nothing left to restore.
        /// </summary>
        [Fact]
        public void UnfinishedTransactionIsRestoredWhole()
        {
            using TestStore store = new TestStore();
            Terminal terminal = store.LogIn();
            RetailTransaction sale = Sale(terminal, "40010", "40020");
            // A 10% discount on line number 2, read back after the restore.
            sale.SetLineDiscountPercent(sale.GetSaleLine(2), 10m);
            sale.LoyaltyContact = new MemberContact { FirstName = "Ola", LastName = "Nordmann" };
            sale.Customer = new Customer("C1") { Name = "Acme" };
            // A cash payment of 5 in the store currency; its tender type is read for the store
            // from the replicated data.
            sale.AddTenderLine(new Payment { Amount = new Money(5m, terminal.Store.Currency), TenderType = new TransactionRepository().TenderTypeGetByName(TenderTypeName.Cash, TestStore.StoreId) });
            TransactionRepository repository = new TransactionRepository();

            repository.SaveUnfinishedTransaction(sale);
            RetailTransaction restored = repository.UnfinishedTransactionGet(TestStore.TerminalId);

            Assert.Equal(sale.Id, restored.Id);
            Assert.Equal(new[] { "40010", "40020" }, restored.SaleLines.Select(x => x.Item.Id));
            Assert.Equal(sale.GrossAmount.Value, restored.GrossAmount.Value);
            Assert.Equal(sale.BalanceAmount.Value, restored.BalanceAmount.Value);
            Assert.Equal(10m, restored.GetSaleLine(2).LineDiscount.Percentage);
            Assert.Equal("Cash", restored.TenderLines.Single().Payment.TenderType.Name);
            // 101 is the staff that TestStore.LogIn signs in by default, so the restored terminal
            // keeps the logged-in staff.
            Assert.Equal("101", restored.Terminal.Staff.Id);
            // The sale's currency was never set directly, so this checks that it comes from the
            // terminal's store.
            Assert.Equal("EUR", restored.Currency.Id);
            Assert.Equal("Ola Nordmann", restored.LoyaltyContact.Name);
            Assert.Equal("Acme", restored.Customer.Name);

            repository.DeleteUnfinishedTransaction(sale.Id);
            // Once the sale is deleted, the lookup gives null rather than throwing.
            Assert.Null(repository.UnfinishedTransactionGet(TestStore.TerminalId));
        }

        /// <summary>
        /// Saved sales come back in saving order while they are unposted. A posted sale drops out
        /// of the unposted list but stays in the full list with its flag set, and each sale keeps
        /// its email and sale lines.
        /// </summary>
        [Fact]
        public void OfflineTransactionsQueueUntilPosted()
        {
            using TestStore store = new TestStore();
            Terminal terminal = store.LogIn();
            TransactionRepository repository = new TransactionRepository();
            RetailTransaction first = Sale(terminal, "40010");
            RetailTransaction second = Sale(terminal, "40020", "40030");

            repository.OfflineTransactionSave(first, "");
            repository.OfflineTransactionSave(second, "anna@example.com");
            // true asks for unposted transactions only, and both are unposted at this point.
            Assert.Equal(new[] { first.Id, second.Id }, repository.OfflineTransactionsGet(true).Select(x => x.RetailTransaction.Id));

            repository.OfflineTransactionSetPosted(first.Id);

            Assert.Equal(second.Id, repository.OfflineTransactionsGet(true).Single().RetailTransaction.Id);
            // false lists posted and unposted sales alike, still in saving order, which the
            // index-based asserts below rely on.
            var all = repository.OfflineTransactionsGet(false);
            Assert.True(all[0].Posted);
            Assert.False(all[1].Posted);
            Assert.Equal("anna@example.com", all[1].Email);
            Assert.Equal(2, all[1].RetailTransaction.SaleLines.Count);
            // Reading one queued sale by id restores its totals too.
            Assert.Equal(second.GrossAmount.Value, repository.OfflineTransactionGetById(second.Id).RetailTransaction.GrossAmount.Value);
        }

        /// <summary>
        /// Writes three logs with different levels, types and times, then queries them by level and
        /// by log-type filter, as the log screen does.
        /// </summary>
        [Fact]
        public async Task LogsAreFilteredAsTheLogScreenAsks()
        {
            using TestStore store = new TestStore();
            LogService service = new LogService(new LogRepository());
            await service.SaveAsync(new DomainLog { Message = "trace", LogLevel = LogLevel.Trace, LogType = LogType.System });
            // This entry and the next are stamped one and two minutes ahead, which fixes their
            // newest-first order in the results.
            await service.SaveAsync(new DomainLog { Message = "app", LogLevel = LogLevel.Information, LogType = LogType.Application, TimeStamp = DateTime.Now.AddMinutes(1) });
            // Written straight through the repository rather than the service, with a stack trace
            // that the Error query must return.
            new LogRepository().Save(new DomainLog { Message = "failed", LogLevel = LogLevel.Error, LogType = LogType.Error, Stacktrace = "at X", TimeStamp = DateTime.Now.AddMinutes(2) });

            var normal = await service.GetAsync(LogLevel.Information, LogType.Normal);
            var errors = await service.GetAsync(LogLevel.Error, LogType.Normal);
            var updates = await service.GetAsync(LogLevel.Information, LogType.Update);

            // Newest first: the error at plus two minutes, then the application entry at plus one.
            // The Trace entry is left out.
            Assert.Equal(new[] { "failed", "app" }, normal.Select(x => x.Message));
            Assert.Equal("at X", errors.Single().Stacktrace);
            // This test writes no update entries; they come from the replication run in the
            // TestStore constructor.
            Assert.Contains(updates, x => x.Message.StartsWith("Replication finished"));
            Assert.All(updates, x => Assert.Equal(LogType.Update, x.LogType));
        }

        /// <summary>
        /// Finds items in the local store by barcode, item id and search text, covering variants,
        /// units of measure, a weight barcode, unknown codes, blocked items and the PLU menu.
        /// </summary>
        [Fact]
        public async Task ItemsAreFoundByBarcodeAndIdWithUnitsAndVariants()
        {
            using TestStore store = new TestStore();
            BarcodeMaskRepository masks = new BarcodeMaskRepository();
            TransactionRepository transactions = new TransactionRepository();

            // A variant barcode selects variant 002 of item 40040, and the item still carries all
            // four of its variants.
            BarcodeLookupResult shirt = await itemService.GetRetailItemByBarcodeAsync(items, masks, transactions, TestStore.StoreId, "5000000400423");
            Assert.Equal("40040", shirt.RetailItem.Id);
            Assert.Equal("002", shirt.RetailItem.SelectedVariant.Id);
            Assert.Equal(4, shirt.RetailItem.Variants.Count);
            Assert.Equal("M", itemService.GetVariantsByItemId(items, "40040").Single(x => x.Id == "004").Dimension1);

            // A unit barcode gives item 40050 as a six-pack, priced per pack at 6.0.
            BarcodeLookupResult pack = await itemService.GetRetailItemByBarcodeAsync(items, masks, transactions, TestStore.StoreId, "5000000400515");
            Assert.Equal("PACK6", pack.RetailItem.UnitOfMeasure.Id);
            // Sorted before comparing, because the repository's order is not what is tested.
            Assert.Equal(new[] { "BTL", "PACK6" }, itemService.ItemUnitOfMeasuresGetByItemId(items, "40050").Select(x => x.Id).OrderBy(x => x));
            Assert.Equal(6.0m, pack.RetailItem.GetUnitPrice());

            // The scanned code carries the quantity, 1.5, for item 40060. Its unit KG allows three
            // decimals.
            BarcodeLookupResult bananas = await itemService.GetRetailItemByBarcodeAsync(items, masks, transactions, TestStore.StoreId, "2340060015000");
            Assert.Equal("40060", bananas.RetailItem.Id);
            Assert.Equal(1.5m, bananas.Qty);
            Assert.Equal(3, itemService.UnitOfMeasureGetById(items, "KG").Decimals);

            // An unknown barcode gives an UnknownRetailItem, while a lookup by id of a blocked or
            // missing item throws.
            Assert.IsType<UnknownRetailItem>((await itemService.GetRetailItemByBarcodeAsync(items, masks, transactions, TestStore.StoreId, "999")).RetailItem);
            Assert.Throws<ItemBlockedException>(() => itemService.GetRetailItemById(items, "40100", ""));
            Assert.Throws<ItemNotFoundException>(() => itemService.GetRetailItemById(items, "nope", ""));

            // mug finds one item, an empty search returns all nine, and an unknown word returns
            // none.
            var mugs = await itemService.RetailItemSearchAsync(items, "mug");
            Assert.Equal("40020", mugs.Single().Id);
            Assert.Equal(9, (await itemService.RetailItemSearchAsync(items, "")).Count);
            Assert.Empty(await itemService.RetailItemSearchAsync(items, "Sunglasses"));
            var plu = await itemService.PluMenuRetailItemsGetAsync(items);
            Assert.False(string.IsNullOrEmpty(plu[0].Item.Images[0].Image));
        }

        /// <summary>
        /// Checks the terminal as read from the local store: its store, currency and feature flags,
        /// no staff before a login, fallback objects for unknown ids, a failed login, staff
        /// permissions, and log-off.
        /// </summary>
        [Fact]
        public void TerminalComesWithStoreFeaturesAndLoggedInStaff()
        {
            using TestStore store = new TestStore();
            TerminalRepository terminals = new TerminalRepository();

            Terminal terminal = terminals.GetTerminal(TestStore.TerminalId);
            Assert.Equal(TestStore.StoreId, terminal.Store.Id);
            Assert.Equal(" EUR", terminal.Store.Currency.Postfix);
            Assert.Equal("1234", terminal.Features.GetFlagString(FeatureFlagName.SettingsActivityPin, ""));
            // Feature flags come back typed: the settings PIN as text and the auto log-off as a
            // number.
            Assert.Equal(10, terminal.Features.GetFlagInt(FeatureFlagName.AutologoffSeconds, defaultValue: 0));
            Assert.IsType<UnknownStaff>(terminal.Staff);
            // An unknown terminal id gives an UnknownTerminal object, not null.
            Assert.IsType<UnknownTerminal>(terminals.GetTerminal("P9999"));
            Assert.Equal(new[] { "S0001", "S0002" }, terminals.GetStores().Select(x => x.Id));

            // A wrong password throws rather than returning a result, and the exception carries
            // the logon-failed status code.
            LSOmniException failed = Assert.Throws<LSOmniException>(() => terminals.StaffLogin(TestStore.TerminalId, "101", "wrong"));
            Assert.Equal(StatusCode.Sec1ity_LogonFailed, failed.StatusCode);

            // Staff 101 is checked after logging in. Staff 901 is read without a login and, unlike
            // 101, may print XYZ reports.
            Staff staff = store.LogIn().Staff;
            Assert.Equal("Anna", staff.FirstName);
            Assert.True(staff.CanAddPayment());
            Assert.False(staff.CanPrintXYZReports());
            Assert.Equal(PriceOverridePermission.DownOnly, staff.CanPriceOverride());
            Assert.True(terminals.StaffGetById("901").CanPrintXYZReports());

            // Log-off puts UnknownStaff back on the terminal.
            terminals.StaffLogoff(TestStore.TerminalId);
            Assert.IsType<UnknownStaff>(terminals.GetTerminal(TestStore.TerminalId).Staff);
        }
    }
}
