/*
 * Hosts the scan-lookup screen: a PosActivity with a connection banner, a barcode scanner and an
 * up arrow. On first creation it places a RetailScanLookupFragment in the content area.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;
using Presentation.Activities.RetailScanLookup;
using Presentation.Activities.Settings;

namespace Presentation.Activities.RetailScanLookup
{
    /// <summary>
    /// Keyboard and screen-size changes are handled without recreating the activity.
    /// </summary>
    [Activity(Label = "@string/RetailScanLookupTitle", ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class RetailScanLookupActivity : PosActivity
    {
        protected override int WindowBackgroundColor { get { return Resource.Color.gray_lightest; } }

        protected override void OnCreate(Bundle bundle)
        {
            // Both flags are set before base.OnCreate, so they are already in place when the base
            // setup runs.
            HasConnectionBanner = true;
            HasBarcodeScanner = true;
            base.OnCreate(bundle);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // The bundle is null only on first creation. On recreation the fragment manager
            // restores the existing fragment, so adding it again would create a duplicate.
            if (bundle == null)
            {
                var ft = SupportFragmentManager.BeginTransaction();
                ft.Replace(ContentId, RetailScanLookupFragment.NewInstance());
                ft.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The up arrow behaves like the back button, and the item is then still passed on to
            // the base handler.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
