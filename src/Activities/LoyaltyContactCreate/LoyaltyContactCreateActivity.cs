/*
 * Hosts LoyaltyContactCreateFragment in the base activity's content area, shows a connection
 * banner, and makes the action bar's up arrow behave like the back button.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Presentation.Activities.Base;
using Presentation.Activities.LoyaltyContact;
using Presentation.Models;
using Presentation.Views;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

namespace Presentation.Activities.LoyaltyContactCreate
{
    [Activity(Label = "@string/LoyaltyContactCreateTitle")]
    public class LoyaltyContactCreateActivity : PosActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // Set before base.OnCreate so the value is already in place when the base class runs
            // its OnCreate.
            HasConnectionBanner = true;
            base.OnCreate(bundle);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // On recreation, the fragment manager restores the existing fragment; adding it again
            // would put a second copy on screen.
            if (bundle == null)
            {
                var fragment = LoyaltyContactCreateFragment.NewInstance();
                // Any extras from the launching intent are forwarded to the fragment as its
                // arguments.
                fragment.Arguments = Intent.Extras;
                FragmentTransaction ft = SupportFragmentManager.BeginTransaction();
                ft.Replace(ContentId, fragment);
                ft.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The up arrow pops back to the previous screen instead of navigating to a declared
            // parent.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
