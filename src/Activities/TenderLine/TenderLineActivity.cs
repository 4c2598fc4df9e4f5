/*
 * Shows the tender-line screen by placing a single TenderLineFragment in the content area of a
 * PosActivity, with a blue card background and an up button that closes the activity. The
 * activity's intent extras are passed on unchanged as the fragment's arguments.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Presentation.Activities.Base;

namespace Presentation.Activities.TenderLine
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class TenderLineActivity : PosActivity
    {
        protected override int WindowBackgroundColor
        {
            get
            {
                return Resource.Color.bg_card_blue;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            HasConnectionBanner = true;
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // A non-null bundle means the activity is being recreated, and the fragment manager
            // restores the existing fragment itself. Adding a new one only on first creation keeps
            // a second copy from stacking on top.
            if (bundle == null)
            {
                TenderLineFragment fragment = TenderLineFragment.NewInstance();
                fragment.Arguments = Intent.Extras;
                FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
                transaction.Replace(ContentId, fragment);
                transaction.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Up closes this screen instead of navigating to a parent activity, and the base
                // handler still runs afterwards.
                this.Finish();
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
