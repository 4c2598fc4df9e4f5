/*
 * Shows a logo splash while making sure the database tables exist, a locale is set and runtime
 * permissions are granted, then hands over to LoginActivity. The flow starts once per visit
 * through the initialized flag in OnResume. CheckPermissions either requests all four permissions
 * at once or lets GoToLogin run. The permission result either retries that path or shows a dialog
 * that closes the app or opens its settings page. GoToLogin waits two seconds, makes sure a
 * replication GUID is stored, forwards the launch extras and finishes the splash.
 */
using Android.App;
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Views;
using Android.Widget;
using Android.Content;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;
using Presentation.Activities.Login;
using System.Threading.Tasks;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using AndroidX.Core.Content;
using AndroidX.Core.App;
using Android.Net;
using System;

namespace Presentation.Activities.Base
{
    [Activity(MainLauncher = true, Theme = "@style/ApplicationThemeNoActionBar")]
    public class PosSplashActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            DB.CreateTables(string.Empty);

            // A default language is applied only when none is stored, and before base.OnCreate and
            // before any view is built here.
            if (!LocaleUtils.IsLanguageSet(this))
            {
                LocaleUtils.SetLocale(this, LocaleUtils.DefaultLanguage.Code);
            }
            base.OnCreate(bundle);

            var layout = new FrameLayout(this);
            layout.LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            layout.SetBackgroundResource(Resource.Color.white);
            var logo = new ImageView(this);
            var pad = Resources.GetDimensionPixelSize(Resource.Dimension.pos_size_padding);
            var parameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            parameters.Gravity = Android.Views.GravityFlags.Center;
            // The bottom margin is eight times the padding, which lifts the centred logo above the
            // middle. With 16 px padding, the bottom margin is 128 px against 16 px on the other
            // sides.
            parameters.SetMargins(pad, pad, pad, pad * 8);
            logo.LayoutParameters = parameters;
            logo.SetImageResource(Resource.Mipmap.logo);
            layout.AddView(logo);
            SetContentView(layout);
        }

        /// <summary>
        /// Stops OnResume from restarting the flow each time a permission dialog pauses and resumes
        /// the activity. It is cleared before the user is sent to the settings page, so the check
        /// runs again on return.
        /// </summary>
        private bool initialized;

        protected override void OnResume()
        {
            base.OnResume();
            if (!initialized)
            {
                initialized = true;
                if(CheckPermissions())
                    GoToLogin(true);
            }
        }

        private async void GoToLogin(bool delay)
        {
            try
            {
                // Table creation is tried again here and any exception is ignored, so navigation
                // continues even if it fails.
                DB.CreateTables(string.Empty);
            }
            catch (Exception) { }
            if (delay)
            {
                await Task.Delay(2000);
            }
            // Keeps the first generated GUID: a new one is written only when the preference is
            // missing or empty.
            if (string.IsNullOrEmpty(PreferenceUtils.GetString(this, "ReplicationGuid", string.Empty)))
            {
                PreferenceUtils.SetString(this, "ReplicationGuid", Guid.NewGuid().ToString());
            }
            var intent = new Intent();
            intent.SetClass(this, typeof(LoginActivity));
            // Launch extras are passed on to LoginActivity, so data the app was started with is
            // not lost.
            if (Intent.Extras != null)
            {
                intent.PutExtras(Intent.Extras);
            }
            StartActivity(intent);
            // Finishing removes the splash from the back stack.
            Finish();
        }

        private bool CheckPermissions()
        {
            // If any one of the four permissions is missing, all four are requested with request
            // code 0 and this returns false. The answer comes back through
            // OnRequestPermissionsResult.
            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) != Android.Content.PM.Permission.Granted ||
                ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ReadExternalStorage) != Android.Content.PM.Permission.Granted ||
                ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ReadPhoneState) != Android.Content.PM.Permission.Granted ||
                ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted)
            {
                ActivityCompat.RequestPermissions(this,
                    new String[] { Android.Manifest.Permission.Camera, Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.ReadPhoneState, Android.Manifest.Permission.WriteExternalStorage }, 0);
                return false;
            }

            return true;
        }

        public override
            void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // An empty result array means the request was interrupted, so nothing happens and the
            // splash stays up.
            if (grantResults.Length == 0)
            {
                return;
            }

            for (int i = 0; i < grantResults.Length; i++)
            {
                if (grantResults[i] == Android.Content.PM.Permission.Denied)
                {
                    // When a rationale may be shown, the user can still be asked again, but this
                    // dialog's button just closes the app. Otherwise Android will no longer
                    // prompt, so the button opens the app's settings page instead.
                    if (ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[i]))
                    {
                        var alertPermissions = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        alertPermissions.SetMessage(Resource.String.permissions_message_explanation_neg);
                        alertPermissions.SetPositiveButton(Resource.String.dialog_close, (sender, args) =>
                        {
                            Finish();
                        });
                        alertPermissions.Show();
                    }
                    else
                    {
                        var alertPermissions = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        alertPermissions.SetMessage(GetString(Resource.String.permissions_message_explanation_neg) + System.Environment.NewLine + GetString(Resource.String.permissions_settings_explanation_neg));
                        alertPermissions.SetPositiveButton(Resource.String.dialog_close, (sender, args) =>
                        {
                            Intent intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings);
                            Android.Net.Uri uri = Android.Net.Uri.FromParts("package", PackageName, null);
                            intent.SetData(uri);
                            StartActivityForResult(intent, 1);
                            initialized = false;
                        });
                        alertPermissions.Show();
                    }
                    // Only the first denied permission produces a dialog.
                    return;
                }
            }
            // Only reached when nothing was denied; permissions are checked again before the login
            // screen opens.
            if (CheckPermissions())
                GoToLogin(true);
        }
    }
}
