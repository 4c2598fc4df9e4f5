/*
 * Hosts the variant picker. It sets a connection banner and a light grey window background, and on
 * first creation only places a SelectVariantFragment whose arguments are this activity's intent
 * extras.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using Presentation.Activities.Base;
using Presentation.Adapters;
using Presentation.Models;
using static Presentation.Utils.Utils;

namespace Presentation.Activities.SelectVariant
{
    /// <summary>
    /// An activity to display all variants of an item and allow the user to select one.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class SelectVariantActivity : PosActivity
    {
        /// <summary>
        /// Window background colour used by the base activity.
        /// </summary>
        protected override int WindowBackgroundColor { get { return Resource.Color.gray_lightest; } }

        protected override void OnCreate(Bundle bundle)
        {
            HasConnectionBanner = true;
            base.OnCreate(bundle);
            if (bundle == null)
            {
                SelectVariantFragment fragment = SelectVariantFragment.NewInstance();
                // Passing the extras through is how the fragment receives RetailItemId,
                // RetailItemQty and the optional VariantMode.
                fragment.Arguments = Intent.Extras;
                var ft = SupportFragmentManager.BeginTransaction();
                ft.Replace(ContentId, fragment);
                ft.Commit();
            }
        }
    }
}
