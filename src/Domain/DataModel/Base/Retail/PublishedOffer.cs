/*
 * Describes an offer with texts, an OfferType and a Selected flag. The OfferType values are pinned
 * to 0 and 1.
 */
namespace LSRetail.Omni.Domain.DataModel.Base.Retail
{
    public class PublishedOffer
    {
        public string Description { get; set; }
        public string Details { get; set; }
        public OfferType Type { get; set; }
        public bool Selected { get; set; }
    }

    public enum OfferType
    {
        General = 0,
        OfferCoupon = 1
    }
}
