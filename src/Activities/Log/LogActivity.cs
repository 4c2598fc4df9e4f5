/*
 * Sets up the log viewer screen: a ViewPager with two tabs, each showing a LogFragment for one log
 * type, and a scrollable, centred TabLayout styled in the POS theme colours. The adapter builds
 * the fragments on demand and passes each one its type through its Arguments bundle. OnCreate
 * finds the viewpager and tabs views after base.OnCreate, so the activity_log layout supplied by
 * SetContentView must contain both ids.
 */
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Widget;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Google.Android.Material.Tabs;
using LSRetail.Omni.Domain.DataModel.Pos.Log;
using Presentation.Activities.Base;

namespace Presentation.Activities.Log
{
    /// <summary>
    /// Orientation and screen size changes are handled by the running activity instead of
    /// recreating it, so the pager and its fragments stay in place on rotation.
    /// </summary>
    [Android.App.Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LogActivity : PosActivity
    {
        private ViewPager viewpager;
        private TabLayout tabLayout;
        private LogPagerAdapter adapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            viewpager = FindViewById<ViewPager>(Resource.Id.viewpager);
            adapter = new LogPagerAdapter(SupportFragmentManager, this);
            // The adapter must be attached before tabs are styled; the TabLayout takes its tab
            // titles from the adapter's GetPageTitleFormatted.
            viewpager.Adapter = adapter;
            tabLayout = FindViewById<TabLayout>(Resource.Id.tabs);
            tabLayout.SetBackgroundResource(Resource.Color.toggle_pos_theme_color);
            // The first colour is for unselected tabs and the second for the selected tab.
            tabLayout.SetTabTextColors(new Color(ContextCompat.GetColor(this, Resource.Color.white)), new Color(ContextCompat.GetColor(this, Resource.Color.white_accent)));
            tabLayout.TabMode = TabLayout.ModeScrollable;
            tabLayout.TabGravity = TabLayout.GravityCenter;

            // View elevation exists from API 21 (Lollipop) onward. The action bar's elevation is
            // read into the tab strip before it is zeroed, so the shadow falls below the tabs
            // rather than between the bar and the tabs.
            if ((int) Build.VERSION.SdkInt >= 21)
            {
                tabLayout.Elevation = SupportActionBar.Elevation;
                SupportActionBar.Elevation = 0;
            }
        }

        protected override void SetContentView()
        {
            SetContentView(Resource.Layout.activity_log);
        }

        /// <summary>
        /// Fixed two-page adapter: page 0 shows Normal logs and page 1 shows Update logs.
        /// </summary>
        private class LogPagerAdapter : FragmentStatePagerAdapter
        {
            private readonly Context context;

            public LogPagerAdapter(FragmentManager fm, Context context) : base(fm)
            {
                this.context = context;
            }

            /// <summary>
            /// Any position other than 1 falls back to LogType.Normal, so position 0 gives Normal.
            /// The type goes into Arguments rather than a field because the framework restores
            /// Arguments when it recreates a destroyed page.
            /// </summary>
            public override Fragment GetItem(int position)
            {
                LogType logType = LogType.Normal;
                if (position == 1)
                {
                    logType = LogType.Update;
                }

                var fragment = new LogFragment
                {
                    Arguments = new Bundle()
                };

                // The "LogType" key and the int form of the enum must match what
                // LogFragment.OnCreateView reads.
                fragment.Arguments.PutInt("LogType", (int) logType);

                return fragment;
            }

            /// <summary>
            /// Position 0 gets the normal title; every other position, here only 1, gets the update
            /// title.
            /// </summary>
            public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
            {
                if (position == 0)
                {
                    return new Java.Lang.String(context.GetString(Resource.String.log_normal_title));
                }

                return new Java.Lang.String(context.GetString(Resource.String.log_update_title));
            }

            public override int Count => 2;
        }
    }
}
