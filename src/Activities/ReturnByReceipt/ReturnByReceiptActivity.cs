/*
 * Hosts the return-by-receipt screen: a PosActivity with a connection banner and an up arrow,
 * which places a ReturnByReceiptFragment in the content area on first creation only.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;
using Presentation.Activities.RetailPosReturn;

namespace Presentation.Activities.ReturnByReceipt    
{
    [Activity(Label = "@string/ReturnByReceiptTitle")]
    public class ReturnByReceiptActivity : PosActivity
    {
        protected override int WindowBackgroundColor { get { return Resource.Color.gray_lightest; } }

        protected override void OnCreate(Bundle bundle)
        {
            HasConnectionBanner = true;
            base.OnCreate(bundle);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // On recreation the fragment manager has already restored the fragment.
            if (bundle == null)
            {
                var ft = SupportFragmentManager.BeginTransaction();
                ft.Replace(ContentId, new ReturnByReceiptFragment());
                ft.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Here the up arrow finishes the activity directly rather than going through
            // OnBackPressed, and the item is still passed on to the base handler.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
