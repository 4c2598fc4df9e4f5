/*
 * Shows member contacts found by a search: the name as title, and the first card's id and the
 * e-mail as detail; a click passes the contact to the listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;

namespace Presentation.Adapters
{
    public class LoyaltyContactSearchAdapter : ListItemAdapter<MemberContact>
    {
        public LoyaltyContactSearchAdapter(Action<MemberContact> itemClickedListener) : base(itemClickedListener)
        {
        }

        public void SetItems(List<MemberContact> items)
        {
            SetListItems(items);
        }

        protected override string GetTitle(MemberContact item)
        {
            return item.Name;
        }

        protected override string GetDetail(MemberContact item)
        {
            // A contact with no cards gives a null card id, which the filter drops, so only the
            // e-mail shows; with neither, the line is empty.
            var cardId = item.Cards?.FirstOrDefault()?.Id;
            return string.Join(" - ", new[] { cardId, item.Email }.Where(x => !string.IsNullOrEmpty(x)));
        }
    }
}
