/*
 * Checks the first launch: settings open with store S0001, and backing out reaches login, which
 * reports the expired trial and disables the login button, while replication has already put item
 * 40010 into the local store.
 */
using Android.Runtime;
using Xunit;

namespace Presentation.Tests.Jobs
{
    public class StartJobTests : JobTest
    {
        [Fact]
        public void FirstStartShowsSettingsThenLoginReplicatesAndRefusesTheExpiredTrial()
        {
            Driver.StartLauncher();
            string settings = Driver.Screen();
            Assert.Contains("activity: SettingsActivity", settings);
            Assert.Contains("txtStoreId EditText \"S0001\"", settings);

            Driver.Back();
            string login = Driver.Screen();
            Assert.Contains("activity: LoginActivity", login);
            Assert.Contains("The trial period has expired.", login);
            Assert.Contains("loginButton ColoredButton \"Log in\" [disabled]", login);
            // The repository is read directly, so the check holds even though login itself is
            // refused.
            Assert.NotNull(new LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Items.ItemRepository().ItemGetById("40010"));
        }
    }
}
