/*
 * Hosts the list of offline-stored transactions by placing an OfflineTransactionFragment in the
 * content area on first creation. Up is routed through OnBackPressed and reported as handled.
 */
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Presentation.Activities.Base;

namespace Presentation.Activities.OfflineTransactions
{
    [Activity]
    public class OfflineTransactionActivity : PosActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // HasConnectionBanner is assigned before base.OnCreate, so it is already set when the
            // base class's creation code runs.
            HasConnectionBanner = true;
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // A null bundle means a first launch; on recreation the restored fragment is reused
            // instead of being added again.
            if(bundle == null)
            {
                FragmentTransaction fragmentTransaction = SupportFragmentManager.BeginTransaction();
                fragmentTransaction.Replace(ContentId, new OfflineTransactionFragment());
                fragmentTransaction.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if(item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();

                // Returning true stops the base handler from also processing Up.
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
