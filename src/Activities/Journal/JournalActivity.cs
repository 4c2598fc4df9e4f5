/*
 * Hosts the transaction journal screen. It turns on the connection banner before base creation and
 * shows the up arrow. On a fresh start only, it places a JournalFragment in the content container;
 * a recreated activity keeps the fragment the framework restores rather than adding a second one.
 * The home/up item is routed to back navigation.
 */
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Presentation.Activities.Base;

namespace Presentation.Activities.Journal
{
    [Activity]
    public class JournalActivity : PosActivity
    {
        protected override int WindowBackgroundColor => Resource.Color.background_light;

        protected override void OnCreate(Bundle bundle)
        {
            HasConnectionBanner = true;
            base.OnCreate(bundle);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            if (bundle == null)
            {
                var ft = SupportFragmentManager.BeginTransaction();
                ft.Replace(ContentId, new JournalFragment());
                ft.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
