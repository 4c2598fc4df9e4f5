/*
 * Drives the point-of-sale login screen. On each resume it configures the web service from saved
 * preferences and sends a first run to settings. Otherwise it runs the initial replication and
 * licence check once, then loads the terminal. The licence result decides whether the login button
 * and the canLogin flag are on. Login requires a known terminal and store, authenticates through
 * UserModel and on success opens the retail home screen. An Ok result from that screen, a DoLogin
 * argument or a new intent from the host activity launches the inventory package with the received
 * extras and finishes the activity.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Plugin.Settings;
using AndroidX.AppCompat.Content.Res;
using AndroidX.AppCompat.App;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Base.Setup.SpecialCase;
using LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Terminals;
using OmniService = LSRetail.Omni.Infrastructure.Data.Omniservice.Utils.Utils;
using LSRetail.Omni.Licence;
using Presentation.Activities.Base;
using Presentation.Activities.RetailHome;
using Presentation.Activities.Settings;
using Presentation.Dialogs;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using Presentation.Views;
using Android.Graphics.Drawables;

namespace Presentation.Activities.Login
{
    public class LoginFragment : Base.PosFragment, View.IOnClickListener, TextView.IOnEditorActionListener, IBroadcastObserver
    {
        /// <summary>
        /// OnActivityResult matches this code to recognise a result coming back from the retail
        /// home screen.
        /// </summary>
        const int RetailHomeActivityRequestcode = 1001;

        /// <summary>
        /// Checked by Login. It is set and cleared together with the button's Enabled state, so the
        /// keyboard Done path is blocked along with the button.
        /// </summary>
        bool canLogin = true;

        TerminalRepository terminalRepository;

        UserModel userModel;
        TransactionModel transactionModel;
        TerminalModel terminalModel;

        EditText userName;
        EditText password;
        TextView licence;

        ColoredButton loginButton;

        /// <summary>
        /// Saved to and restored from the instance state bundle under "HasInitialized";
        /// NetworkChangedAsync only replicates while it is true.
        /// </summary>
        bool hasInitialized;

        public static LoginFragment NewInstance()
        {
            return new LoginFragment();

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Keeps this fragment instance across recreation of the host activity; OnCreateView
            // still runs again and rebuilds the models and views below.
            RetainInstance = true;
            HasOptionsMenu = true;

            terminalRepository = new TerminalRepository();
            userModel = new UserModel(Activity, true);
            transactionModel = new TransactionModel(Activity, null);
            terminalModel = new TerminalModel(Activity);

            // Inflated with a null root, so no layout parameters from the container are applied to
            // the root view.
            var view = inflater.Inflate(Resource.Layout.fragment_login, null);

            userName = view.FindViewById<EditText>(Resource.Id.logindialog_username);
            password = view.FindViewById<EditText>(Resource.Id.logindialog_password);
            licence = view.FindViewById<TextView>(Resource.Id.login_licence_message);
            Drawable drawableUser = AppCompatResources.GetDrawable(Activity, Resource.Drawable.ic_contacts);
            Drawable drawablePassword = AppCompatResources.GetDrawable(Activity, Resource.Drawable.ic_lock);
            // The relative variant places the icon at the start edge, which is the left in
            // left-to-right layouts and the right in right-to-left ones.
            userName.SetCompoundDrawablesRelativeWithIntrinsicBounds(drawableUser, null, null, null);
            password.SetCompoundDrawablesRelativeWithIntrinsicBounds(drawablePassword, null, null, null);
            password.SetOnEditorActionListener(this);

            loginButton = view.FindViewById<ColoredButton>(Resource.Id.loginButton);
            loginButton.SetOnClickListener(this);

            // Without the key the field keeps its default of false.
            if (savedInstanceState != null && savedInstanceState.ContainsKey("HasInitialized"))
            {
                hasInitialized = savedInstanceState.GetBoolean("HasInitialized");
            }

            return view;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutBoolean("HasInitialized", hasInitialized);
        }

        /// <summary>
        /// Because this is async void, each await hands control back to the framework, so later
        /// lifecycle callbacks can run before replication and the licence check finish.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();
            (Activity as PosActivity)?.AddObserver(this);
            // Clears the stored staff login flag every time the login screen comes back to the
            // foreground.
            PreferenceUtils.Remove(Activity, "StaffLoggedIn");
            string url = PreferenceUtils.GetString(Activity, "Url", "http://commerce.example/commerceservice/appjson.svc");
            string lskey = PreferenceUtils.GetString(Activity, "LsKey", "");
            int timeout = PreferenceUtils.GetInt(Activity, "Timeout", 0);
            var application = Activity.Application as PosApplication;

            // Runs on every resume, so values edited in the settings screen are picked up when the
            // user returns. The timeout defaults to 0 and the language is fixed to "en".
            OmniService.InitWebService(DeviceUtils.GetDeviceId(Activity.ContentResolver), OmniService.AppType.POS, url, lskey, timeout, "en");

            // The first resume only records that settings were shown and opens settings in
            // first-time mode. Replication, the licence check and terminal loading wait for a
            // later resume.
            if (!PreferenceUtils.GetBool(Activity, "SettingsAreShown"))
            {
                PreferenceUtils.SetBool(Activity, "SettingsAreShown", true);
                Intent intent = new Intent();
                intent.SetClass(Activity, typeof(SettingsActivity));
                intent.PutExtra("FirstTimeConfig", true);
                StartActivity(intent);
            }
            else
            {
                // Once this shared flag is set, later resumes skip straight to loading the
                // terminal.
                if (!AppData.InitialReplicationDone)
                {
                    bool isFullReplicationDone = PreferenceUtils.GetBool(Activity, "FullReplicationDone");
                    // After an earlier full replication, the application call receives false and
                    // is not awaited. Without one, login is disabled first and the call receives
                    // true and is awaited, so the licence check runs only after it completes.
                    if (isFullReplicationDone)
                    {
                        application?.StartReplication(!isFullReplicationDone);
                    }
                    else
                    {
                        DisableLogin();
                        await application?.Replicate(!isFullReplicationDone);
                    }
                    // CheckLicence either re-enables login or keeps it disabled, depending on the
                    // licence status.
                    await CheckLicence();
                    AppData.InitialReplicationDone = true;
                }
                LoadTerminal();

                application?.StartReplicationTimer();

                // A DoLogin argument carries StaffId and Password. The fields are filled, Login
                // runs with loginFromInventory true, and the key is then removed so a later resume
                // does not log in again.
                if (Arguments != null && Arguments.ContainsKey("DoLogin"))
                {
                    userName.Text = Arguments.GetString("StaffId", string.Empty);
                    password.Text = Arguments.GetString("Password", string.Empty);
                    Login(true);
                    Arguments.Remove("DoLogin");
                }
            }
            // DoLogin can still be present here only when the first-run settings branch ran,
            // because the other branch removes the key; the arguments are then passed straight to
            // the inventory launch.
            if (Arguments != null && Arguments.ContainsKey("DoLogin"))
            {
                OpenInventoryWithUser(Arguments);
            }
        }

        public override void OnPause()
        {
            (Activity as PosActivity)?.RemoveObserver(this);
            base.OnPause();
        }

        /// <summary>
        /// An async void wrapper lets the menu handler start replication without awaiting it.
        /// </summary>
        async void StartReplication()
        {
            await Replicate();
        }

        async Task Replicate()
        {
            // Follows the same rule as OnResume: a full replication is requested until the
            // "FullReplicationDone" preference is true.
            bool isFullReplicationDone = PreferenceUtils.GetBool(Activity, "FullReplicationDone");
            await (Activity.Application as PosApplication).Replicate(!isFullReplicationDone);
            await CheckLicence();
            AppData.InitialReplicationDone = true;
        }

        void LoadTerminal()
        {
            var terminalId = PreferenceUtils.GetString(Activity, "TerminalId", "");
            // Uses the saved terminal id, which is empty when none was saved, and stores the
            // resolved terminal in AppData.Terminal.
            AppData.Terminal = terminalModel.GetTerminal(terminalId);
        }

        void DisableLogin()
        {
            // Posting to the UI thread lets this be called from any thread, and the button state
            // and canLogin always change together.
            Activity.RunOnUiThread(() =>
            {
                loginButton.Enabled = false;
                canLogin = false;
            });
        }

        void EnableLogin()
        {
            Activity.RunOnUiThread(() =>
            {
                loginButton.Enabled = true;
                canLogin = true;
            });
        }

        async Task CheckLicence()
        {
            // The progress dialog stays up through the whole registration and licence check and is
            // dismissed once the background task completes.
            PosProgressDialog dialog = new PosProgressDialog(Activity);
            dialog.SetMessage(GetString(Resource.String.dlg_message_checkinglicence));
            dialog.Show();
            // The network and licence calls run on a thread-pool thread; all view changes are
            // posted back through RunOnUiThread.
            await Task.Run(() =>
            {
                var terminalID = PreferenceUtils.GetString(Activity, "TerminalId", "");
                // first try activation if needed
                try
                {
                    // Registration is tried only while connected. Any exception from it is
                    // swallowed, so the licence check below still runs offline or after a failed
                    // registration.
                    if (AppData.NetworkManagerGetCurrent(Activity).IsConnected)
                    {
                        terminalRepository.Registration(terminalID, DeviceUtils.GetUniqueId(Activity.ContentResolver, terminalID), TerminalRepository.AppType.POS);
                    }
                }
                catch (Exception) { }

                // The terminal is reloaded here, after the registration attempt.
                AppData.Terminal = terminalModel.GetTerminal(terminalID);
                var licenceStatus = ServerLicence.IsValidLicense(DeviceUtils.GetUniqueId(Activity.ContentResolver, terminalID));
                Activity.RunOnUiThread(() =>
                {
                    // Activated hides the message and enables login. Expired and Blocked each show
                    // their message and disable login. Any other status falls back to the trial
                    // licence: while it is valid, login is enabled with a days-left message; once
                    // it has expired, login is disabled.
                    if (licenceStatus == ServerLicence.LicenceStatus.Activated)
                    {
                        licence.Visibility = ViewStates.Gone;
                        EnableLogin();
                    }
                    else if (licenceStatus == ServerLicence.LicenceStatus.Expired)
                    {
                        licence.Text = Resources.GetString(Resource.String.txt_activation_expired);
                        licence.Visibility = ViewStates.Visible;
                        DisableLogin();
                    }
                    else if (licenceStatus == ServerLicence.LicenceStatus.Blocked)
                    {
                        licence.Text = Resources.GetString(Resource.String.txt_activation_blocked);
                        licence.Visibility = ViewStates.Visible;
                        DisableLogin();
                    }
                    else
                    {
                        if (TrialLicence.IsValidTrialLicense())
                        {
                            // txt_trial_label is formatted with the remaining trial days as its
                            // single argument; for example, 12 days left inserts 12.
                            string expiresTrial = string.Format(GetString(Resource.String.txt_trial_label),
                                TrialLicence.TrialPeriodDaysLeft());
                            licence.Visibility = ViewStates.Visible;
                            licence.Text = expiresTrial;
                            EnableLogin();
                        }
                        else
                        {
                            licence.Text = GetString(Resource.String.txt_trial_expired);
                            licence.Visibility = ViewStates.Visible;
                            DisableLogin();
                        }
                    }
                });
            });
            dialog.Dismiss();
        }

        /// <summary>
        /// Acts only when the network becomes connected and hasInitialized is true. Replication and
        /// the licence check re-run, then the terminal is reloaded.
        /// </summary>
        protected override async void NetworkChangedAsync(bool isConnected)
        {
            base.NetworkChangedAsync(isConnected);
            if (isConnected && hasInitialized)
            {
                await Replicate();
                LoadTerminal();
            }
        }

        public bool OnEditorAction(TextView v, [GeneratedEnum] Android.Views.InputMethods.ImeAction actionId, KeyEvent e)
        {
            // Done on the password field triggers a login. Returning false leaves the action
            // unconsumed, so the system's default handling for Done still runs.
            if (v.Id == Resource.Id.logindialog_password && actionId == Android.Views.InputMethods.ImeAction.Done)
            {
                Login();
            }
            return false;
        }

        public void OnClick(View v)
        {
            // Perform action on click
            if (v.Id == Resource.Id.loginButton)
            {
                Login();
            }
        }

        /// <summary>
        /// loginFromInventory is true only on the DoLogin path from OnResume; it is passed through
        /// unchanged to UserModel.Login.
        /// </summary>
        async void Login(bool loginFromInventory = false)
        {
            var currentTerminal = AppData.TerminalGetCurrent(Activity);
            // A missing or Unknown terminal or store stops the login with an error dialog before
            // canLogin is even checked. The OK button only closes the dialog.
            if (currentTerminal == null || currentTerminal is UnknownTerminal || currentTerminal.Store == null || currentTerminal.Store is UnknownStore)
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                builder.SetMessage(Resource.String.error_logging_in);
                builder.SetPositiveButton(Resource.String.ok, (sender, args) => { return; });
                builder.Show();
                return;
            }

            if (!canLogin)
            {
                return;
            }
            userName.RequestFocus();
            PosProgressDialog loginDialog = new PosProgressDialog(Activity);
            loginDialog.SetMessage(GetString(Resource.String.dlg_message_loggingin));
            loginDialog.Show();
            // The call returns no success value; success is read back from the current terminal's
            // Staff, which must be non-null and not UnknownStaff.
            await userModel.Login(userName.Text, password.Text, loginFromInventory);
            if (AppData.TerminalGetCurrent(Activity).Staff != null && !(AppData.TerminalGetCurrent(Activity).Staff is UnknownStaff))
            {
                // Only when the saved accessory setting equals the enum value compared here is the
                // bundled monospace font copied into app storage. Its path is then saved under the
                // key below, and that path is empty if the copy failed.
                if (PreferenceUtils.GetInt(Activity, "SelectedExternalAccessory", 0) == (int)LSPay.Factory.Droid.ExternalAccessoryType.AltaPay)
                {
                    string path = ExtractFont("Font/RobotoMono-Medium.ttf");
                    PreferenceUtils.SetString(Activity, "AltaPayFontPath", path);
                }

                // The settings service connection is set up before the host activity is told about
                // the login.
                await AppData.SettingsService.InitConnection();

                var parent = Activity as PosActivity;
                if (parent != null)
                {
                    parent.LoggedIn();
                    parent.StartOfflineTimer();
                }
                // Both fields are cleared, so they are empty if this screen is shown again.
                userName.Text = string.Empty;
                password.Text = string.Empty;
                Intent intent = new Intent();
                intent.SetClass(Activity, typeof(RetailHomeActivity));
                // Started for a result, so OnActivityResult can react when the home screen
                // finishes with Ok under RetailHomeActivityRequestcode.
                StartActivityForResult(intent, RetailHomeActivityRequestcode);
            }
            // Dismissed whether or not the staff check succeeded.
            loginDialog.Dismiss();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.login_menu, menu);
            // The dashboard menu is added only when the inventory package is installed, a current
            // terminal exists and its SettingsActivityInventory flag is true; an unset flag counts
            // as true.
            if (AppUtils.IsPackageInstalled("lsretail.omni.inventory.android", Activity) && AppData.TerminalGetCurrent(Activity) != null && AppData.TerminalGetCurrent(Activity).Features.GetFlagBool(FeatureFlagName.SettingsActivityInventory, true))
            {
                inflater.Inflate(Resource.Menu.main_dashboard_menu, menu);
            }
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Download and the log item both break out to the base handler after acting; only
                // the settings and restart items return true directly.
                case Resource.Id.download_menu:
                    StartReplication();
                    break;
                case Resource.Id.main_dashboard_menu_settings:
                    OpenSettingsScreenAsync();
                    return true;
                case Resource.Id.login_menu_log:
                    var intent = new Intent();
                    intent.SetClass(Activity, typeof(Log.LogActivity));
                    StartActivity(intent);
                    break;
                // Launches the inventory package with ClearTop and SingleTop and finishes this
                // activity. A missing launch intent or any exception still consumes the item.
                case Resource.Id.mainmenu_restart_inventory:
                    PackageManager manager = Context.PackageManager;
                    try
                    {
                        Intent i = manager.GetLaunchIntentForPackage("lsretail.omni.inventory.android");
                        if (i == null)
                            return true;

                        i.AddFlags(ActivityFlags.ClearTop);
                        i.AddFlags(ActivityFlags.SingleTop);
                        StartActivity(i);

                        Activity.Finish();

                        return true;
                    }
                    catch (Exception)
                    {
                        return true;
                    }
            }
            return base.OnOptionsItemSelected(item);
        }

        public async void OpenSettingsScreenAsync()
        {
            // With no terminal or an empty SettingsActivityPin flag, settings opens directly.
            // Otherwise the PIN dialog must end Positive with text equal to the flag: with flag
            // "1234", entering "1234" opens settings, any other text shows the incorrect-PIN
            // alert, and Cancel does nothing.
            if (AppData.TerminalGetCurrent(Activity) == null || string.IsNullOrEmpty(AppData.TerminalGetCurrent(Activity).Features.GetFlagString(FeatureFlagName.SettingsActivityPin, string.Empty)))
            {
                Intent intent = new Intent();
                intent.SetClass(Activity, typeof(SettingsActivity));
                StartActivity(intent);
            }
            else
            {
                EditTextDialog dialog = new EditTextDialog(Activity);
                dialog.SetTitle(Resource.String.dlg_title_settings_pincode);
                dialog.SetPositiveButton(Resource.String.ok);
                dialog.SetNegativeButton(Resource.String.cancel);
                if (await dialog.Show() == LSRetail.Omni.GUIExtensions.Android.Dialog.AsyncDialog.PosDialogResult.Positive)
                {
                    if (dialog.EditText.Text == AppData.TerminalGetCurrent(Activity).Features.GetFlagString(FeatureFlagName.SettingsActivityPin, string.Empty))
                    {
                        Intent intent = new Intent();
                        intent.SetClass(Activity, typeof(SettingsActivity));
                        StartActivity(intent);
                    }
                    else
                    {
                        AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                        builder.SetMessage(Resource.String.dlg_incorrect_pincode);
                        builder.SetPositiveButton(Resource.String.ok, (sender, args) => { return; });
                        builder.Show();
                    }
                }
            }
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only an Ok result for the retail home request continues; every other result returns
            // here.
            if (resultCode != (int)Android.App.Result.Ok) return;

            if (requestCode != RetailHomeActivityRequestcode) return;

            //on valid coming back from homeactivity - Open Inventory app
            var manager = Context.PackageManager;
            try
            {
                var i = manager.GetLaunchIntentForPackage("lsretail.omni.inventory.android");
                if (i == null)
                    return;

                i.AddFlags(ActivityFlags.ClearTop);
                i.AddFlags(ActivityFlags.SingleTop);
                // Extras returned by the retail home screen are forwarded to the inventory
                // package.
                i.PutExtras(data.Extras);
                StartActivity(i);

                Activity.Finish();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Performs the same launch as OnActivityResult, but with a caller-supplied bundle.
        /// LoginActivity.OnNewIntent and OnResume call it. Any exception is caught and this
        /// activity stays open.
        /// </summary>
        public void OpenInventoryWithUser(Bundle data)
        {
            var manager = Context.PackageManager;
            try
            {
                var i = manager.GetLaunchIntentForPackage("lsretail.omni.inventory.android");
                if (i == null)
                    return;

                i.AddFlags(ActivityFlags.ClearTop);
                i.AddFlags(ActivityFlags.SingleTop);
                i.PutExtras(data);
                StartActivity(i);

                Activity.Finish();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies an asset into private storage and returns the written file's path, or an empty
        /// string when reading or writing fails. For "Font/RobotoMono-Medium.ttf", index is 4,
        /// filename becomes "RobotoMono-Medium.ttf" and folder becomes "Font".
        /// </summary>
        private string ExtractFont(string name)
        {
            string absolutePath = string.Empty;
            var data = ReadAsset(name);
            if (data != null)
            {
                int index = name.LastIndexOf("/");
                string filename = name;
                string folder = null;
                if (index != -1)
                {
                    filename = name.Substring((index + 1), (name.Length - (index + 1)));
                    folder = name.Substring(0, index);

                }
                // A nonzero result means the write failed, and the path is blanked so callers see
                // a path only for a file that was fully written.
                int result = WriteInInternalMemory(filename, folder, data, out absolutePath);
                if (result != 0)
                {
                    absolutePath = string.Empty;
                }
            }
            return absolutePath;
        }

        /// <summary>
        /// Returns 0 on success and -1 otherwise. absolutePath is set as soon as the target file is
        /// built, even if the write then fails.
        /// </summary>
        private int WriteInInternalMemory(string name, string folder, byte[] data, out String absolutePath)
        {
            absolutePath = String.Empty;
            Java.IO.FileOutputStream fos = null;
            int result = -1;
            if (name == null)
            {
                return result;
            }
            Java.IO.File directory;
            Java.IO.File file = null;
            if (folder != null &&
                !Android.Text.TextUtils.IsEmpty(folder))
            {
                // With a folder, Context.GetDir returns a private app directory, which Android
                // names with an "app_" prefix. Without a folder, the file goes directly into
                // FilesDir.
                directory = Activity.GetDir(folder, Android.Content.FileCreationMode.Private);
                if (!directory.Exists())
                {
                    directory.Mkdirs();
                }
                file = new Java.IO.File(directory, name);
            }
            else
            {
                file = new Java.IO.File(Activity.FilesDir.AbsolutePath + Java.IO.File.Separator + name);
            }
            absolutePath = file.AbsolutePath;
            try
            {
                fos = new Java.IO.FileOutputStream(file);
                fos.Write(data);
                fos.Flush();
                result = 0;
            }
            catch (Java.IO.FileNotFoundException e)
            { }
            catch (Java.IO.IOException e)
            { }
            finally
            {
                // The stream is closed in finally whenever it was opened, and errors from closing
                // are ignored.
                if (null != fos)
                {
                    try
                    {
                        fos.Close();
                    }
                    catch (Java.IO.IOException e)
                    { }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the asset's bytes, or null for a null name or any failure while opening or
        /// reading it.
        /// </summary>
        private byte[] ReadAsset(string name)
        {
            byte[] buffer = null;
            byte[] header = new byte[4];
            if (name == null)
            {
                return null;
            }
            try
            {
                var asset = Activity.Assets.Open(name);
                if (asset != null)
                {
                    using (var binaryReader = new System.IO.StreamReader(asset))
                    {
                        using (var ms = new System.IO.MemoryStream())
                        {
                            // Copies the raw bytes from the underlying stream; the StreamReader is
                            // used only for its BaseStream and for disposal.
                            binaryReader.BaseStream.CopyTo(ms);
                            buffer = ms.ToArray();
                        }
                    }
                }
            }
            catch (Exception e)
            {
            }
            return buffer;
        }
    }
}
