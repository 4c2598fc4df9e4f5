/*
 * Shows an item's stock per store: each inventory response becomes a row titled by its store and
 * showing the quantity on hand; rows do not react to clicks.
 */
using System.Collections.Generic;
using System.Globalization;
using LSRetail.Omni.Domain.DataModel.Base.Requests;
using LSRetail.Omni.Domain.DataModel.Base.Setup;

namespace Presentation.Adapters
{
    public class RetailItemStockAdapter : ListItemAdapter<InventoryResponse>
    {
        private List<Store> stores;

        public RetailItemStockAdapter() : base(null)
        {
        }

        public void SetItems(List<InventoryResponse> inventory, List<Store> stores)
        {
            // The stores are set before SetListItems triggers a redraw, because GetTitle looks
            // them up while binding.
            this.stores = stores;
            SetListItems(inventory);
        }

        protected override string GetTitle(InventoryResponse item)
        {
            var store = stores?.Find(x => x.Id == item.StoreId);
            // Falls back to the raw store id when the store is not in the list or has no
            // description.
            return string.IsNullOrEmpty(store?.Description) ? item.StoreId : store.Description;
        }

        protected override string GetDetail(InventoryResponse item)
        {
            // At most two decimals with trailing zeros dropped and the current culture's
            // separator, so 12.50 shows as 12.5.
            return item.QtyInventory.ToString("0.##", CultureInfo.CurrentCulture);
        }
    }
}
