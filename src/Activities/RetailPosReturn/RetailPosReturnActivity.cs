/*
 * Shows the return-by-receipt screen and its side drawer. On first creation it puts a
 * RetailPosReturnFragment into the content area and hands it the launching intent's extras. The
 * drawer offers a Void action and a Tender Lines action. The back key and the Void drawer item
 * both go through VoidTransaction. That method asks the TransactionModel to void with
 * confirmation, and it navigates to RetailHomeActivity only when the model returns true.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Fragment.App;
using Presentation.Activities.Base;
using Presentation.Activities.RetailHome;
using Presentation.Activities.TenderLine;
using Presentation.Adapters;
using Presentation.Models;

namespace Presentation.Activities.RetailPosReturn
{
    [Activity(Label = "@string/ReturnByReceiptTitle")]
    public class RetailPosReturnActivity : PosDrawerActivity
    {
        private TransactionModel transactionModel;

        protected override int WindowBackgroundColor => Resource.Color.windowBackgroundSecondary;


        /// <summary>
        /// These values are cast to int and stored as ActionType on the drawer items, and
        /// ItemSelected casts them back, so the numbers must stay in step between CreateItems and
        /// ItemSelected; no item uses None.
        /// </summary>
        private enum PosReturnActionTypes
        {
            None = 0,
            Void = 1,
            TenderLines = 2,
        }

        protected override void OnCreate(Bundle bundle)
        {
            HasConnectionBanner = true;

            base.OnCreate(bundle);

            transactionModel = new TransactionModel(this);


            // The bundle is null only on first creation; on re-creation the fragment manager
            // restores the existing fragment, and replacing it again would build a second one.
            if (bundle == null)
            {
                var fragment = new RetailPosReturnFragment();
                // Whatever the caller put into the launching intent becomes readable from the
                // fragment's Arguments.
                fragment.Arguments = Intent.Extras;

                var ft = SupportFragmentManager.BeginTransaction();
                ft.Replace(ContentId, fragment);
                ft.Commit();
            }
        }

        /// <summary>
        /// The base implementation is not called, so back never simply closes the screen; the user
        /// leaves only once the void is confirmed.
        /// </summary>
        public override void OnBackPressed()
        {
            VoidTransaction();
        }

        /// <summary>
        /// Both OnBackPressed and ItemSelected start this without waiting on it, so navigation
        /// happens later, after the confirmation completes.
        /// </summary>
        private async void VoidTransaction()
        {
            if (await transactionModel.VoidTransactionWithConfirmation())
            {
                Intent intent = new Intent();
                intent.SetClass(this, typeof(RetailHomeActivity));
                // ClearTop together with SingleTop brings an existing RetailHomeActivity to the
                // front and finishes the activities above it, this one included, instead of
                // stacking a new home screen.
                intent.AddFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.SingleTop);
                StartActivity(intent);
            }
        }

        /// <summary>
        /// Headers only label the groups, and each action item carries its enum value as ActionType
        /// for ItemSelected.
        /// </summary>
        protected override List<RetailPosDrawerAdapter.DrawerMenuItem> CreateItems()
        {
            var items = new List<RetailPosDrawerAdapter.DrawerMenuItem>();

            items.Add(new RetailPosDrawerAdapter.DrawerMenuItem {Title = Resources.GetString(Resource.String.Actions), IsHeader = true});
            items.Add(new RetailPosDrawerAdapter.DrawerMenuItem {Title = Resources.GetString(Resource.String.Void), Image = Resource.Drawable.ic_void_36dp, ActionType = (int) PosReturnActionTypes.Void, IsEnabled= true});

            items.Add(new RetailPosDrawerAdapter.DrawerMenuItem {Title = Resources.GetString(Resource.String.Util), IsHeader = true});
            items.Add(new RetailPosDrawerAdapter.DrawerMenuItem {Title = Resources.GetString(Resource.String.TenderLines), Image = Resource.Drawable.capture, ActionType = (int) PosReturnActionTypes.TenderLines, IsEnabled= true});

            return items;
        }

        protected override void ItemSelected(int actionType)
        {
            switch ((PosReturnActionTypes)actionType)
            {
                case PosReturnActionTypes.Void:
                    VoidTransaction();
                    break;
                 
                // Tender lines open on top of this activity without finishing it, so back returns
                // here.
                case PosReturnActionTypes.TenderLines:
                    Intent intent = new Intent();
                    intent.SetClass(this, typeof(TenderLineActivity));
                    StartActivity(intent);
                    break;
            }
        }
    }
}
