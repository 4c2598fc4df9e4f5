/*
 * Builds a two-tab lookup screen: a ViewPager with tabs for retail item lookup and loyalty contact
 * search, under a tab bar styled like the app bar. The pager adapter creates both tab fragments
 * through this fragment's child fragment manager. Activity results received here are passed on to
 * every child fragment.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Android.Views;
using LSPay.Domain.ExternalAccessoryManagement;
using Presentation.Activities.Base;
using Presentation.Activities.RetailItemSearch;
using Google.Android.Material.Tabs;
using Presentation.Activities.LoyaltyContactSearch;
using static Presentation.Activities.RetailItemSearch.RetailItemSearchFragment;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Presentation.Activities.RetailScanLookup
{
    public class RetailScanLookupFragment : PosFragment
    {
        private ViewPager pager;
        private TabLayout tabLayout;

        public static RetailScanLookupFragment NewInstance()
        {
            return new RetailScanLookupFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = Utils.Utils.ViewUtils.Inflate(inflater, Resource.Layout.retailscanlookup_layout, null);
            pager = view.FindViewById<ViewPager>(Resource.Id.pager);
            tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabLayout);

            tabLayout.SetBackgroundResource(Resource.Color.appbar_background);
            // The first colour is for unselected tabs (white) and the second for the selected tab
            // (greyish blue).
            tabLayout.SetTabTextColors(new Color(ContextCompat.GetColor(Activity, Resource.Color.white)), new Color(ContextCompat.GetColor(Activity, Resource.Color.font_greyish_blue)));
            tabLayout.TabMode = TabLayout.ModeScrollable;
            tabLayout.TabGravity = TabLayout.GravityCenter;
            // From Lollipop on, the action bar's elevation moves to the tab bar so one shadow
            // falls below the tabs. The action bar is left at zero elevation.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                tabLayout.Elevation = (Activity as PosActivity).SupportActionBar.Elevation;
                (Activity as PosActivity).SupportActionBar.Elevation = 0;
            }

            // ChildFragmentManager makes the tab fragments children of this fragment, which is
            // what the result forwarding below iterates over.
            pager.Adapter = new RetailScanLookupPagerAdapter(Activity, ChildFragmentManager);
            tabLayout.SetupWithViewPager(pager);
            return view;
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            // Each child receives every result whatever started the request, so children must
            // check requestCode themselves.
            foreach (var fragment in ChildFragmentManager.Fragments)
            {
                fragment.OnActivityResult(requestCode, resultCode, data);
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }
    }

    /// <summary>
    /// Supplies the two lookup pages. The titles are indexed by the same positions that GetItem
    /// uses.
    /// </summary>
    public class RetailScanLookupPagerAdapter : FragmentStatePagerAdapter
    {
        List<string> titles;

        /// <summary>
        /// The runtime uses this constructor to wrap an existing Java instance; titles are built
        /// only by the other constructor.
        /// </summary>
        public RetailScanLookupPagerAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        public RetailScanLookupPagerAdapter(Android.Content.Context context, FragmentManager fm) : base(fm)
        {
            // Index 0 is the retail items title and index 1 is the loyalty contacts title,
            // matching GetItem.
            titles = new List<string> { context.Resources.GetString(Resource.String.TitleRetailItems), context.Resources.GetString(Resource.String.TitleLoyaltyContacts) };
        }

        public override int Count
        {
            // Fixed at two, and must stay in step with titles and GetItem.
            get { return 2; }
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            // An index outside 0 to 1 throws ArgumentOutOfRangeException from the list.
            return new Java.Lang.String(titles[position]);
        }

        public override Fragment GetItem(int position)
        {
            if (position == 0)
            {
                return RetailItemSearchFragment.NewInstance(true, RetailItemSearchMode.ItemLookup);
            }
            else if (position == 1)
            {
                return LoyaltyContactSearchFragment.NewInstance();
            }

            // Null for any other position; Count keeps the pager within 0 to 1.
            return null;
        }
    }
}
