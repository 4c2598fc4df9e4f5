/*
 * Hosts CashBackFragment with an up button, and when the user navigates up it finishes with
 * Result.Ok so the caller sees the same result as the fragment's finish button gives.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;
using Presentation.Utils;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

namespace Presentation.Activities.CashBack
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class CashBackActivity : PosActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            HasConnectionBanner = true;
            base.OnCreate(bundle);
            
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            
            // A non-null bundle means the activity is being recreated and the fragment manager
            // restores the existing fragment, so adding one again would duplicate it.
            if (bundle == null)
            {
                FragmentTransaction trx = this.SupportFragmentManager.BeginTransaction();
                trx.Replace(ContentId, CashBackFragment.NewInstance());
                trx.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Up sets Result.Ok and finishes, but still falls through to the base handler instead
            // of returning true.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                SetResult(Result.Ok);
                Finish();
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
