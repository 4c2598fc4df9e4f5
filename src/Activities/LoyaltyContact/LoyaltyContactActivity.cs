using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Presentation.Activities.Base;
using Presentation.Activities.RetailPos;
using Presentation.Utils;

namespace Presentation.Activities.LoyaltyContact
{
    [Activity(Label = "@string/LoyaltyContactTitle", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LoyaltyContactActivity : PosActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // Both flags are assigned before base.OnCreate so they are already in place while the
            // base activity sets itself up.
            HasConnectionBanner = true;
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // Only on first creation. After a restore, the fragment manager brings back the
            // existing fragment, and replacing it again would rebuild it for nothing.
            if (bundle == null)
            {
                var fragment = LoyaltyContactFragment.NewInstance();
                // The fragment gets the activity's launch extras unchanged as its arguments.
                fragment.Arguments = Intent.Extras;
                FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
                transaction.Replace(ContentId, fragment);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Back only closes this screen when there is no transaction or it has no loyalty contact.
        /// Otherwise it returns to RetailPosActivity, reusing the running instance.
        /// </summary>
        public override void OnBackPressed()
        {
            if (AppData.Transaction == null)
            {
                Finish();
                return;
            }
            if (AppData.Transaction.LoyaltyContact == null)
            {
                Finish();
                return;
            }

            var intent = new Intent();
            intent.SetClass(this, typeof(RetailPosActivity));
            intent.AddFlags(ActivityFlags.SingleTop); // If the activity is already at the top of the history stack, it is re-used, and onNewIntent() is called in the activity.
            intent.AddFlags(ActivityFlags.ClearTop); // If an instance of the activity exists in the current task, all activities above it are shut-down and the intent is delivered to the activity via onNewIntent().
            StartActivity(intent);

            Finish();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The up arrow behaves exactly like back, including the return to
                // RetailPosActivity.
                case Android.Resource.Id.Home:
                    {
                        OnBackPressed();
                        return true;
                    }
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
