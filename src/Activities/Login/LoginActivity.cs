/*
 * Hosts the login screen. On a fresh start it creates a LoginFragment, hands it the launching
 * intent's extras as arguments and adds it under a fixed tag. Orientation and screen-size changes
 * are declared as handled, so the activity is not recreated for them. A later intent delivered to
 * the running activity is passed to that tagged fragment, which forwards the intent's extras to
 * the inventory launch.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidX.Fragment.App;
using Presentation.Activities.Base;

namespace Presentation.Activities.Login
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LoginActivity : PosActivity
    {
        const string LoginFragmentTag = "LoginFragmentTag";

        protected override int WindowBackgroundColor => Resource.Color.background_light;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (bundle == null)
            {
                var loginFragment = LoginFragment.NewInstance();
                loginFragment.Arguments = Intent.Extras;
                var ft = SupportFragmentManager.BeginTransaction();
                ft.Replace(ContentId, loginFragment, LoginFragmentTag);
                ft.Commit();
            }
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            // The lookup by tag finds the fragment added in OnCreate; if none is attached, the new
            // intent is ignored.
            var fragment = SupportFragmentManager.FindFragmentByTag(LoginFragmentTag) as LoginFragment;
            if (fragment != null)
            {
                fragment.OpenInventoryWithUser(intent.Extras);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }
    }
}
