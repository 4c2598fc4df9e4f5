/*
 * Shows retail items from a search, titled by description; the detail comes from a static helper
 * that RetailItemCrossSellAdapter also calls, so both lists format id and price alike.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using Presentation.Utils;

namespace Presentation.Adapters
{
    public class RetailItemSearchAdapter : ListItemAdapter<RetailItem>
    {
        private readonly Context context;

        public RetailItemSearchAdapter(Context context, Action<RetailItem> itemClickedListener) : base(itemClickedListener)
        {
            this.context = context;
        }

        public void SetItems(List<RetailItem> items)
        {
            SetListItems(items);
        }

        protected override string GetTitle(RetailItem item)
        {
            return item.Description;
        }

        protected override string GetDetail(RetailItem item)
        {
            return GetDetail(context, item);
        }

        // Item id and unit price in the store's currency.
        internal static string GetDetail(Context context, RetailItem item)
        {
            // Any missing link among terminal, store and currency gives null, which is passed on
            // to Money as is.
            var currency = AppData.TerminalGetCurrent(context)?.Store?.Currency;
            // The item id and a dash come first, then the unit price rounded for display with the
            // decimal format Utils.DecimalUtils gives for this context.
            return item.Id + " - " + new Money(item.GetUnitPrice(), currency).RoundForDisplay(true, Utils.Utils.DecimalUtils.GetDecimalFormat(context));
        }
    }
}
