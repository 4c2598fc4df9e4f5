using System.Collections.Generic;
using System.Threading.Tasks;
using LSRetail.Omni.Domain.DataModel.Base.Requests;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Pos.Barcodes;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;

namespace LSRetail.Omni.Domain.Services.Pos.Items
{
    // Replicated items in the local store; "not found" is null.
    public interface ILocalItemRepository
    {
        // Items whose id or description contains the text ("" lists items).
        List<RetailItem> ItemsSearch(string search);
        RetailItem ItemGetById(string itemId);
        ItemBarcode BarcodeGetByCode(string code);
        List<VariantRegistration> VariantsGetByItemId(string itemId);
        UnitOfMeasure UnitOfMeasureGetById(string uomId);
        List<ItemUnitOfMeasure> ItemUnitOfMeasuresGetByItemId(string itemId);
        List<PLUMenuRetailItem> PluMenuRetailItemsGet();
    }

    public interface IBarcodeMaskRepository
    {
        List<BarcodeMask> BarcodeMasksGet();
    }

    // Item data only the back office has.
    public interface IRemoteItemRepository
    {
        // storeId "" = all stores.
        Task<List<InventoryResponse>> ItemsInStockGetAsync(string storeId, string terminalId, string itemId, string variantId, int arrivingInStockInDays);
        Task<decimal> PriceCheckAsync(RetailItem item, Terminal terminal);
        // The item's price as it would be in this transaction.
        Task<decimal> PriceCheckInTransactionAsync(RetailItem item, RetailTransaction transaction);
        Task<List<string>> CrossSellItemIdsGetAsync(string storeId, string itemId);
    }
}
