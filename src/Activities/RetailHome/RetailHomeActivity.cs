/*
 * Hosts the retail home screen and owns logging off from it. On first creation it puts the home
 * fragment into the content area. The back button, the toolbar up arrow and an incoming intent
 * carrying a Logoff extra all lead into Logoff. Logoff asks for confirmation when told to.
 * LogoffUser then ends the session, clears app data and returns to the login activity, optionally
 * handing on the current staff member's credentials.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using LSRetail.Omni.Domain.DataModel.Pos.BackOffice;
using Presentation.Activities.Base;
using Presentation.Activities.Login;
using Presentation.Utils;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using LSRetail.Omni.Domain.DataModel.Base.Setup;

namespace Presentation.Activities.RetailHome
{
    /// <summary>
    /// Orientation and screen size changes are declared as handled by the activity, so rotating
    /// does not recreate it.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class RetailHomeActivity : PosActivity
    {
        const string RetailHomeFragmentTag = "RetailHomeFragmentTag";
        protected override int WindowBackgroundColor => Resource.Color.background_material_light;

        protected override void OnCreate(Bundle bundle)
        {
            HasConnectionBanner = true;
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.back_pos);

            // A null bundle means first creation. On recreation the fragment manager restores the
            // fragment with its state, and replacing it here would discard that.
            if (bundle == null)
            {
                FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
                transaction.Replace(ContentId, RetailHomeFragment.NewInstance(), RetailHomeFragmentTag);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Runs when the existing instance receives a new intent instead of a new activity being
        /// started. A Logoff extra of any value logs off at once, without the dialog.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            if (intent.Extras != null)
            {
                if (intent.Extras.ContainsKey("Logoff"))
                {
                    Logoff(false, false);
                }
            }
        }

        /// <summary>
        /// async void, so callers get control back before the dialog is answered. Only a positive
        /// click reaches LogoffUser; cancelling leaves the session untouched.
        /// </summary>
        public async void Logoff(bool returnUser = false, bool showConfirmation = true)
        {
            if (showConfirmation)
            {
                AsyncDialog.PosDialogResult result = await new AsyncDialog(this)
                              .SetMessage(Resource.String.retail_home_logoff_confirm)
                              .SetPositiveButton(Resource.String.retail_home_logoff)
                              .SetNegativeButton(Resource.String.common_cancel)
                              .Show();
                if (result == AsyncDialog.PosDialogResult.PositiveClick)
                {
                    LogoffUser(returnUser);
                }
            }
            else
            {
                LogoffUser(returnUser);
            }
        }

        private async void LogoffUser(bool returnUser = false)
        {
            LoggedOff();
            StopOfflineTimer();
            await AppData.SettingsService.TerminateConnection();
            AppData.Clear();
            // Starts from a copy of this activity's own intent, so its extras carry over to the
            // login screen.
            Intent intent = new Intent(Intent);
            if (returnUser)
            {
                Staff staff = Utils.AppData.TerminalGetCurrent(this).Staff;
                intent.PutExtra("DoLogin", true);
                intent.PutExtra("StaffId", staff.Id);
                intent.PutExtra("Password", staff.Password);
                SetResult(Result.Ok, intent);
            }
            intent.SetClass(this, typeof(LoginActivity));
            // ClearTop with SingleTop reuses a login activity already in the task and removes
            // everything above it, instead of stacking a new instance.
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            StartActivity(intent);
            Finish();
        }

        public override void OnBackPressed()
        {
            Logoff(false, true);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Logoff(false, true);
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
