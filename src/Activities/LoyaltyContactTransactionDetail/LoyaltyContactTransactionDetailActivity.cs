/*
 * Hosts the loyalty contact transaction detail screen by placing a detail fragment in the base
 * activity's content area and passing it the launching intent's extras. The action bar's Up button
 * closes the activity.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Presentation.Activities.Base;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;

namespace Presentation.Activities.LoyaltyContactTransactionDetail
{
	[Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LoyaltyContactTransactionDetailActivity : PosActivity
    {
        /// <summary>
        /// HasConnectionBanner is assigned before base.OnCreate, so it is already set when the base
        /// class's creation code runs.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            HasConnectionBanner = true;
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // A null bundle means a first launch; after recreation the fragment manager restores
            // the existing fragment, so adding another here would stack a duplicate.
            if(bundle == null)
            {
                LoyaltyContactTransactionDetailFragment fragment = LoyaltyContactTransactionDetailFragment.NewInstance();
                // The detail fragment reads everything it needs from the intent extras handed over
                // as its Arguments.
                fragment.Arguments = Intent.Extras;
                FragmentTransaction fragmentTransaction = SupportFragmentManager.BeginTransaction();
                fragmentTransaction.Replace(ContentId, fragment);
                fragmentTransaction.Commit();
            }
        }

        protected override int WindowBackgroundColor => Resource.Color.white;

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Up finishes the activity, but the call still falls through to the base handler and
            // returns its result.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
