/*
 * Lists the published offers and coupons of one member contact. Tapping an entry opens a dialog
 * with its description and details. Coupons can be applied or removed from that dialog, and when
 * the contact is the one on the current transaction, the transaction is told it has changed.
 * Offers already on the contact are shown directly; otherwise they are fetched once through the
 * contact's first card and stored on the contact for later views.
 */
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;
using Presentation.Activities.Base;
using Presentation.Adapters;
using Presentation.Models;
using Presentation.Utils;

namespace Presentation.Activities.LoyaltyContact
{
    public class LoyaltyContactOfferAndCouponFragment : PosFragment
    {
        private MemberContact loyaltyContact;
        private OfferAndCouponModel offerAndCouponModel;

        private RecyclerView list;
        private LoyaltyContactOfferAndCouponAdapter adapter;

        /// <summary>
        /// The contact is kept in a field, not in Arguments.
        /// </summary>
        public static LoyaltyContactOfferAndCouponFragment NewInstance(MemberContact contact)
        {
            return new LoyaltyContactOfferAndCouponFragment
            {
                loyaltyContact = contact
            };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            offerAndCouponModel = new OfferAndCouponModel(Activity);
            View view = Utils.Utils.ViewUtils.Inflate(inflater, Resource.Layout.loyalty_contact_fragment_contact_offer_and_coupon, null, true);

            // Only OfferCoupon entries get apply or remove buttons; other offer types just show an
            // OK button.
            adapter = new LoyaltyContactOfferAndCouponAdapter(publishedOffer =>
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                builder.SetTitle(publishedOffer.Description);
                builder.SetMessage(publishedOffer.Details);

                if (publishedOffer.Type == LSRetail.Omni.Domain.DataModel.Base.Retail.OfferType.OfferCoupon)
                {
                    builder.SetNegativeButton(Resource.String.cancel, (sender, args) => { /* Ignored */});

                    // The button label reflects the current state: "remove" when the coupon is
                    // selected and "apply" when it is not.
                    var buttonText = publishedOffer.Selected ? Resource.String.remove : Resource.String.apply;

                    builder.SetPositiveButton(buttonText, (sender, args) =>
                    {
                        // Selected is changed on the shared offer object, so the change is visible
                        // both in the list and on the contact's PublishedOffers.
                        publishedOffer.Selected = !publishedOffer.Selected;
                        adapter.NotifyDataSetChanged();
                        // With no current transaction, the ?. operator gives null, so the
                        // transaction is only updated when this contact is attached to it.
                        if (loyaltyContact == AppData.Transaction?.LoyaltyContact)
                        {
                            new TransactionModel(Activity).TransactionChanged(false);
                        }
                    });
                }
                else
                {
                    builder.SetPositiveButton(Resource.String.ok, (sender, args) => { /* Ignored */});
                }

                builder.Show();
            });

            list = view.FindViewById<RecyclerView>(Resource.Id.offer_and_coupon_list);
            list.SetLayoutManager(new LinearLayoutManager(Activity));
            list.HasFixedSize = true;
            list.AddItemDecoration(new DefaultItemDecoration(Resources.GetDimensionPixelSize(Resource.Dimension.defaultMargin)));
            list.SetAdapter(adapter);

            LoadPublishedOffers();

            return view;
        }

        /// <summary>
        /// An empty or null list triggers a fetch. This needs the contact to have at least one
        /// card, since Cards[0] is used. A null result leaves the list empty and the contact
        /// unchanged. A fetched empty list is stored, but the Count == 0 check means it is fetched
        /// again next time.
        /// </summary>
        private async void LoadPublishedOffers()
        {
            if (loyaltyContact.PublishedOffers == null || loyaltyContact.PublishedOffers.Count == 0)
            {
                var publishedOffers = await offerAndCouponModel.GetOfferAndCoupon(loyaltyContact.Cards[0].Id);
                if (publishedOffers != null)
                {
                    loyaltyContact.PublishedOffers = publishedOffers;
                    SetItems(publishedOffers);
                }
            }
            else
            {
                SetItems(loyaltyContact.PublishedOffers);
            }
        }

        /// <summary>
        /// The adapter receives the Activity together with the offers.
        /// </summary>
        private void SetItems(List<LSRetail.Omni.Domain.DataModel.Base.Retail.PublishedOffer> publishedOffers)
        {
            adapter.SetItems(Activity, publishedOffers);
        }
    }
}
