/*
 * Covers start-up, login, log-off, hints, settings and the log screen by driving the app through
 * Driver and asserting on text dumps of each screen. Some tests reach into the running app
 * directly. Private timers on PosApplication are fetched by reflection and set to fire once after
 * 200 ms, so replication or auto log-off happens within the test. A second SQLite connection holds
 * a read transaction open so that writes fail. Configuration and log files are written and checked
 * under Driver.DataFolder.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Runtime;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Items;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Log;
using Presentation.Activities.Base;
using Presentation.Activities.Log;
using Presentation.Activities.Login;
using Presentation.Activities.RetailHome;
using Presentation.Activities.RetailPos;
using Presentation.Utils;
using SQLite;
using Xunit;

namespace Presentation.Tests.Jobs
{
    // Jobs 2, 4-7 and 59-68: start-up, login, log-off, hints, settings and the log (jobs 1 and 3: StartJobTests).
    public class StartupSettingsJobTests : JobTest
    {
        // The login screen's settings item, then the PIN of the back office's terminal.
        private static string OpenSettings(string pin = "1234")
        {
            // Opens the settings item, enters the PIN in its dialog and confirms. With a wrong
            // PIN, the returned screen holds the error dialog instead of the settings.
            Driver.Menu("main_dashboard_menu_settings");
            Driver.Type("paxSettingValue", pin);
            Driver.DialogButton("positive");
            return Driver.Screen();
        }

        [Fact]
        public void DownloadDataFromTheLoginMenuReplicatesAgainAndFailsOffline()
        {
            StartToLogin();
            Driver.Network(false);
            Driver.Menu("download_menu");
            // Offline, the download menu ends in a failure dialog.
            Assert.Contains("dialog: \"Data update failed.\"", Driver.Screen());
            Driver.DialogButton("positive");
            Driver.Network(true);
            using (var other = new SQLiteConnection(SqliteHelper.DatabaseFilePath))
            {
                // another connection reading the store holds off every write, the log's too
                other.BeginTransaction();
                // The SELECT makes the deferred transaction actually take its read lock, so the
                // download that follows cannot write.
                other.ExecuteScalar<int>("SELECT COUNT(*) FROM sqlite_master");
                Driver.Menu("download_menu");
                Assert.Contains("dialog: \"Data update failed.\"", Driver.Screen());
                Driver.DialogButton("positive");
                // Rolling back releases the lock, so the next download succeeds and returns to the
                // expired-trial login screen.
                other.Rollback();
            }
            Driver.Menu("download_menu");
            Assert.Contains("The trial period has expired.", Driver.Screen());
            // the update timer, after the full replication, runs a delta one
            var timer = (System.Timers.Timer)typeof(PosApplication).GetField("replicationTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Android.App.Application.Context);
            timer.AutoReset = false;
            timer.Interval = 200;
            // Polls up to 300 times at 100 ms each, about 30 s, until three Replication finished
            // entries are in the log.
            for (int i = 0; i < 300 && new LogRepository().GetAll().Count(x => x.Message.StartsWith("Replication finished")) < 3; i++)
            {
                Driver.Wait(100);
            }
            // Then waits for any run still in progress to end, so the log shown next is complete.
            while (AppData.IsReplicating)
            {
                Driver.Wait(100);
            }
            Driver.Menu("login_menu_log");
            Driver.Tap("viewpager", 1);
            string updates = Driver.Screen();
            Assert.Equal(3, Regex.Matches(updates, "Replication finished").Count);
            // Regex.Match takes the first started entry in the dump, and it must be a delta run.
            Assert.Equal("Delta replication started", Regex.Match(updates, "(Full|Delta) replication started").Value);
        }

        [Fact]
        public void LoginScreenRefusesStaffWhileTheUserModelLogsInToHome()
        {
            StartToLogin();
            Driver.Type("logindialog_username", "101");
            Driver.Type("logindialog_password", "1111");
            Driver.ImeDone("logindialog_password");
            // Typed credentials do not enable the button while the trial has expired.
            Assert.Contains("loginButton ColoredButton \"Log in\" [disabled]", Driver.Screen());
            // StaffLogin fails for 101 with 1111. It succeeds for 901 with 9999, after which the
            // home screen opens with Start sale.
            StaffLogin("101", "1111");
            Assert.Contains("dialog: \"Login failed.\"", Driver.Screen());
            Driver.DialogButton("positive");
            StaffLogin("901", "9999");
            Driver.StartActivity(typeof(RetailHomeActivity));
            string home = Driver.Screen();
            Assert.Contains("activity: RetailHomeActivity", home);
            Assert.Contains("nextButton ColoredButton \"Start sale\"", home);
        }

        [Fact]
        public void HandOverFromTheInventoryAppWithoutItStaysOnLogin()
        {
            var intent = new Intent();
            intent.SetClass(Android.App.Application.Context, typeof(PosSplashActivity));
            intent.PutExtra("DoLogin", true);
            intent.PutExtra("StaffId", "101");
            intent.PutExtra("Password", "1234");
            // Starts the splash with DoLogin and staff credentials in the extras.
            Driver.StartActivity(intent);
            Driver.Back();
            // The app stops at login with the staff id filled in, since the trial has expired.
            string login = Driver.Screen();
            Assert.Contains("logindialog_username EditText \"101\"", login);
            Assert.Contains("The trial period has expired.", login);
            intent.SetClass(Android.App.Application.Context, typeof(LoginActivity));
            // Sending the same intent to LoginActivity with ClearTop and SingleTop still ends on
            // the login screen.
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            Driver.StartActivity(intent);
            Assert.Contains("activity: LoginActivity", Driver.Screen());
        }

        [Fact]
        public void LogOffByHandAndByTheTimerWhichKeepsTheOpenSale()
        {
            LogIn(typeof(RetailHomeActivity));
            Driver.Back();
            // The dialog raised by Back on home is declined, so home stays open for the menu's
            // log-off prompt.
            Driver.DialogButton("negative");
            Driver.Menu("home");
            Assert.Contains("dialog: \"Log off now?\"", Driver.Screen());
            Driver.DialogButton("positive");
            Assert.Contains("activity: LoginActivity", Driver.Screen());

            StaffLogin("101", "1234");
            Driver.StartActivity(typeof(RetailHomeActivity));
            Driver.Tap("nextButton");
            Driver.Scan("5000000400102");
            // LoggedIn() is called on the current activity before the private autoLogoffTimer is
            // shortened to a single 200 ms shot. The 1 s wait gives it time to return the app to
            // login.
            Driver.Run(() => ((PosActivity)Driver.CurrentActivity).LoggedIn());
            var timer = (System.Timers.Timer)typeof(PosApplication).GetField("autoLogoffTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Android.App.Application.Context);
            timer.AutoReset = false;
            timer.Interval = 200;
            Driver.Wait(1000);
            Assert.Contains("activity: LoginActivity", Driver.Screen());
            StaffLogin("101", "1234");
            Driver.StartActivity(typeof(RetailHomeActivity));
            // After logging in again, the open sale is still there with the scanned item.
            Assert.Contains("item_name \"Espresso beans 1 kg\"", Driver.Screen());
        }

        [Fact]
        public void HintsShowOnTheSaleAndAreClearedAndResetFromHome()
        {
            Assert.Contains("hint: Data update", LogIn(typeof(RetailPosActivity)));
            Driver.Back();
            // Clearing hints from home hides them on the next sale.
            Driver.Menu("action_clearHint");
            Driver.Tap("nextButton");
            Assert.DoesNotContain("hint:", Driver.Screen());
            Driver.Back();
            Driver.Menu("action_resetHint");
            Driver.Tap("nextButton");
            // Resetting brings the hint back, and it shows again on a later sale.
            Assert.Contains("hint: Data update", Driver.Screen());
            Driver.Back();
            Driver.Tap("nextButton");
            Assert.Contains("hint: Data update", Driver.Screen());
        }

        [Fact]
        public void SettingsOpenFromLoginOnlyWithThePin()
        {
            StartToLogin();
            // A wrong PIN gives an error dialog, and the default 1234 opens settings.
            Assert.Contains("dialog: \"Incorrect PIN code.\"", OpenSettings("1111"));
            Driver.DialogButton("positive");
            Assert.Contains("activity: SettingsActivity", OpenSettings());
        }

        [Fact]
        public void GeneralSettingsAreKeptAndBadNumbersDiscardTheEdits()
        {
            Driver.StartLauncher();
            // The spinner lists both decimal formats, and * marks decimal point as the chosen one.
            Assert.Contains("decimalFormatSpinner Spinner [Decimal comma (1.234.567,89) | *Decimal point (1,234,567.89)]", Driver.Screen());
            Driver.Type("txtBatchSize", "500");
            Driver.Type("txtUpdateFrequency", "30");
            Driver.Back();
            string settings = OpenSettings();
            // Batch size and update frequency entered at first start are kept after Back.
            Assert.Contains("txtBatchSize EditText \"500\"", settings);
            Assert.Contains("txtUpdateFrequency EditText \"30\"", settings);
            Driver.Type("txtStoreId", "S0009");
            Driver.Type("txtBatchSize", "5x0");
            Driver.Back();
            // A changed store id together with a non-number batch size raises the server-settings
            // dialog on Back.
            Assert.Contains("dialog: \"Server settings changed. Clear local data?\"", Driver.Screen());
            Driver.DialogButton("negative");
            settings = OpenSettings();
            Assert.Contains("txtStoreId EditText \"S0001\"", settings);
            // Declining the dialog discards every edit from this visit, so the store stays S0001
            // and the batch size keeps its earlier 500.
            Assert.Contains("txtBatchSize EditText \"500\"", settings);
        }

        [Fact]
        public void ConfigurationFileIsOfferedAtFirstStartAndLoadedByTheButton()
        {
            string folder = Path.Combine(Driver.DataFolder, "sdcard", "LSRetail");
            Directory.CreateDirectory(folder);
            // Writes the configuration file where the app looks for it.
            File.WriteAllText(Path.Combine(folder, "pos.xml"), "<SettingsConfig><TerminalId>P0033</TerminalId><UpdateFrequency>15</UpdateFrequency></SettingsConfig>");
            Driver.StartLauncher();
            // At launch the app offers the file, naming its terminal id.
            Assert.Contains("Terminal ID: P0033", Driver.Screen());
            Driver.DialogButton("negative");
            Driver.Tap("btnLoadConfig");
            // Declining at start leaves the file unapplied; btnLoadConfig then loads it after
            // confirmation.
            Driver.DialogButton("positive");
            string settings = Driver.Screen();
            Assert.Contains("txtTerminalId EditText \"P0033\"", settings);
            Assert.Contains("txtUpdateFrequency EditText \"15\"", settings);
            File.Delete(Path.Combine(folder, "pos.xml"));
            Driver.Tap("btnLoadConfig");
            // With the file deleted, the button reports that none was found, in a dialog closed by
            // its neutral button.
            Assert.Contains("No configuration file found", Driver.Screen());
            Driver.DialogButton("neutral");
        }

        [Fact]
        public void PingShowsTheServerAnswerOrTheUrlError()
        {
            Driver.StartLauncher();
            Driver.Tap("btnPingServer");
            Assert.Contains("dialog: \"PONG OK>", Driver.Screen());
            Driver.DialogButton("positive");
            Driver.Type("txtTimeout", "");
            Driver.Tap("btnPingServer");
            // An empty timeout still lets the ping succeed.
            Assert.Contains("dialog: \"PONG OK>", Driver.Screen());
            Driver.DialogButton("positive");
            Driver.Type("txtUrl", "backoffice/appjson.svc");
            Driver.Tap("btnPingServer");
            // A URL with no scheme fails with an Invalid URI message.
            Assert.Contains("dialog: \"Invalid URI", Driver.Screen());
        }

        [Fact]
        public void ClearLocalDataEmptiesTheStoreAndLoginReplicatesAgain()
        {
            StartToLogin();
            OpenSettings();
            Driver.Tap("btnClearCache");
            // Clearing local data removes item 40010 from the store.
            Assert.Null(new ItemRepository().ItemGetById("40010"));
            Driver.Back();
            Assert.Contains("The trial period has expired.", Driver.Screen());
            // Backing out to login replicates again and restores the item.
            Assert.NotNull(new ItemRepository().ItemGetById("40010"));
        }

        [Fact]
        public void PaymentTerminalIsChosenAndItsSettingsKeptOrRefused()
        {
            Driver.StartLauncher();
            Driver.Tap("viewpager", 1);
            Driver.Tap("pedSpinner", 7);
            Driver.Type("paxSettingValue", "TERM42");
            Driver.Tap("pedSpinner", 0);
            Driver.Tap("pedSpinner", 7);
            // The terminal id typed for spinner entry 7 survives switching to entry 0 and back.
            Assert.Contains("paxSettingValue TextInputEditText \"TERM42\"", Driver.Screen());
            Driver.StartActivity(typeof(LogActivity));
            Driver.Back();
            // The value is still there after leaving for the log screen and returning.
            Assert.Contains("paxSettingValue TextInputEditText \"TERM42\"", Driver.Screen());
            Driver.Type("paxSettingValue", "");
            // Emptying the field marks it with the Invalid value error.
            Assert.Contains("hint=\"Terminal ID\" error=\"Invalid value.\"", Driver.Screen());
        }

        [Fact]
        public void PaymentTerminalRegistersUnregistersAndTestsItsConnection()
        {
            Driver.StartLauncher();
            Driver.Tap("viewpager", 1);
            Driver.Tap("pedSpinner", 7);
            Driver.Tap("register");
            // For entry 7, register, unregister and the connection test each answer with a success
            // dialog.
            Assert.Contains("dialog: \"Registration successful.\"", Driver.Screen());
            Driver.DialogButton("positive");
            Driver.Tap("unregister");
            Assert.Contains("dialog: \"Unregistration successful.\"", Driver.Screen());
            Driver.DialogButton("positive");
            Driver.Tap("testconnection");
            Assert.Contains("dialog: \"Connection successful.\"", Driver.Screen());
            Driver.DialogButton("positive");
            Driver.Tap("pedSpinner", 1);
            // Entry 1 shows no connection test button.
            Assert.DoesNotContain("testconnection", Driver.Screen());
        }

        [Fact]
        public void PrinterIsChosenWithItsAddressAndWidthChecked()
        {
            Driver.StartLauncher();
            Driver.Tap("viewpager", 1);
            Driver.Tap("printerSpinner", 5);
            Driver.Type("printerNetworkAddress", "127.0.0.1");
            Driver.Type("printerNetworkAddress", "127.0.0.x");
            Driver.Type("printWidth", "abc");
            string screen = Driver.Screen();
            // The invalid address and the non-numeric width each get an inline error.
            Assert.Contains("\"127.0.0.x\" error=\"Invalid IP address.\"", screen);
            Assert.Contains("\"abc\" error=\"Print width must be a number.\"", screen);
            Driver.Tap("printerSpinner", 1);
            Driver.Tap("printerSpinner", 5);
            Assert.Contains("printerNetworkAddress TextInputEditText \"127.0.0.1\"", Driver.Screen());
        }

        [Fact]
        public void LogShowsEntriesTheirDetailAndTheChosenLevel()
        {
            StartToLogin();
            Driver.Menu("login_menu_log");
            Driver.Tap("viewpager", 1);
            Driver.Tap("logRecycleView", 0);
            // Tapping the first entry on the log's second page opens a detail dialog.
            Assert.Contains("Replication finished", Driver.Screen());
            Driver.DialogButton("positive");
            Driver.Menu("menu_log_level");
            Driver.Menu("Errors");
            // Choosing Errors from the level menu shows it as that menu's title.
            Assert.Contains("menu_log_level \"Errors\"", Driver.Screen());
        }

        [Fact]
        public void SendLogWritesTheFilesAndOpensTheMailChooser()
        {
            StartToLogin();
            Driver.Menu("login_menu_log");
            Driver.Menu("menu_send_logs");
            Assert.Contains("external: Intent { act=android.intent.action.CHOOSER }", Driver.Screen());
            // On non-Windows hosts, the written log file must be readable by its owner.
            Assert.True(System.OperatingSystem.IsWindows() || File.GetUnixFileMode(Path.Combine(Driver.DataFolder, "external", "files", "android_logs.txt")).HasFlag(UnixFileMode.UserRead));
            Driver.Menu("menu_send_logs_and_database");
            Assert.Contains("external: Intent { act=android.intent.action.CHOOSER }", Driver.Screen());
            var mail = (Intent)Driver.LastExternal.GetParcelableExtra(Intent.ExtraIntent);
            // The mail intent wrapped in the chooser's ExtraIntent attaches the log file and the
            // database file, in that order.
            Assert.Equal(new[] { "android_logs.txt", "LSRetailMobilePos.db3" }, mail.GetParcelableArrayListExtra(Intent.ExtraStream).Select(x => Path.GetFileName(x.ToString())));
            Assert.True(File.Exists(Path.Combine(Driver.DataFolder, "external", "files", "android_logs.txt")));
            Assert.True(File.Exists(Path.Combine(Driver.DataFolder, "external", "files", "LSRetailMobilePos.db3")));
        }
    }
}
