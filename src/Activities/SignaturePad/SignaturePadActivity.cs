/*
 * Hosts the signature pad screen. On a fresh start it places the signature fragment into the
 * content area, keeps the screen in landscape and ignores back presses, so the fragment's OK
 * button is what finishes it.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Presentation.Activities.Base;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Presentation.Activities.SignaturePad
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class SignaturePadActivity : PosActivity
    {
        public override bool IsTablet => false;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // bundle is null only on first creation; after recreation the fragment manager
            // restores the existing fragment, so it is added only once.
            if (bundle == null)
            {
                var transaction = SupportFragmentManager.BeginTransaction();
                transaction.Replace(ContentId, SignaturePadFragment.NewInstance());
                transaction.Commit();
            }
        }

        /// <summary>
        /// Empty override swallows back presses, so the user cannot leave with the back key.
        /// </summary>
        public override void OnBackPressed()
        {
        }

        protected override void SetStartingOrientation()
        {
            RequestedOrientation = ScreenOrientation.Landscape;
        }
    }
}
