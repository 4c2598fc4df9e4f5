/*
 * Shows the PLU menu screen. On first creation it puts a PluMenuFragment in the content area, and
 * the up arrow closes the activity.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;


namespace Presentation.Activities.PluMenu
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class PluMenuActivity : PosActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            this.HasConnectionBanner = true;
            base.OnCreate(bundle);
            this.Title = GetString(Resource.String.PluMenu);
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            
            // A non-null bundle means the activity is being recreated and the fragment manager
            // restores the fragment it had, so adding one again would stack a duplicate.
            if (bundle == null)
            {
                var trans = this.SupportFragmentManager.BeginTransaction();
                trans.Replace(this.ContentId, PluMenuFragment.NewInstance());
                trans.Commit();
            }

        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    this.Finish();
                    break;
            }

            // Home still goes on to the base handler, so the base result is returned even after
            // Finish.
            return base.OnOptionsItemSelected(item);
        }
    }
}
