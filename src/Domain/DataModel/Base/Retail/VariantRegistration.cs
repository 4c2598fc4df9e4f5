/*
 * A variant of an item, described by up to six dimension values and an optional own price.
 */
using System.Linq;

namespace LSRetail.Omni.Domain.DataModel.Base.Retail
{
    public class VariantRegistration
    {
        public string Id { get; set; }
        public string ItemId { get; set; }
        public string FrameworkCode { get; set; }
        public string Dimension1 { get; set; }
        public string Dimension2 { get; set; }
        public string Dimension3 { get; set; }
        public string Dimension4 { get; set; }
        public string Dimension5 { get; set; }
        public string Dimension6 { get; set; }
        // The variant's own unit price incl. tax; null when it has the item's price.
        public decimal? Price { get; set; }

        public override string ToString()
        {
            // Skips null and empty dimensions but keeps whitespace-only ones. For example, "Red",
            // null and "L" give "Red - L", and no dimensions at all give "".
            return string.Join(" - ", new[] { Dimension1, Dimension2, Dimension3, Dimension4, Dimension5, Dimension6 }.Where(x => !string.IsNullOrEmpty(x)));
        }
    }
}
