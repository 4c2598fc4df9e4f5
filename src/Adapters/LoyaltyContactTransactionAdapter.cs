/*
 * Lists a contact's sales entries, each titled with its date and showing the entry id below; a
 * click passes the entry to the listener.
 */
using System;
using System.Collections.Generic;
using LSRetail.Omni.Domain.DataModel.Base.SalesEntries;

namespace Presentation.Adapters
{
    public class LoyaltyContactTransactionAdapter : ListItemAdapter<SalesEntry>
    {
        public LoyaltyContactTransactionAdapter(Action<SalesEntry> itemClickedListener) : base(itemClickedListener)
        {
        }

        public void SetItems(IEnumerable<SalesEntry> items)
        {
            SetListItems(items);
        }

        protected override string GetTitle(SalesEntry item)
        {
            // "f" is the current culture's full date with short time pattern.
            return item.Date.ToString("f");
        }

        protected override string GetDetail(SalesEntry item)
        {
            return item.Id;
        }
    }
}
