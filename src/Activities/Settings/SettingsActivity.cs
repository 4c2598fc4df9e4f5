/*
 * Hosts the settings fragment in the content area. Both the toolbar Up button and the back key go
 * through the fragment's GoBack, which decides when to finish.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;

namespace Presentation.Activities.Settings
{
	/// <summary>
	/// Rotation does not recreate the activity, so the fragment and its typed values survive it.
	/// </summary>
	[Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class SettingsActivity : PosActivity
	{
		private const string SettingsFragmentTag = "SettingsFragmentTag";

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			// Only a fresh start adds the fragment; after recreation the restored one is reused
			// rather than stacked.
			if (bundle == null)
			{
				var transaction = SupportFragmentManager.BeginTransaction();
				transaction.Replace(ContentId, new SettingsFragment() { Arguments = Intent.Extras }, SettingsFragmentTag);
				transaction.Commit();
			}
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home)
			{
				OnBackPressed();
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		public override void OnBackPressed()
		{
			var fragment = SupportFragmentManager.FindFragmentByTag(SettingsFragmentTag);
			if (fragment is SettingsFragment settingsFragment)
			{
				settingsFragment.GoBack();
				return;
			}
			// Without the tagged fragment, the activity finishes directly.
			Finish();
		}
	}
}
