/*
 * Hosts LoyaltyOrCustomerFragment with the connection banner and barcode scanner turned on, and
 * the up button closes the screen.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Presentation.Activities.Base;

namespace Presentation.Activities.LoyaltyOrCustomer
{
    /// <summary>
    /// With orientation and screen size declared, a rotation does not recreate the activity.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LoyaltyOrCustomerActivity : PosActivity
    {
        protected override int WindowBackgroundColor
        {
            get { return Resource.Color.theme_background; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            HasConnectionBanner = true;
            HasBarcodeScanner = true;
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // The fragment is added only on first creation; when saved state exists, the fragment
            // manager restores the one already there, so no duplicate is added.
            if (bundle == null)
            {
                FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
                transaction.Replace(ContentId, LoyaltyOrCustomerFragment.NewInstance());
                transaction.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    {
                        // Finish is followed by break, so the result of the base call is still
                        // returned for the home item.
                        Finish();
                        break;
                    }
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
