/*
 * Hosts the item search screen with barcode scanning enabled. On first creation it creates the
 * search fragment, then replaces the arguments NewInstance built with this activity's intent
 * extras. The search mode therefore comes from a SearchMode extra when the caller supplies one,
 * and otherwise stays at the fragment's ItemSearch default.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;

namespace Presentation.Activities.RetailItemSearch
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class RetailItemSearchActivity : PosActivity
    {
        protected override int WindowBackgroundColor => Resource.Color.background_material_light;

        protected override void OnCreate(Bundle bundle)
        {
            HasConnectionBanner = true;
            HasBarcodeScanner = true;
            base.OnCreate(bundle);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            if (bundle == null)
            {
                var fragment = RetailItemSearchFragment.NewInstance(true);
                fragment.Arguments = Intent.Extras;
                var fragmentTx = SupportFragmentManager.BeginTransaction();
                fragmentTx.Replace(ContentId, fragment);
                fragmentTx.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
