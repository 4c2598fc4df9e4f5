/*
 * Receives VIEW intents on its custom data scheme and hands each one on to PaymentActivity, then
 * closes itself.
 */
using Android.App;
using Android.Content;
using Presentation.Activities.Payment;

namespace Presentation.Activities.Base
{
    [Activity(Label = "LSPayPisResponseActivity", Exported = true)]
    [IntentFilter(new string[] { "android.intent.action.VIEW" }, DataScheme = "LSOmni.LSPayPisResponseActivity", Categories = new string[] { "android.intent.category.DEFAULT" })]
    public class LSPayPisResponseActivity : PosActivity
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Copying the incoming intent keeps its data and extras; ClearTop with SingleTop
            // brings a running PaymentActivity to the top to receive it instead of stacking a new
            // one.
            var current = new Intent(Intent);
            current.SetClass(this, typeof(PaymentActivity));
            current.AddFlags(ActivityFlags.ClearTop);
            current.AddFlags(ActivityFlags.SingleTop);
            StartActivity(current);

            this.Finish();
        }
    }
}
