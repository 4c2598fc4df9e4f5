/*
 * Lists cross-sell items with the description as title and the same id-and-price detail as the
 * item search list.
 */
using System;
using System.Collections.Generic;
using LSRetail.Omni.Domain.DataModel.Pos.Items;

namespace Presentation.Adapters
{
    public class RetailItemCrossSellAdapter : ListItemAdapter<RetailItem>
    {
        public RetailItemCrossSellAdapter(Action<RetailItem> itemClickedListener) : base(itemClickedListener)
        {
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
            // Uses the application context, as this adapter is built without one, to reach the
            // current terminal's currency and decimal format.
            return RetailItemSearchAdapter.GetDetail(Android.App.Application.Context, item);
        }
    }
}
