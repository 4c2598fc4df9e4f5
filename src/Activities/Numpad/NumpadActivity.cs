/*
 * Hosts the numeric keypad screen by placing a NumpadFragment in the content area and forwarding
 * the launching intent's extras as its Arguments. The fragment sets the activity result, and
 * callers read the entered value from that result. Orientation and screen-size changes are
 * declared as handled, so rotation does not recreate the activity.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using LSRetail.Omni.Domain.DataModel.Base.Utils;
using Presentation.Activities.Base;
using Presentation.Utils;
using static Presentation.Utils.Utils;

namespace Presentation.Activities.Numpad
{
	[Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class NumpadActivity : PosActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            HasConnectionBanner = true;
            base.OnCreate(bundle);

            // Extras may be absent, so they are null-checked before reading the optional
            // "NumpadTitle" for the action bar.
            if (Intent.Extras != null)
            {
                if (Intent.Extras.ContainsKey("NumpadTitle"))
                {
                    Title = Intent.Extras.GetString("NumpadTitle");
                }
            }

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // The fragment is created only on first launch; after recreation the fragment manager
            // restores it, so a null bundle check prevents a second copy.
            if (bundle == null)
            {
                NumpadFragment numpadFragment = NumpadFragment.NewInstance();
                // NumpadFragment calls Arguments.GetInt unguarded in OnCreateView, so it relies on
                // these extras being present.
                numpadFragment.Arguments = Intent.Extras;
                FragmentTransaction fragmentTransaction = SupportFragmentManager.BeginTransaction();
                fragmentTransaction.Replace(ContentId, numpadFragment);
                fragmentTransaction.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Up finishes without setting a result, so the caller gets no "NumpadResult".
                Finish();
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
