/*
 * Hosts the retail item detail screen. On first creation it places a RetailItemFragment in the
 * content area under a fixed tag, with the launching intent's extras as its arguments. The action
 * bar menu opens item search, the PLU menu, a loyalty or customer screen, or the camera scanner.
 * Whether the loyalty entry appears, and its icon and enabled state, are worked out each time the
 * menu is prepared, and a network change invalidates the menu so that check runs again. Camera
 * scan results go to the fragment found by tag, so the tag used when adding it must match the one
 * used to find it.
 */
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using ZXing.Mobile;
using AndroidX.Fragment.App;
using Presentation.Activities.Base;
using Presentation.Activities.LoyaltyContact;
using Presentation.Activities.LoyaltyOrCustomer;
using Presentation.Activities.PluMenu;
using Presentation.Activities.RetailItemSearch;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using MobileBarcodeScanner = ZXing.Mobile.MobileBarcodeScanner;
using LSRetail.Omni.Domain.DataModel.Base.Setup;

namespace Presentation.Activities.RetailItemDetail
{
    [Android.App.Activity(ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation, Label = "")]
    public class RetailItemActivity : PosActivity
    {
        /// <summary>
        /// Tag under which OnCreate adds the detail fragment and under which ScanBarcode later
        /// looks it up; both must use this same value.
        /// </summary>
        private const string RetailItemFragmentTag = "RetailItemFragmentTag";
        private RetailItemModel retailItemModel;

        protected override void OnCreate(Bundle bundle)
        {
            HasConnectionBanner = true;
            HasBarcodeScanner = true;
            retailItemModel = new RetailItemModel(this);
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // A null bundle means first creation; on recreation the fragment manager restores the
            // fragment it already holds, so adding it again here would stack a second copy.
            if (bundle == null)
            {
                RetailItemFragment fragment = RetailItemFragment.NewInstance(true);
                fragment.Arguments = Intent.Extras;

                FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
                transaction.Replace(ContentId, fragment, RetailItemFragmentTag);
                transaction.Commit();
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.retail_item_menu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        protected override bool OnPrepareOptionsPanel(View view, IMenu menu)
        {
            // When the loyalty points query feature is off for the current terminal, the loyalty
            // entry is removed from the menu entirely.
            var isEnabled = AppData.TerminalGetCurrent(global::Android.App.Application.Context).Features.GetFlagBool(FeatureFlagName.LoyaltyPointsQuery);
            if (isEnabled)
            {
                var item = menu.FindItem(Resource.Id.menu_loyalty_contact);
                // A filled person icon shows that a loyalty contact or a customer is already
                // attached to the current transaction.
                if (AppData.Transaction.LoyaltyContact == null && AppData.Transaction.Customer == null) // Customer = null
                {
                    item.SetIcon(Resource.Drawable.action_person);
                }
                else
                {
                    item.SetIcon(Resource.Drawable.action_person_filled);
                }
                var manager = AppData.NetworkManagerGetCurrent(this);
                // Offline, the entry is disabled and drawn at half opacity (127 of 255);
                // NetworkChanged invalidates the menu so this state follows the connection.
                if (manager.IsConnected)
                {
                    item.Icon.Alpha = 255;
                    item.SetEnabled(true);
                }
                else
                {
                    item.Icon.Alpha = 127;
                    item.SetEnabled(false);
                }
            }
            else
            {
                menu.RemoveItem(Resource.Id.menu_loyalty_contact);
            }

            return base.OnPrepareOptionsPanel(view, menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_search:
                    Intent searchIntent = new Intent();
                    searchIntent.SetClass(this, typeof(RetailItemSearchActivity));
                    StartActivity(searchIntent);
                    return true;
                case Resource.Id.menu_plu:
                    Intent pluIntent = new Intent();
                    pluIntent.SetClass(this, typeof(PluMenuActivity));
                    StartActivity(pluIntent);
                    return true;
                // Chooses the screen by what the transaction holds: a loyalty contact opens its
                // details, otherwise a customer opens the customer screen, and with neither the
                // user chooses between loyalty and customer.
                case Resource.Id.menu_loyalty_contact:
                    if (AppData.Transaction.LoyaltyContact != null)
                    {
                        var intent = new Intent();
                        intent.SetClass(this, typeof(LoyaltyContactActivity));
                        StartActivity(intent);
                        return true;
                    }
                    else if (AppData.Transaction.Customer != null)
                    {
                        var intent = new Intent();
                        intent.SetClass(this, typeof(Activities.Customer.CustomerActivity));
                        StartActivity(intent);
                    }
                    else
                    {
                        var intent = new Intent();
                        intent.SetClass(this, typeof(LoyaltyOrCustomerActivity));
                        StartActivity(intent);
                        return true;
                    }
                    break;
                case Resource.Id.menu_scan:
                    ScanBarcode();
                    return true;
                // Up navigation closes the activity, and the base handler still runs afterwards.
                case global::Android.Resource.Id.Home:
                    Finish();
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override void NetworkChanged(bool isConnected)
        {
            base.NetworkChanged(isConnected);
            InvalidateOptionsMenu();
        }

        /// <summary>
        /// Scans with the device camera, limited to the supported formats. A non-empty result, with
        /// its format converted to the app's barcode type, goes to the fragment found by tag.
        /// Nothing happens if the scan is cancelled or the fragment is absent.
        /// </summary>
        async void ScanBarcode()
        {
            MobileBarcodeScanningOptions options = new MobileBarcodeScanningOptions();
            options.PossibleFormats = CameraBarcodeScannerUtils.GetSupportedBarcodeFormats();

            MobileBarcodeScanner.Initialize(Application);
            var scanner = new MobileBarcodeScanner();
            var result = await scanner.Scan(options);
            if (result != null && !string.IsNullOrEmpty(result.Text))
            {
                PosFragment fragment = (SupportFragmentManager.FindFragmentByTag(RetailItemFragmentTag) as PosFragment);
                fragment?.HandleBarcodeScanned(result.Text, CameraBarcodeScannerUtils.BarcodeFormatToBarcodeType(result.BarcodeFormat));
            }
        }
    }
}
