/*
 * Fills the shared list adapter with mixed rows, the sales entry first and then its lines, and
 * picks each row's texts by the row's runtime type.
 */
using System.Collections.Generic;
using Android.Content;
using LSRetail.Omni.Domain.DataModel.Base.SalesEntries;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;

namespace Presentation.Adapters
{
    // One sales entry: a header row (id, type, date, total), then a row per line.
    public class LoyaltyContactTransactionDetailAdapter : ListItemAdapter<object>
    {
        /// <summary>
        /// No click listener is passed, so rows do not react to clicks.
        /// </summary>
        public LoyaltyContactTransactionDetailAdapter(Context context) : base(null)
        {
        }

        public void SetItems(SalesEntry salesEntry)
        {
            var rows = new List<object>();
            if (salesEntry != null)
            {
                rows.Add(salesEntry);
                rows.AddRange(salesEntry.Lines ?? new List<SaleLine>());
            }
            // A null entry clears the list instead of showing an empty one; an entry without lines
            // shows only the header row.
            SetListItems(salesEntry == null ? null : rows);
        }

        protected override string GetTitle(object item)
        {
            return item is SalesEntry entry ? entry.Id : ((SaleLine)item).Item?.Description;
        }

        protected override string GetDetail(object item)
        {
            if (item is SalesEntry entry)
            {
                // The total part is left out when TotalAmount is null.
                return entry.IdType + " - " + entry.Date.ToString("f") + (entry.TotalAmount == null ? string.Empty : " - " + entry.TotalAmount);
            }
            var line = (SaleLine)item;
            // The quantity keeps at most three decimals and drops trailing zeros, e.g. 2.5000 is
            // written 2.5.
            return line.Quantity.ToString("0.###") + " x " + line.UnitPriceWithTax + " = " + line.GrossAmount;
        }
    }
}
