/*
 * Shows the PLU menu as swipeable pages with a dot indicator, plus an embedded running-total
 * fragment unless the device is a tablet in landscape mode. OnCreateView builds the view and
 * starts LoadPluMenu without awaiting it, so the view is returned with an empty pager. The pager
 * gets its adapter later, once the items arrive, and the indicator is bound only after that
 * adapter is set.
 */
using Android.OS;
using Android.Views;
using Presentation.Utils;
using static Presentation.Utils.Utils.ViewPagerUtils;
using Presentation.Models;
using System;
using Presentation.Activities.Base;
using Presentation.Activities.RetailPos;
using AndroidX.Core.Content;
using Android.Graphics;
using AndroidX.Fragment.App;
using Com.Tbuonomo.Viewpagerdotsindicator;
using AndroidX.ViewPager.Widget;


namespace Presentation.Activities.PluMenu
{
    public class PluMenuFragment : PosFragment
    {
        private RetailItemModel itemModel;
        private AndroidX.ViewPager.Widget.ViewPager pager;
        private WormDotsIndicator viewPagerIndicator;

        public override Color TabletBackgroundColor
        {
            get { return new Color(ContextCompat.GetColor(this.Activity, Resource.Color.ButtonColorYellow)); }
        }

        public static PluMenuFragment NewInstance()
        {
            return new PluMenuFragment();
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            itemModel = new RetailItemModel(this.Activity);

            View view = Presentation.Utils.Utils.ViewUtils.Inflate(inflater, Resource.Layout.PluMenuLayout, null, true);
            // Both conditions must hold to hide the total: the preference defaults to false, so a
            // tablet without the setting still shows the total fragment.
            if(this.Activity is PosActivity && ((PosActivity)this.Activity).IsTablet && Utils.Utils.PreferenceUtils.GetBool(this.Activity, "UseLandscape", false))
            {
                view.FindViewById(Resource.Id.transactionTotalFragment).Visibility = ViewStates.Gone;
            }
            else
            {
                // On recreation the child fragment manager restores the total fragment itself, so
                // it is added only on a fresh start.
                if (savedInstanceState == null)
                {
                    FragmentTransaction fragTx = ChildFragmentManager.BeginTransaction();
                    fragTx.Replace(Resource.Id.transactionTotalFragment, PosTotalFragment.NewInstance());
                    fragTx.Commit();
                }
            }

            pager = view.FindViewById<ViewPager>(Resource.Id.pluMenuPager);
            // Keeps one page on each side of the current page alive.
            pager.OffscreenPageLimit = 1;
            pager.SetPageTransformer(true, new ZoomOutPageTransformer());
            viewPagerIndicator = view.FindViewById<WormDotsIndicator>(Resource.Id.pluMenuIndicator);
            LoadPluMenu();
            return view;
        }

        private async void LoadPluMenu()
        {
            var items = await itemModel.GetPluMenuRetailItems();
            // The fragment may have been detached while the items loaded, leaving Activity null.
            // In that case, or when no item list came back, the pager keeps no adapter and the
            // indicator stays unbound.
            if (items != null && Activity != null)
            {
                this.pager.Adapter = new PluMenuPagerAdapter(this.ChildFragmentManager, items);
                viewPagerIndicator.SetViewPager(this.pager);
            }
        }
    }
}
