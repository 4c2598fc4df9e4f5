using System;
using System.IO;
using Android.Runtime;
using Presentation.Activities.RetailHome;
using Presentation.Models;
using Presentation.Utils;
using Xunit;

namespace Presentation.Tests.Jobs
{
    // Boots the app on the host stand-in with a fresh data folder; jobs behind login begin behind the licence check.
    public abstract class JobTest : IDisposable
    {
        /// <summary>
        /// A new folder per test, so no saved sale or setting carries over between tests.
        /// </summary>
        private readonly string dataFolder = Path.Combine(Path.GetTempPath(), "pos-job-" + Guid.NewGuid().ToString("N"));
        private readonly int errorsBefore;

        protected JobTest()
        {
            // AppData is static and outlives a test, so it is reset before booting.
            AppData.Clear();
            AppData.Terminal = null;
            AppData.InitialReplicationDone = false;
            AppData.IsReplicating = false;
            // Counted before Boot, so Dispose judges only errors raised during this test.
            errorsBefore = Driver.Errors.Count;
            Driver.Boot(dataFolder);
        }

        // The launcher, then back from the first-run settings to the login screen, which replicates and checks the licence.
        protected static string StartToLogin()
        {
            Driver.StartLauncher();
            Driver.Back();
            return Driver.Screen();
        }

        // What the login screen does once the licence lets staff in, then the screen the job starts on.
        protected static string LogIn(Type activity, string staffId = "101", string password = "1234")
        {
            StartToLogin();
            StaffLogin(staffId, password);
            Driver.StartActivity(activity);
            return Driver.Screen();
        }

        // The app closed and started again on the same data, then the same staff logs in.
        protected static string Restart()
        {
            // The same folder keeps what was saved, such as an unfinished sale.
            Driver.Boot(Driver.DataFolder);
            AppData.Clear();
            AppData.Terminal = null;
            AppData.InitialReplicationDone = false;
            return LogIn(typeof(RetailHomeActivity));
        }

        // The app's own login of a staff member, as the login screen calls it.
        protected static void StaffLogin(string staffId, string password)
        {
            Driver.Run(async () => await new UserModel(Android.App.Application.Context, true).Login(staffId, password, false));
        }

        // The manager permission dialog answered with a manager's credentials.
        protected static void Approve(string staffId = "901", string password = "9999")
        {
            Driver.Type("logindialog_username", staffId);
            Driver.Type("logindialog_password", password);
            Driver.DialogButton("positive");
        }

        // An amount typed on the numpad's keys.
        protected static void NumpadKeys(string amount)
        {
            string[] names = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };
            foreach (char c in amount)
            {
                // '.' maps to the comma key. Any other non-digit gives an index outside 0-9 and
                // throws.
                Driver.Tap(c == '.' ? "number_comma" : "number_" + names[c - '0']);
            }
        }

        public void Dispose()
        {
            // Read before the cleanup, so nothing the cleanup causes is counted.
            int errors = Driver.Errors.Count;
            try
            {
                // A folder still held open does not fail the test; the error check below still
                // runs.
                Directory.Delete(dataFolder, true);
            }
            catch (IOException)
            {
            }
            // Any error the app records during the test fails it.
            Assert.Equal(errorsBefore, errors);
        }
    }
}
