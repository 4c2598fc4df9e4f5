using System;
using System.IO;
using Android.Runtime;
using Presentation.Models;
using Presentation.Utils;
using Xunit;

namespace Presentation.Tests.Jobs
{
    // Boots the app on the host stand-in with a fresh data folder; jobs behind login begin behind the licence check.
    public abstract class JobTest : IDisposable
    {
        private readonly string dataFolder = Path.Combine(Path.GetTempPath(), "pos-job-" + Guid.NewGuid().ToString("N"));
        private readonly int errorsBefore;

        protected JobTest()
        {
            AppData.Clear();
            AppData.Terminal = null;
            AppData.InitialReplicationDone = false;
            AppData.IsReplicating = false;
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
            Driver.Run(async () => await new UserModel(Android.App.Application.Context, true).Login(staffId, password, false));
            Driver.StartActivity(activity);
            return Driver.Screen();
        }

        public void Dispose()
        {
            int errors = Driver.Errors.Count;
            try
            {
                Directory.Delete(dataFolder, true);
            }
            catch (IOException)
            {
            }
            Assert.Equal(errorsBefore, errors);
        }
    }
}
