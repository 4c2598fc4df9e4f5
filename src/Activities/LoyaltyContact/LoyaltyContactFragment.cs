/*
 * Shows one loyalty member in a tabbed pager, taking the member from the current transaction, from
 * a member left in AppData.ActivityData, or from a lookup by phone number or card id given in the
 * fragment arguments. OnCreateView sets up the tab strip and starts the asynchronous load. Once a
 * member is known, the private overload installs a LoyaltyContactPagerAdapter for that member and
 * links the tabs to it. When a lookup finds no member, or only an unknown member, the hosting
 * activity is closed.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members.SpecialCase;
using Presentation.Activities.Base;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using ZXing.Net.Mobile.Android;

namespace Presentation.Activities.LoyaltyContact
{
    public class LoyaltyContactFragment : PosFragment
    {
        private TransactionModel transactionModel;
        private LoyaltyContactModel loyaltyContactModel;

        private ViewPager pager;
        private TabLayout tabLayout;
        /// <summary>
        /// Taken from the "ShowCoupons" argument; when true the pager opens on its second page
        /// (index 1) instead of the first.
        /// </summary>
        private bool showCoupons;

        public static LoyaltyContactFragment NewInstance()
        {
            return new LoyaltyContactFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            transactionModel = new TransactionModel(Activity);
            loyaltyContactModel = new LoyaltyContactModel(Activity);

            // The arguments are the extras of the intent that opened LoyaltyContactActivity;
            // without the key, showCoupons stays false.
            if(Arguments != null && Arguments.ContainsKey("ShowCoupons"))
            {
                showCoupons = Arguments.GetBoolean("ShowCoupons");
            }

            var view = ViewUtils.Inflate(inflater, Resource.Layout.fragment_loyalty_contact);

            pager = view.FindViewById<ViewPager>(Resource.Id.viewpager);
            tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabLayout);
            tabLayout.SetBackgroundResource(Resource.Color.colorPrimary);
            tabLayout.SetTabTextColors(new Color(ContextCompat.GetColor(Activity, Resource.Color.default_tabbarTextColor)), new Color(ContextCompat.GetColor(Activity, Resource.Color.default_tabbarTextColorSelected)));
            tabLayout.TabMode = TabLayout.ModeScrollable;
            tabLayout.TabGravity = TabLayout.GravityCenter;
            if (global::Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                // Moves the action bar's elevation onto the tab strip and sets the bar's to zero,
                // so the bar and tabs cast a single shadow; applied only on Lollipop or later.
                tabLayout.Elevation = ((PosActivity)Activity).SupportActionBar.Elevation;
                ((PosActivity)Activity).SupportActionBar.Elevation = 0f;
            }

            // This is async void, so OnCreateView returns before any lookup ends and the pager has
            // no adapter until a member is found.
            LoadLoyaltyContact();

            return view;
        }

        /// <summary>
        /// The sources are checked in a fixed order: transaction member, then ActivityData, then
        /// the phone number argument, then the card id argument. Only the first that applies is
        /// used, and if none applies no adapter is set.
        /// </summary>
        private async void LoadLoyaltyContact()
        {
            if (AppData.Transaction != null && AppData.Transaction.LoyaltyContact != null)
            {
                // An unknown member carries only a card, so the full record is fetched by its
                // first card id and then written back into the transaction in place of the
                // placeholder.
                if (AppData.Transaction.LoyaltyContact is UnknownMemberContact)
                {
                    var loyContact = await loyaltyContactModel.GetLoyaltyContactByCardId(AppData.Transaction.LoyaltyContact.Cards[0].Id);
                    if (loyContact == null || loyContact is UnknownMemberContact)
                    {
                        Activity.Finish();
                        return;
                    }

                    transactionModel.AddLoyaltyContactToTransaction(loyContact);
                    LoadLoyaltyContact(loyContact);
                }
                else
                {
                    LoadLoyaltyContact(AppData.Transaction.LoyaltyContact);
                }
            }
            else if (AppData.ActivityData is MemberContact)
            {
                LoadLoyaltyContact(AppData.ActivityData as MemberContact);
                // Cleared after use so that a later opening of this screen does not show the same
                // member again.
                AppData.ActivityData = null;
            }
            else if (Arguments.ContainsKey("LoyaltyContactPhoneNumber"))
            {
                var loyContact = await loyaltyContactModel.GetLoyaltyContactByPhoneNumber(Arguments.GetString("LoyaltyContactPhoneNumber"));
                if (loyContact == null || loyContact is UnknownMemberContact)
                {
                    Activity.Finish();
                    return;
                }

                LoadLoyaltyContact(loyContact);
            }
            else if (Arguments.ContainsKey("LoyaltyContactCardId"))
            {
                var loyContact = await loyaltyContactModel.GetLoyaltyContactByCardId(Arguments.GetString("LoyaltyContactCardId"));
                if (loyContact == null || loyContact is UnknownMemberContact)
                {
                    Activity.Finish();
                    return;
                }

                LoadLoyaltyContact(loyContact);
            }
        }

        /// <summary>
        /// Builds a new adapter for the given member, so each call replaces all three pages.
        /// </summary>
        private void LoadLoyaltyContact(MemberContact contact)
        {
            pager.Adapter = new LoyaltyContactPagerAdapter(Activity, ChildFragmentManager, contact);
            tabLayout.SetupWithViewPager(pager);
            if(showCoupons)
            {
                // Passing false jumps straight to the offers page without the scroll animation.
                pager.SetCurrentItem(1, false);
            }
        }
    }
}
