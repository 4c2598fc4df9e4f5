using System.Collections.Generic;
using System.Linq;
using LSRetail.Omni.Domain.DataModel.Base.Retail;

namespace LSRetail.Omni.Domain.DataModel.Pos.Items
{
    public class RetailItem
    {
        public RetailItem()
        {
            Description = string.Empty;
            Detail = string.Empty;
            Variants = new List<VariantRegistration>();
            DiscountAllowed = true;
        }

        public RetailItem(string id)
            : this()
        {
            Id = id;
        }

        public string Id { get; set; }
        public string Description { get; set; }
        public string Detail { get; set; }
        // Unit price incl. tax of one base unit, and the item's tax percent.
        public decimal Price { get; set; }
        public decimal TaxPercent { get; set; }
        public bool Blocked { get; set; }
        public bool CrossSellingExists { get; set; }
        public bool DiscountAllowed { get; set; }
        public VariantRegistration SelectedVariant { get; set; }
        public List<VariantRegistration> Variants { get; set; }
        public UnitOfMeasure UnitOfMeasure { get; set; }
        public List<ItemUnitOfMeasure> ItemUnitOfMeasures { get; set; }
        public List<ImageView> Images { get; set; }

        // Price of one of the selected variant and unit of measure, as the back office prices: the variant's own
        // price, else the unit's own price, else base price × the unit's quantity per unit.
        public decimal GetUnitPrice()
        {
            if (SelectedVariant?.Price != null)
            {
                return SelectedVariant.Price.Value;
            }
            ItemUnitOfMeasure unit = UnitOfMeasure == null ? null : ItemUnitOfMeasures?.FirstOrDefault(x => x.Id == UnitOfMeasure.Id);
            return unit == null ? Price : unit.Price ?? Price * unit.QtyPerUnitOfMeasure;
        }
    }

    public class PLUMenuRetailItem
    {
        public string ItemId { get; set; }
        // 1-based page and the button (1-9) on it.
        public int PageId { get; set; }
        public int PageIndex { get; set; }
        public RetailItem Item { get; set; }
    }
}
