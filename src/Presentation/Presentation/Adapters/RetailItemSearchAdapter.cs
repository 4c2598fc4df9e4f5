using System;
using System.Collections.Generic;
using Android.Content;
using LSRetail.Omni.Domain.DataModel.Pos.Items;

namespace Presentation.Adapters
{
    public class RetailItemSearchAdapter : ListItemAdapter<RetailItem>
    {
        public RetailItemSearchAdapter(Context context, Action<RetailItem> itemClickedListener) : base(itemClickedListener)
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
            return item.Id;
        }
    }
}
