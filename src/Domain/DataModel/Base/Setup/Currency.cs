/*
 * Holds a currency's display affixes and rounding settings. The parameterless constructor gives
 * empty texts, round-off amounts of 0.01 and nearest rounding.
 */
using LSRetail.Omni.Domain.DataModel.Base.Retail;

namespace LSRetail.Omni.Domain.DataModel.Base.Setup
{
    public class Currency
    {
        public Currency()
        {
            Id = string.Empty;
            Prefix = string.Empty;
            Postfix = string.Empty;
            // This default makes Money show two decimals for a currency built without explicit
            // settings.
            RoundOffAmount = 0.01m;
            RoundOffSales = 0.01m;
            SaleRoundingMethod = RoundingMethod.Nearest;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so every default except Id still applies.
        /// </summary>
        public Currency(string id)
            : this()
        {
            Id = id;
        }

        public string Id { get; set; }
        public string Prefix { get; set; }
        public string Postfix { get; set; }
        // Its scale is the number of decimals shown and typed (0.01 = 2 decimals).
        public decimal RoundOffAmount { get; set; }
        public decimal RoundOffSales { get; set; }
        public RoundingMethod SaleRoundingMethod { get; set; }
    }
}
