/*
 * Fetches the published offers and coupons for a loyalty card through LoyaltyContactService,
 * passing one LoyaltyContactRepository into each call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.Services.Pos.LoyaltyContacts;
using LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.LoyaltyContacts;

namespace Presentation.Models
{
    public class OfferAndCouponModel : BaseModel
    {
        private LoyaltyContactService offerAndCouponService;
        private ILoyaltyContactRepository loyaltyContactRepository;

        public OfferAndCouponModel(Context context) : base(context)
        {
            offerAndCouponService = new LoyaltyContactService();
            loyaltyContactRepository = new LoyaltyContactRepository();
        }
        /// <summary>
        /// Shows no progress dialog. On failure the mapped error dialog is awaited and null is
        /// returned, not an empty list. The last argument to the service is always string.Empty.
        /// </summary>
        public async Task<List<PublishedOffer>> GetOfferAndCoupon(string cardId)
        {
            List<PublishedOffer> publishedOffers = null;
            try
            {
                publishedOffers = await offerAndCouponService.GetPublishedOffersAsync(loyaltyContactRepository, cardId, string.Empty);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            return publishedOffers;
        }
    }
}
