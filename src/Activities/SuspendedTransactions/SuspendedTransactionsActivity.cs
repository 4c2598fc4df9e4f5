/*
 * Shows the suspended-transactions list in an activity with a connection banner, a localized title
 * and an up arrow. On a fresh start it puts the list fragment into the content area. The up arrow
 * simply finishes the activity.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;
using Presentation.Activities.RetailPos;

namespace Presentation.Activities.SuspendedTransactions
{
    [Activity(Label = "SuspendedTransactionsActivity",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class SuspendedTransactionsActivity : PosActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            this.HasConnectionBanner = true;
            base.OnCreate(bundle);
            Title = GetString(Resource.String.suspended_transactions);
            // Shows the up arrow; its taps arrive in OnOptionsItemSelected as
            // Android.Resource.Id.Home.
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // A null bundle means first creation; on recreation the restored fragment is kept
            // instead of being replaced.
            if (bundle == null)
            {
                var transaction = SupportFragmentManager.BeginTransaction();
                transaction.Replace(ContentId, SuspendedTransactionsFragment.NewInstance());
                transaction.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The home/up item finishes this activity rather than navigating to a parent. The base
            // handler still runs afterwards for every item, including home.
            if(item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
