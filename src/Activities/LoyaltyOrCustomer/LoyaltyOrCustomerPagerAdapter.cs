/*
 * Chooses the pages of the member or customer screen from the terminal's LoyaltyShow feature flag.
 * With the flag on there are two pages, member search then customer search; with it off there is
 * only customer search. The constructor fixes the titles, and GetItem reads the flag again to
 * build the page for a position.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Java.Lang;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using Presentation.Activities.CustomerSearch;
using Presentation.Activities.LoyaltyContactSearch;
using Presentation.Utils;
using String = Java.Lang.String;

namespace Presentation.Activities.LoyaltyOrCustomer
{
    public class LoyaltyOrCustomerPagerAdapter : FragmentStatePagerAdapter
    {
        private List<string> titles;
        private Context context;

        public LoyaltyOrCustomerPagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        { }

        public LoyaltyOrCustomerPagerAdapter(Context context, FragmentManager fm) : base(fm)
        {
            this.context = context;

            // GetItem reads the same flag, and its page order must match these titles: flag on
            // gives 0 member search and 1 customer search; flag off gives 0 customer search.
            if (AppData.TerminalGetCurrent(context).Features.GetFlagBool(FeatureFlagName.LoyaltyShow, true))
            {
                titles = new List<string> { context.Resources.GetString(Resource.String.ProfileTitle), context.Resources.GetString(Resource.String.CustomerTitle) };
            }
            else
            {
                titles = new List<string> { context.Resources.GetString(Resource.String.CustomerTitle) };
            }
        }

        /// <summary>
        /// Follows the titles chosen in the constructor: 2 with the flag on, 1 with it off.
        /// </summary>
        public override int Count => titles.Count;

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            return new String(titles[position]);
        }

        public override Fragment GetItem(int position)
        {
            if (AppData.TerminalGetCurrent(context).Features.GetFlagBool(FeatureFlagName.LoyaltyShow, true))
            {
                if (position == 0)
                {
                    return LoyaltyContactSearchFragment.NewInstance();
                }

                if (position == 1)
                {
                    return CustomerSearchFragment.NewInstance();
                }
            }
            else
            {
                if (position == 0)
                {
                    return CustomerSearchFragment.NewInstance();
                }
            }

            // Positions beyond Count give null.
            return null;
        }
    }
}
