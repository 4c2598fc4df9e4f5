/*
 * Tests how ItemService turns a scanned code into an item, using one in-memory fake as both the
 * item repository and the barcode mask repository. The fake holds two items: 1000 at 2.50 and a
 * blocked 2000. Each test adds the barcodes or masks it needs before scanning. xUnit builds a new
 * test class for each test, so those lists start empty every time. Scan passes no transaction
 * repository and uses store S1.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Pos.Barcodes;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Items.SpecialCase;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions.Exceptions;
using LSRetail.Omni.Domain.Services.Pos.Items;
using Xunit;
using static Presentation.Tests.Domain.DomainTestData;

namespace Presentation.Tests.Domain
{
    public class ItemServiceTests
    {
        /// <summary>
        /// Variant lookups always return a single variant V2 for the requested item. Only unit BOX
        /// is known, and the unit lists and PLU menu are null.
        /// </summary>
        private class FakeItems : ILocalItemRepository, IBarcodeMaskRepository
        {
            public Dictionary<string, RetailItem> Items = new Dictionary<string, RetailItem>();
            public List<ItemBarcode> Barcodes = new List<ItemBarcode>();
            public List<BarcodeMask> Masks = new List<BarcodeMask>();

            public List<RetailItem> ItemsSearch(string search) => Items.Values.Where(x => x.Description.Contains(search)).ToList();
            public RetailItem ItemGetById(string itemId) => Items.TryGetValue(itemId, out var item) ? item : null;
            public ItemBarcode BarcodeGetByCode(string code) => Barcodes.FirstOrDefault(x => x.Code == code);
            public List<VariantRegistration> VariantsGetByItemId(string itemId) => new List<VariantRegistration> { new VariantRegistration { Id = "V2", ItemId = itemId } };
            public UnitOfMeasure UnitOfMeasureGetById(string uomId) => uomId == "BOX" ? new UnitOfMeasure { Id = "BOX" } : null;
            public List<ItemUnitOfMeasure> ItemUnitOfMeasuresGetByItemId(string itemId) => null;
            public List<PLUMenuRetailItem> PluMenuRetailItemsGet() => null;
            public List<BarcodeMask> BarcodeMasksGet() => Masks;
        }

        private readonly ItemService service = new ItemService();
        private readonly FakeItems repo = new FakeItems();

        public ItemServiceTests()
        {
            repo.Items["1000"] = Item("1000", 2.50m);
            repo.Items["2000"] = Item("2000", 3m);
            repo.Items["2000"].Blocked = true;
        }

        private Task<BarcodeLookupResult> Scan(string code) => service.GetRetailItemByBarcodeAsync(repo, repo, null, "S1", code);

        [Fact]
        public async Task AnItemBarcodeGivesItsItemWithVariantAndUnit()
        {
            // The barcode record names the item, variant and unit directly, and with no mask the
            // quantity stays 1.
            repo.Barcodes.Add(new ItemBarcode { Code = "5701", ItemId = "1000", VariantId = "V2", UnitOfMeasureId = "BOX" });
            BarcodeLookupResult result = await Scan("5701");

            Assert.Equal("1000", result.RetailItem.Id);
            Assert.Equal("V2", result.RetailItem.SelectedVariant.Id);
            Assert.Equal("BOX", result.RetailItem.UnitOfMeasure.Id);
            Assert.Equal(1m, result.Qty);
        }

        [Fact]
        public async Task AQuantityMaskGivesTheEmbeddedQuantity()
        {
            // The mask is read by position: 22 is the prefix, IIII the item and QQQQQ the
            // quantity, and the last digit is part of neither. For 221000012507 that gives item
            // 1000 and 01250, which with 3 decimals is 1.25.
            repo.Masks.Add(new BarcodeMask { Mask = "22IIIIQQQQQC", Decimals = 3 });
            BarcodeLookupResult result = await Scan("221000012507");

            Assert.Equal("1000", result.RetailItem.Id);
            Assert.Equal(1.25m, result.Qty);
        }

        [Fact]
        public async Task APriceMaskGivesThePriceOverTheUnitPrice()
        {
            // In 231000006257 the PPPPP part is 00625, which with 2 decimals is a price of 6.25.
            // Divided by item 1000's unit price of 2.50, that gives a quantity of 2.5.
            repo.Masks.Add(new BarcodeMask { Mask = "23IIIIPPPPPC", Decimals = 2 });
            BarcodeLookupResult result = await Scan("231000006257");

            Assert.Equal(2.5m, result.Qty);
        }

        [Fact]
        public async Task AnItemIdIsTheLastResortAndAnUnknownCodeGivesAnUnknownItem()
        {
            // 1000 has no barcode and does not start with 22, so it is found as an item id. 229999
            // fits the mask, but there is no item 9999, so the result is an UnknownRetailItem
            // whose id is the whole scanned code.
            repo.Masks.Add(new BarcodeMask { Mask = "22IIII" });
            Assert.Equal("1000", (await Scan("1000")).RetailItem.Id);
            BarcodeLookupResult unknown = await Scan("229999");
            Assert.IsType<UnknownRetailItem>(unknown.RetailItem);
            Assert.Equal("229999", unknown.RetailItem.Id);
        }

        [Fact]
        public async Task AKnownBarcodeOfAMissingOrBlockedItemThrows()
        {
            // Unlike an unknown code, a barcode record that points at an item not in the
            // repository, or at the blocked item 2000, throws.
            repo.Barcodes.Add(new ItemBarcode { Code = "1", ItemId = "gone" });
            repo.Barcodes.Add(new ItemBarcode { Code = "2", ItemId = "2000" });
            await Assert.ThrowsAsync<ItemNotFoundException>(() => Scan("1"));
            await Assert.ThrowsAsync<ItemBlockedException>(() => Scan("2"));
        }
    }
}
