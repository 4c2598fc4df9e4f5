/*
 * Builds a tab strip over a pager that switches between loyalty member search and customer search.
 * Which pages exist is decided by LoyaltyOrCustomerPagerAdapter, and the tabs take their titles
 * from it through SetupWithViewPager.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using Presentation.Activities.Base;
using Presentation.Utils;
using static Presentation.Utils.Utils;

namespace Presentation.Activities.LoyaltyOrCustomer
{
    public class LoyaltyOrCustomerFragment : PosFragment
    {
        private ViewPager pager;
        private TabLayout tabLayout;

        public static LoyaltyOrCustomerFragment NewInstance()
        {
            return new LoyaltyOrCustomerFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = ViewUtils.Inflate(inflater, Resource.Layout.fragment_loyalty_or_customer);
            pager = view.FindViewById<ViewPager>(Resource.Id.viewpager);

            tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabLayout);
            tabLayout.SetBackgroundResource(Resource.Color.colorPrimary);
            tabLayout.SetTabTextColors(new Color(ContextCompat.GetColor(Activity, Resource.Color.default_tabbarTextColor)), new Color(ContextCompat.GetColor(Activity, Resource.Color.default_tabbarTextColorSelected)));
            tabLayout.TabMode = TabLayout.ModeScrollable;
            tabLayout.TabGravity = TabLayout.GravityCenter;
            // Moves the action bar's elevation onto the tab strip and zeroes the bar's on Lollipop
            // or later, so the bar and tabs cast one shadow.
            if (global::Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                tabLayout.Elevation = ((PosActivity)Activity).SupportActionBar.Elevation;
                ((PosActivity)Activity).SupportActionBar.Elevation = 0f;
            }

            // The child fragment manager makes the page fragments belong to this fragment rather
            // than to the activity.
            pager.Adapter = new LoyaltyOrCustomerPagerAdapter(Activity, ChildFragmentManager);
            tabLayout.SetupWithViewPager(pager);

            return view;
        }
    }
}
