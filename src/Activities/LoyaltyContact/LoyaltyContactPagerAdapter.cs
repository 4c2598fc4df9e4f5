/*
 * Supplies the three pages of the member screen (details, offers and coupons, transactions), each
 * built for the same member, with titles read from string resources in that same order.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Java.Lang;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;
using String = Java.Lang.String;

namespace Presentation.Activities.LoyaltyContact
{
    public class LoyaltyContactPagerAdapter : FragmentStatePagerAdapter
    {
        private MemberContact loyaltyContact;
        private List<string> titles;

        public LoyaltyContactPagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        { }

        public LoyaltyContactPagerAdapter(Context context, FragmentManager fm, MemberContact loyaltyContact) : base(fm)
        {
            this.loyaltyContact = loyaltyContact;

            // The title order must match the positions handled in GetItem: 0 details, 1 offers, 2
            // transactions.
            titles = new List<string> { context.Resources.GetString(Resource.String.DetailTabTransactionTitle), context.Resources.GetString(Resource.String.DetailTabOfferTitle), context.Resources.GetString(Resource.String.TransactionsTitle) };
        }

        /// <summary>
        /// Fixed at 3 to match the three titles and the three positions GetItem handles.
        /// </summary>
        public override int Count => 3;

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            return new String(titles[position]);
        }

        public override Fragment GetItem(int position)
        {
            if (position == 0)
            {
                return LoyaltyContactDetailFragment.NewInstance(loyaltyContact);
            }
            else if (position == 1)
            {
                return LoyaltyContactOfferAndCouponFragment.NewInstance(loyaltyContact);
            }
            else if (position == 2)
            {
                return LoyaltyContactTransactionFragment.NewInstance(loyaltyContact);
            }

            // Positions outside 0 to 2 give null; the pager does not request them because Count is
            // 3.
            return null;
        }
    }
}
