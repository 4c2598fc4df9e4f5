/*
 * Shows settings in two tabs, general and external accessories, in a ViewPager under a tab bar
 * styled like the app bar. The pager adapter keeps its own references to the two page fragments it
 * creates. GoBack uses the general page reference to delegate back navigation, and finishes the
 * activity when that page does not exist.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using Presentation.Activities.Base;

namespace Presentation.Activities.Settings
{
    /// <summary>
    /// A fragment that displays settings
    /// </summary>
    public class SettingsFragment : PosFragment
    {
        private ViewPager viewpager;
        private TabLayout tabLayout;
        /// <summary>
        /// Kept as a field so GoBack can reach the general settings page it created.
        /// </summary>
        private SettingsPagerAdapter adapter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = Utils.Utils.ViewUtils.Inflate(inflater, Resource.Layout.settings_layout, null);

            viewpager = view.FindViewById<ViewPager>(Resource.Id.viewpager);

            // ChildFragmentManager makes the pages children of this fragment.
            adapter = new SettingsPagerAdapter(Activity, ChildFragmentManager);
            viewpager.Adapter = adapter;
            
            tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabLayout);
            tabLayout.SetBackgroundResource(Resource.Color.appbar_background);
            // White is used for unselected tab text and greyish blue for the selected tab.
            tabLayout.SetTabTextColors(new Color(ContextCompat.GetColor(Activity, Resource.Color.white)), new Color(ContextCompat.GetColor(Activity, Resource.Color.font_greyish_blue)));
            tabLayout.TabMode = TabLayout.ModeScrollable;
            tabLayout.TabGravity = TabLayout.GravityCenter;
            // From Lollipop on, the shadow moves from the action bar to the tab bar, and the
            // action bar is left at zero elevation.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop) 
            {
                tabLayout.Elevation = (Activity as PosActivity).SupportActionBar.Elevation;
                (Activity as PosActivity).SupportActionBar.Elevation = 0;
            }

            return view;
        }

        /// <summary>
        /// Delegates back navigation to the general settings page when it exists, and otherwise
        /// closes the activity.
        /// </summary>
        public void GoBack()
        {
            // The reference is set only after this adapter's GetItem(0) has run; until then, back
            // finishes the activity.
            if (adapter.GeneralSettingsFragment != null)
            {
                adapter.GeneralSettingsFragment.GoBack();
            }
            else 
            { 
                Activity.Finish();
            }
        }

        /// <summary>
        /// Creates the two settings pages once each and keeps references to them. GetItem returns
        /// the same instance on later calls.
        /// </summary>
        private class SettingsPagerAdapter : FragmentStatePagerAdapter
        {
            /// <summary>
            /// Used for the tab titles and, when it is an Activity, for that activity's intent
            /// extras.
            /// </summary>
            private readonly Android.Content.Context context;
            private GeneralSettingsFragment generalSettingsFragment;
            private ExternalAccessorySettingsFragment externalAccessorySettingsFragment;

            public GeneralSettingsFragment GeneralSettingsFragment
            {
                get { return generalSettingsFragment; }
            }

            public ExternalAccessorySettingsFragment ExternalAccessorySettingsFragment
            {
                get { return externalAccessorySettingsFragment; }
            }
            
            /// <summary>
            /// The runtime uses this constructor to wrap an existing Java instance; context is set
            /// only by the other constructor.
            /// </summary>
            public SettingsPagerAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public SettingsPagerAdapter(Android.Content.Context context, FragmentManager fm) : base(fm)
            {
                this.context = context;
            }

            public override Fragment GetItem(int position)
            {
                if (position == 0)
                {
                    if (generalSettingsFragment == null)
                    {
                        // The general page receives the host activity's intent extras as its
                        // arguments. If the context is not an Activity, the ?. operator leaves the
                        // arguments null.
                        generalSettingsFragment = new GeneralSettingsFragment() { Arguments = (context as Android.App.Activity)?.Intent.Extras };
                    }
                    return generalSettingsFragment;
                }

                // Any position other than 0 gets the external accessory page.
                if (externalAccessorySettingsFragment == null)
                {
                    externalAccessorySettingsFragment = new ExternalAccessorySettingsFragment();
                }
                return externalAccessorySettingsFragment;
            }

            public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
            {
                if (position == 0)
                {
                    return new Java.Lang.String(context.GetString(Resource.String.General));
                }
                // Any position other than 0 gets the external accessories title, matching GetItem.
                return new Java.Lang.String(context.GetString(Resource.String.ExternalAccessories));
            }

            public override int Count
            {
                // Two pages, matching the two branches of GetItem and GetPageTitleFormatted.
                get { return 2; }
            }
        }
    }
}
