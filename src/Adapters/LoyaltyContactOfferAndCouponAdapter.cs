/*
 * Lists a contact's published offers and coupons, with the description as title and the offer
 * details as the second line; a click passes the offer to the listener.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using LSRetail.Omni.Domain.DataModel.Base.Retail;

namespace Presentation.Adapters
{
    public class LoyaltyContactOfferAndCouponAdapter : ListItemAdapter<PublishedOffer>
    {
        public LoyaltyContactOfferAndCouponAdapter(Action<PublishedOffer> itemClickedListener) : base(itemClickedListener)
        {
        }

        public void SetItems(Context context, List<PublishedOffer> items)
        {
            SetListItems(items);
        }

        protected override string GetTitle(PublishedOffer item)
        {
            if (item.Type == OfferType.OfferCoupon)
            {
                // Coupons get a text checkbox from their Selected flag, e.g. "[x] " followed by
                // the description when selected and "[ ] " otherwise; other offer types show the
                // plain description.
                return (item.Selected ? "[x] " : "[ ] ") + item.Description;
            }
            return item.Description;
        }

        protected override string GetDetail(PublishedOffer item)
        {
            return item.Details;
        }
    }
}
