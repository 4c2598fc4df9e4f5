/*
 * Shows the cross-sell list for one retail item. On first creation it gives its own intent extras,
 * which carry the item id and description, to a new cross-sell fragment as that fragment's
 * arguments. The toolbar up arrow finishes the activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;

namespace Presentation.Activities.RetailItemCrossSell
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class RetailItemCrossSellActivity : PosActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            HasConnectionBanner = true;
            base.OnCreate(bundle);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // Only on first creation; after recreation the fragment manager restores the fragment.
            if (bundle == null)
            {
                var fragment = RetailItemCrossSellFragment.NewInstance();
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
