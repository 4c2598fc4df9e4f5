/*
 * Hosts the payment screen. On first creation it puts a PaymentFragment, built from the launching
 * intent, into the content area under a fixed tag. Later intents delivered to the running activity
 * are found by that tag and passed to the fragment. Back and Up both return to the sale screen, or
 * to the refund-by-receipt screen when the current transaction is of that kind, and then close
 * this activity. KeepAppOpen is true only while the activity is in the foreground.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

using AndroidX.Fragment.App;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using Presentation.Activities.Base;
using Presentation.Activities.RetailPos;
using Presentation.Activities.RetailPosReturn;
using Presentation.Utils;

namespace Presentation.Activities.Payment
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class PaymentActivity : PosActivity
    {
        /// <summary>
        /// The same tag adds the fragment in OnCreate and finds it in OnNewIntent, so the two uses
        /// must stay identical.
        /// </summary>
        private const string PaymentFragmentTag = "PaymentFragmentTag";

        protected override int WindowBackgroundColor
        {
            get
            {
                return Resource.Color.backgroundPosPaymentActivity;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            AllowAutoLogoff = false;
            HasConnectionBanner = true;
            HasPED = true;
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);  // Show the Up button in the action bar.

            // When the activity is recreated, the fragment manager restores the existing fragment.
            // A new one is added only on first creation so that no duplicate is stacked.
            if (bundle == null)
            {
                PaymentFragment fragment = PaymentFragment.NewInstance(Intent);

                FragmentTransaction ft = SupportFragmentManager.BeginTransaction();
                ft.Replace(ContentId, fragment, PaymentFragmentTag);
                ft.Commit();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            KeepAppOpen = true;
        }

        protected override void OnPause()
        {
            KeepAppOpen = false;
            base.OnPause();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Up takes the same path as Back. The base handler still runs afterwards, even though
            // GoBack has already called Finish.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                GoBack();
            }
            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            GoBack();
        }

        private void GoBack()
        {
            // Copies the launching intent so its extras travel back to the target screen.
            var backIntent = new Intent(Intent);
            if (AppData.Transaction.IsRefundByReceiptTransaction)
            {
                backIntent.SetClass(this, typeof(RetailPosReturnActivity));
            }
            else
            {
                backIntent.SetClass(this, typeof(RetailPosActivity));
            }
            // ClearTop together with SingleTop brings an existing instance of the target to the
            // front and removes the activities above it, instead of stacking a new one.
            backIntent.AddFlags(ActivityFlags.ClearTop);
            backIntent.AddFlags(ActivityFlags.SingleTop);
            StartActivity(backIntent);
            Finish();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // If the fragment is not attached yet, only a message is shown and the intent is not
            // processed.
            var fragment = SupportFragmentManager.FindFragmentByTag(PaymentFragmentTag) as PaymentFragment;
            if (fragment != null)
            {
                fragment.HandlePisResponse(intent);
            }
            else
            {
                var dialog = new AsyncDialog(this);
                dialog.SetMessage("Fragment not here yet");
                dialog.Show();
            }
        }
    }
}
