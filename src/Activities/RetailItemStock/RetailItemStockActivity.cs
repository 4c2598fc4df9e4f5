/*
 * Shows stock levels for a retail item: on first creation it places a RetailItemStockFragment in
 * the content area, with the launching intent's extras as its arguments, and the Up button closes
 * the activity.
 */
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Presentation.Activities.Base;

namespace Presentation.Activities.RetailItemStock
{
    [Android.App.Activity(ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
    public class RetailItemStockActivity : PosActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            HasConnectionBanner = true;
            base.OnCreate(bundle);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // Only on first creation; after recreation the fragment manager has already restored
            // the fragment.
            if (bundle == null)
            {
                RetailItemStockFragment fragment = RetailItemStockFragment.NewInstance();
                fragment.Arguments = Intent.Extras;

                FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
                transaction.Replace(ContentId, fragment);
                transaction.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
