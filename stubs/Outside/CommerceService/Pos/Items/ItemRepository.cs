// Stands in for the LS Commerce Service client's item calls: stock in the stores, price check, cross-sell.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LSRetail.Omni.Domain.DataModel.Base.Requests;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.Services.Pos.Items;
using LSRetail.Omni.Infrastructure.Data.OmniService.Pos;
using LSRetail.Omni.Infrastructure.Data.OmniService.Pos.Services;

namespace LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Items
{
    public class ItemRepository : IRemoteItemRepository
    {
        // Stock after the sales posted since the data was counted; storeId "" = every store.
        public Task<List<InventoryResponse>> ItemsInStockGetAsync(string storeId, string terminalId, string itemId, string variantId, int arrivingInStockInDays)
        {
            return Task.Run(() => BackOffice.Stock(storeId, itemId, variantId));
        }

        public Task<decimal> PriceCheckAsync(RetailItem item, Terminal terminal)
        {
            return Task.Run(() =>
            {
                BackOffice.CheckOnline();
                return BackOffice.PriceCheck(item, null);
            });
        }

        // With the sale's member, member offers and the selected coupons count too.
        public Task<decimal> PriceCheckInTransactionAsync(RetailItem item, RetailTransaction transaction)
        {
            return Task.Run(() =>
            {
                BackOffice.CheckOnline();
                return BackOffice.PriceCheck(item, transaction?.LoyaltyContact);
            });
        }

        public Task<List<string>> CrossSellItemIdsGetAsync(string storeId, string itemId)
        {
            return Task.Run(() =>
            {
                BackOffice.CheckOnline();
                DataItem item = BackOffice.FindItem(itemId);
                return item == null ? new List<string>() : item.CrossSell.ToList();
            });
        }
    }
}
