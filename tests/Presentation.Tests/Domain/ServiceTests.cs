/*
 * Exercises the domain services for hints, logs, terminals, customers, loyalty contacts, items,
 * transactions and VAT against one Fakes object that implements every repository interface they
 * use. Each service gets the same fakes instance, either through its constructor or as an argument
 * on each call. Fakes keeps in-memory hints, logs and tax rates, and records selected calls as
 * text in Calls. Tests then assert which requests reached the repository, in what order and with
 * which trimmed arguments. xUnit creates a new test class instance for each test, so that state
 * starts empty in every test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LSRetail.Omni.Domain.DataModel.Base.Printer;
using LSRetail.Omni.Domain.DataModel.Base.Requests;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.SalesEntries;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Base.Setup.SpecialCase;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;
using LSRetail.Omni.Domain.DataModel.Pos.DTO;
using LSRetail.Omni.Domain.DataModel.Pos.Hints;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Log;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.Services.Pos.Customers;
using LSRetail.Omni.Domain.Services.Pos.Hints;
using LSRetail.Omni.Domain.Services.Pos.Items;
using LSRetail.Omni.Domain.Services.Pos.Log;
using LSRetail.Omni.Domain.Services.Pos.LoyaltyContacts;
using LSRetail.Omni.Domain.Services.Pos.Terminals;
using LSRetail.Omni.Domain.Services.Pos.Transactions;
using LSRetail.Omni.Domain.Services.Pos.Transactions.Calculators;
using Xunit;
using static Presentation.Tests.Domain.DomainTestData;
using LogEntry = LSRetail.Omni.Domain.DataModel.Pos.Log.Log;

namespace Presentation.Tests.Domain
{
    public class ServiceTests
    {
        #region Fakes

        /// <summary>
        /// One class stands in for eight repository interfaces. Methods whose traffic the tests
        /// inspect go through Log, while the rest return fixed values or null.
        /// </summary>
        private class Fakes : IHintRepository, ILogRepository, ILocalTerminalRepository,
            ICustomerRepository, ILoyaltyContactRepository, ILocalTransactionRepository, IRemoteTransactionRepository, IRemoteItemRepository
        {
            /// <summary>
            /// Keyed by staff id and hint type, so HintSave overwrites an entry for the same pair
            /// and keeps different staff apart.
            /// </summary>
            public Dictionary<(string, Hint.HintTypes), Hint> Hints = new();
            public List<LogEntry> Logs = new();
            /// <summary>
            /// Keys have the form "item@store" to match TaxPercentageGetByItemId. A missing key
            /// yields null, meaning the store has no rate.
            /// </summary>
            public Dictionary<string, decimal> Tax = new();
            /// <summary>
            /// Entries are added in call order, so tests can compare whole sequences.
            /// </summary>
            public List<string> Calls = new();

            /// <summary>
            /// Records the call text and returns the result as an already completed task.
            /// </summary>
            private Task<T> Log<T>(string call, T result)
            {
                Calls.Add(call);
                return Task.FromResult(result);
            }

            /// <summary>
            /// Unknown pairs give null; the hint test shows the service then hands out a new hint
            /// with the default count.
            /// </summary>
            public Hint HintGet(string staffId, Hint.HintTypes type) => Hints.TryGetValue((staffId, type), out var h) ? h : null;
            public void HintSave(Hint hint) => Hints[(hint.StaffId, hint.Type)] = hint;
            public void HintDelete(string staffId, Hint.HintTypes type) => Hints.Remove((staffId, type));
            public void Save(LogEntry log) => Logs.Add(log);
            public List<LogEntry> GetAll() => Logs;
            /// <summary>
            /// Only "T1" is found, and it has null Features so the terminal test can check that the
            /// service fills them in.
            /// </summary>
            public Terminal GetTerminal(string terminalId) => terminalId == "T1" ? new Terminal("T1") { Features = null } : null;
            public List<Store> GetStores() => null;
            /// <summary>
            /// The search text and maximum are recorded as they arrive, which exposes the service's
            /// trimming and its replacement of a zero maximum.
            /// </summary>
            public Task<List<Customer>> CustomerSearchAsync(CustomerSearchType a, string search, int max) => Log($"search {search} {max}", new List<Customer>());
            public Task<Customer> CustomerGetByIdAsync(string a) => null;
            /// <summary>
            /// Returns a null list; the blank-search test shows the service turns that into an
            /// empty list.
            /// </summary>
            public Task<List<MemberContact>> ContactSearchAsync(ContactSearchType a, string search) => Log<List<MemberContact>>("contacts " + search, null);
            public Task<MemberContact> ContactGetByPhoneNumberAsync(string phone) => Log("phone " + phone, new MemberContact());
            public Task<MemberContact> ContactGetByCardIdAsync(string cardId) => Log("card " + cardId, new MemberContact());
            /// <summary>
            /// Hands back the same contact it was given, so the creation test reads the service's
            /// own result.
            /// </summary>
            public Task<MemberContact> ContactCreateAsync(MemberContact contact) => Log("create", contact);
            public Task<List<PublishedOffer>> PublishedOffersGetAsync(string a, string b) => null;
            public Task<SalesEntry> SalesEntryGetByIdAsync(string a, DocumentIdType b) => null;
            public void SaveUnfinishedTransaction(RetailTransaction a) { }
            public void DeleteUnfinishedTransaction(string a) { }
            public decimal? TaxPercentageGetByItemId(string itemId, string storeId) => Tax.TryGetValue(itemId + "@" + storeId, out var p) ? p : null;
            /// <summary>
            /// Returns a printer name so the printing test can tell when this call was made.
            /// </summary>
            public Task<string> PrintTenderReceiptAsync(PaymentLine a, bool b, bool c, bool d) => Log("tender", "Store printer");
            /// <summary>
            /// The null buffer lets the printing test check that the service returns an empty list
            /// instead.
            /// </summary>
            public Task<List<List<PrintLine>>> PrintBufferGetAsync(string a, string b, string c) => Task.FromResult<List<List<PrintLine>>>(null);
            public Task PrintReceiptAsync(string storeId, string terminalId, string number, bool receipts, bool merchantCopy) { Calls.Add("receipt " + number); return Task.CompletedTask; }
            public Task<List<InventoryResponse>> ItemsInStockGetAsync(string a, string b, string c, string d, int e) => Task.FromResult<List<InventoryResponse>>(null);
            /// <summary>
            /// The terminal-level price check returns 1 and the in-transaction check returns 2, so
            /// the item test can tell which path the service took.
            /// </summary>
            public Task<decimal> PriceCheckAsync(RetailItem a, Terminal b) => Task.FromResult(1m);
            public Task<decimal> PriceCheckInTransactionAsync(RetailItem a, RetailTransaction b) => Task.FromResult(2m);
            public Task<List<string>> CrossSellItemIdsGetAsync(string a, string b) => null;
        }

        private readonly Fakes fakes = new Fakes();

        #endregion

        [Fact]
        public void HintsCountDownPerShowingAndClearOrResetForTheStaff()
        {
            var service = new HintService(fakes);
            // A hint never saved comes back with Hint.DefaultShowCount showings left.
            Hint hint = service.GetHint("S1", Hint.HintTypes.Priority_1);
            Assert.Equal(Hint.DefaultShowCount, hint.ShowCountLeft);

            // Saving with true counts one showing off the hint.
            service.SaveHint(hint, true);
            Assert.Equal(Hint.DefaultShowCount - 1, service.GetHint("S1", Hint.HintTypes.Priority_1).ShowCountLeft);

            service.ClearHints("S1");
            // ClearHints sets every hint type of S1 to 0 but leaves S2 at the default.
            Assert.All(Enum.GetValues<Hint.HintTypes>(), t => Assert.Equal(0, service.GetHint("S1", t).ShowCountLeft));
            Assert.Equal(Hint.DefaultShowCount, service.GetHint("S2", Hint.HintTypes.Priority_1).ShowCountLeft);

            service.ResetHints("S1");
            // ResetHints restores the default count for all types, including ones that were never
            // saved.
            Assert.Equal(Hint.DefaultShowCount, service.GetHint("S1", Hint.HintTypes.ReplicationInformation).ShowCountLeft);
        }

        [Fact]
        public async Task LogTabsSplitUpdatesFromTheRestAtOrAboveTheLevelNewestFirst()
        {
            var service = new LogService(fakes);
            DateTime now = DateTime.Now;
            // The four entries vary in level, type and time so one query can show filtering and
            // order together.
            await service.SaveAsync(new LogEntry { Message = "old", LogLevel = LogLevel.Error, LogType = LogType.Application, TimeStamp = now.AddMinutes(-1) });
            await service.SaveAsync(new LogEntry { Message = "new", LogLevel = LogLevel.Critical, LogType = LogType.System, TimeStamp = now });
            await service.SaveAsync(new LogEntry { Message = "info", LogLevel = LogLevel.Information, LogType = LogType.Error, TimeStamp = now });
            await service.SaveAsync(new LogEntry { Message = "sync", LogLevel = LogLevel.Error, LogType = LogType.Update, TimeStamp = now });

            // The Error query keeps entries at or above Error, so "info" is left out. It also
            // leaves out Update entries, so "sync" is left out, and it lists "new" (Critical, now)
            // before "old" (one minute earlier).
            Assert.Equal(new[] { "new", "old" }, (await service.GetAsync(LogLevel.Error, LogType.Normal)).Select(x => x.Message));
            // The Update query returns only Update entries, even with the lower Information
            // threshold.
            Assert.Equal(new[] { "sync" }, (await service.GetAsync(LogLevel.Information, LogType.Update)).Select(x => x.Message));
        }

        [Fact]
        public void AMissingTerminalIsUnknownAndAFoundOneAlwaysHasFeatures()
        {
            var service = new TerminalService();
            // An id the repository does not know gives an UnknownTerminal instance rather than
            // null.
            Assert.IsType<UnknownTerminal>(service.GetTerminal(fakes, "T2"));
            Assert.NotNull(service.GetTerminal(fakes, "T1").Features);
            // The repository's null store list comes back as an empty list.
            Assert.Empty(service.GetStores(fakes));
        }

        [Fact]
        public async Task BlankSearchesDoNotReachTheServerAndOthersAreTrimmed()
        {
            var customers = new CustomerService(fakes);
            var contacts = new LoyaltyContactService();
            // Blank or whitespace input returns empty or null without any repository call; the
            // final Calls check proves this, since it holds only the three later calls.
            Assert.Empty(await customers.CustomerSearchAsync(CustomerSearchType.Name, "  ", 500));
            Assert.Empty(await contacts.ContactSearchAsync(fakes, ContactSearchType.All, ""));
            Assert.Null(await contacts.ContactGetByCardIdAsync(fakes, " "));

            // " Ann " reaches the repository as "Ann", and the maximum of 0 becomes 500, as the
            // recorded "search Ann 500" shows.
            await customers.CustomerSearchAsync(CustomerSearchType.Name, " Ann ", 0);
            Assert.Empty(await contacts.ContactSearchAsync(fakes, ContactSearchType.Name, " Bo "));
            await contacts.GetLoyaltyContactByPhoneNumberAsync(fakes, " 555 ");
            Assert.Equal(new[] { "search Ann 500", "contacts Bo", "phone 555" }, fakes.Calls);
        }

        [Fact]
        public async Task ACreatedContactNeedsUserNameAndPassword()
        {
            var service = new LoyaltyContactService();
            // A missing user name or password throws UIException with its own code before the
            // repository is called, so Calls stays empty.
            Assert.Equal(UIErrorMsgCode.EmptyUsername, (await Assert.ThrowsAsync<UIException>(() => service.CreateMemberContactAsync(fakes, new MemberContact { Password = "p" }))).ErrorMsgCode);
            Assert.Equal(UIErrorMsgCode.EmptyPassword, (await Assert.ThrowsAsync<UIException>(() => service.CreateMemberContactAsync(fakes, new MemberContact { UserName = "u" }))).ErrorMsgCode);
            Assert.Empty(fakes.Calls);
            // The returned contact's Name reads "Ann", which comes from FirstName.
            Assert.Equal("Ann", (await service.CreateMemberContactAsync(fakes, new MemberContact { UserName = "u", Password = "p", FirstName = "Ann" })).Name);
        }

        [Fact]
        public async Task PriceCheckUsesTheTransactionOnlyWhenItHasLines()
        {
            var service = new ItemService();
            RetailTransaction t = Transaction();
            // With no lines the service uses the terminal price check (1); after a line is added
            // it uses the in-transaction check (2).
            Assert.Equal(1m, await service.RetailItemPriceCheckInTransactionAsync(fakes, Item("A", 1m), t));
            t.AddSaleLine(Item("B", 1m), 1m);
            Assert.Equal(2m, await service.RetailItemPriceCheckInTransactionAsync(fakes, Item("A", 1m), t));
        }

        [Fact]
        public void ASurchargeIsAnUntaxedIncomeExpenseLineOfItsCardPaymentAndNothingWhenZero()
        {
            var service = new TransactionService(fakes);
            RetailTransaction t = Transaction();
            t.AddSaleLine(Item("A", 125m, 25m), 1m);
            // A zero surcharge adds no line, so only the EFT1 line exists afterwards.
            service.AddIncomeExpenseToRetailTransaction(t, "1", 0m, "EFT0");
            service.AddIncomeExpenseToRetailTransaction(t, "1", 1.5m, "EFT1");
            Assert.Equal("EFT1", Assert.Single(t.IncomeExpenseLines).TenderLineReference);
            // A sale of 125 including 25 tax plus a 1.5 surcharge gives a gross of 126.5, while
            // tax stays at 25, so the surcharge carries no tax.
            Assert.Equal(126.5m, t.GrossAmount.Value);
            Assert.Equal(25m, t.TaxAmount.Value);
            t.IncomeExpenseLines[0].Void();
            // Voiding the surcharge line drops it from the gross and brings it back to 125.
            Assert.Equal(125m, t.GrossAmount.Value);
        }

        [Fact]
        public async Task PrintingNeedsAPostedTransactionAndAskedParts()
        {
            var service = new TransactionService(fakes);
            // A null receipt number throws ArgumentException before anything is recorded.
            await Assert.ThrowsAsync<ArgumentException>(() => service.PrintReceiptAsync(fakes, "S1", "T1", null, true, false));
            Assert.Empty(await service.PrintBufferAsync(fakes, "S1", "T1", "7"));
            // With all flags false the service returns an empty string without calling the
            // repository. Setting the second flag passes the repository's printer name through and
            // records the single "tender" call.
            Assert.Equal("", await service.PrintTenderReceiptAsync(fakes, new PaymentLine(), false, false, false));
            Assert.Equal("Store printer", await service.PrintTenderReceiptAsync(fakes, new PaymentLine(), false, true, false));
            await service.PrintReceiptAsync(fakes, "S1", "T1", "7", true, false);
            Assert.Equal(new[] { "tender", "receipt 7" }, fakes.Calls);
        }

        [Fact]
        public void VatIsTheLinesThenTheStoresThenTheItemsOwn()
        {
            var calculator = new VATTaxCalculator(fakes);
            RetailTransaction t = Transaction();
            RetailItem item = Item("A", 10m, 25m);
            // With no store rate and no line for the item, the item's own 25 percent applies.
            Assert.Equal(25m, calculator.GetItemTaxPercentage(item, t));

            fakes.Tax["A@S1"] = 11m;
            // A store rate for item A at store S1 overrides the item's rate.
            Assert.Equal(11m, calculator.GetItemTaxPercentage(item, t));

            t.AddSaleLine(item, 1m).TaxPercent = 7m;
            // A sale line's TaxPercent for the same item overrides both the store rate and the
            // item's rate.
            Assert.Equal(7m, calculator.GetItemTaxPercentage(item, t));
        }
    }
}
