/*
 * Builds the navigation drawer shared by the POS activities and a master-detail variant on top of
 * it. In OnCreate the drawer list is sized to the screen, bound to an adapter that forwards taps
 * to the subclass's ItemSelected, and linked to the action bar's home button through a drawer
 * toggle. The toggle listens to the drawer only between OnResume and OnPause, and each resume
 * rebuilds the menu from CreateItems. The master-detail subclass picks its layout from the tablet
 * flag and the "UseLandscape" preference, then swaps fragments into a single detail container.
 */
using System;
using System.Collections.Generic;
using Android.Content.Res;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.DrawerLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Presentation.Adapters;

namespace Presentation.Activities.Base
{
    #region PosDrawerActivity

    public abstract class PosDrawerActivity : PosActivity
    {
        private ActionBarDrawerToggle actionBarDrawerToggle;
        private DrawerLayout drawerLayout;
        private RecyclerView recyclerView;
        private RetailPosDrawerAdapter adapter;

        /// <summary>
        /// Called on every resume through UpdateDrawer, so the menu can reflect state that changed
        /// while another screen was in front.
        /// </summary>
        protected abstract List<RetailPosDrawerAdapter.DrawerMenuItem> CreateItems();
        protected abstract void ItemSelected(int actionType);

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawerLayout);
            recyclerView = FindViewById<RecyclerView>(Resource.Id.items);
            var maxMenuWidth = Resources.GetDimensionPixelSize(Resource.Dimension.navbar_menu_width);
            var metrics = new Android.Util.DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(metrics);
            // The list takes the screen width minus one horizontal item padding, capped at the
            // dimension maximum. For example, a 1080 px screen with 56 px padding and a 960 px
            // maximum gives min(1024, 960) = 960 px; a 720 px screen gives 664 px.
            var menuWidth = Math.Min(metrics.WidthPixels - Resources.GetDimensionPixelSize(Resource.Dimension.pos_navbar_menu_item_padding_horizontal), maxMenuWidth);
            recyclerView.LayoutParameters.Width = menuWidth;

            // Without this toggle, taps on the action bar's home button would not open or close
            // the drawer.
            actionBarDrawerToggle = new ActionBarDrawerToggle(
                this,
                drawerLayout,
                0,
                0);
            // The adapter forwards each selected item's action type straight to the subclass's
            // ItemSelected.
            adapter = new RetailPosDrawerAdapter(ItemSelected);
            recyclerView.SetAdapter(adapter);
            recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            recyclerView.HasFixedSize = true;

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            // Sets the indicator once here and again in OnPostCreate, after the activity has
            // restored any saved drawer state.
            actionBarDrawerToggle.SyncState();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Registered here and removed in OnPause, so the toggle's indicator only follows the
            // drawer while the activity is in the foreground.
            drawerLayout.AddDrawerListener(actionBarDrawerToggle);
            UpdateDrawer();
        }

        protected override void OnPause()
        {
            drawerLayout.RemoveDrawerListener(actionBarDrawerToggle);
            base.OnPause();
        }

        protected override void SetContentView()
        {
            SetContentView(Resource.Layout.PosDrawerActivity);
        }

        protected void UpdateDrawer()
        {
            adapter.SetItems(CreateItems());
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            actionBarDrawerToggle.OnConfigurationChanged(newConfig);
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);
            actionBarDrawerToggle.SyncState();
        }

        protected void OpenDrawer()
        {
            drawerLayout.OpenDrawer(Android.Views.GravityFlags.Start);
        }

        protected void CloseDrawer()
        {
            drawerLayout.CloseDrawer(Android.Views.GravityFlags.Start);
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            // The toggle consumes the home-button item to open or close the drawer; other items
            // fall through to the base class.
            if (actionBarDrawerToggle.OnOptionsItemSelected(item))
            {
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }

    #endregion

    #region PosDrawerMasterDetailActivity

    public abstract class PosDrawerMasterDetailActivity : PosDrawerActivity
    {
        protected int DetailContentId = Resource.Id.detailFragmentContent;

        protected override void SetContentView()
        {
            // The landscape layout needs both a tablet and the "UseLandscape" preference, which
            // defaults to false; otherwise the standard layout is used.
            if (IsTablet && Utils.Utils.PreferenceUtils.GetBool(this, "UseLandscape", false))
            {
                SetContentView(Resource.Layout.PosMasterDetailDrawerLandscapeActivity);
            }
            else
            {
                SetContentView(Resource.Layout.PosMasterDetailDrawerActivity);
            }
        }

        protected void ReplaceDetailFragment(PosFragment fragment)
        {
            var transaction = SupportFragmentManager.BeginTransaction();
            // Replaces whatever fragment is in DetailContentId. Commit schedules the change rather
            // than applying it at once.
            transaction.Replace(DetailContentId, fragment);
            transaction.Commit();
        }

        public override void OnAttachFragment(AndroidX.Fragment.App.Fragment fragment)
        {
            OnAttachFragmentSkipContent(fragment);
            // Uses the same check as SetContentView. In that layout the detail container is looked
            // up as a CardView and tinted with the attached PosFragment's TabletBackgroundColor.
            if (IsTablet && fragment is PosFragment && Utils.Utils.PreferenceUtils.GetBool(this, "UseLandscape", false))
            {
                FindViewById<AndroidX.CardView.Widget.CardView>(DetailContentId).SetCardBackgroundColor((int)((fragment as PosFragment).TabletBackgroundColor));
            }
        }
    }

    #endregion
}
