/*
 * Holds one store's inventory quantity, identified by store id.
 */
namespace LSRetail.Omni.Domain.DataModel.Base.Requests
{
    public class InventoryResponse
    {
        public string StoreId { get; set; }
        public decimal QtyInventory { get; set; }
    }
}
