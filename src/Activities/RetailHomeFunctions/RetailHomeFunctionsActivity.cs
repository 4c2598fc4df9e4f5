/*
 * Shows the retail home functions screen. On first creation it places a
 * RetailHomeFunctionsFragment in the content area, and the up arrow closes the activity.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;

namespace Presentation.Activities.RetailHomeFunctions
{
    [Activity(Label = "@string/RetailHomeFunctionsTitle")]
    public class RetailHomeFunctionsActivity : PosActivity
    {
        /// <summary>
        /// Returns a color resource id for the base class, not a resolved color value.
        /// </summary>
        protected override int WindowBackgroundColor
        {
            get { return Resource.Color.WindowBackround; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            this.HasConnectionBanner = true;
            base.OnCreate(bundle);
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // On recreation the fragment manager restores the fragment, so it is added only when
            // there is no saved state.
            if (bundle == null)
            {
                var trans = this.SupportFragmentManager.BeginTransaction();
                trans.Replace(this.ContentId, new RetailHomeFunctionsFragment());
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

            return base.OnOptionsItemSelected(item);
        }
    }
}
