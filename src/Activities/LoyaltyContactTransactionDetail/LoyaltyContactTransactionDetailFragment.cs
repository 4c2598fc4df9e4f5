/*
 * Shows the lines of one past sales entry, identified by the "TransactionId" and "DocumentIdType"
 * arguments. LoadTransaction fetches the entry through LoyaltyContactService with a new repository
 * while a progress dialog is shown, then hands it to the list adapter. If the fetch fails, the
 * error is handled by BaseModel and the activity is closed.
 */
using System;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using LSRetail.Omni.Domain.DataModel.Base.SalesEntries;
using LSRetail.Omni.Domain.Services.Pos.LoyaltyContacts;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.LoyaltyContacts;
using Presentation.Activities.Base;
using Presentation.Adapters;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;

namespace Presentation.Activities.LoyaltyContactTransactionDetail
{
    public class LoyaltyContactTransactionDetailFragment : PosFragment
    {
        private LoyaltyContactTransactionDetailAdapter adapter;
        private RecyclerView list;
        private string transactionId;
        private DocumentIdType documentIdType;

        public static LoyaltyContactTransactionDetailFragment NewInstance()
        {
            return new LoyaltyContactTransactionDetailFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            transactionId = Arguments.GetString("TransactionId");
            // The type is stored in the arguments as an int and cast back to the enum here.
            documentIdType = (DocumentIdType)Arguments.GetInt("DocumentIdType");

            var view = ViewUtils.Inflate(inflater, Resource.Layout.fragment_loyalty_contact_transaction_detail);
            // Moves the action bar's elevation onto this layout's app bar and zeroes the bar's
            // own, so only one shadow shows.
            AndroidX.Core.View.ViewCompat.SetElevation(view.FindViewById(Resource.Id.appBarLayout), ((PosActivity)Activity).SupportActionBar.Elevation);
            ((PosActivity)Activity).SupportActionBar.Elevation = 0f;

            list = view.FindViewById<RecyclerView>(Resource.Id.list);
            list.SetLayoutManager(new LinearLayoutManager(Activity));
            list.HasFixedSize = false;
            list.AddItemDecoration(new DefaultItemDecoration(Resources.GetDimensionPixelSize(Resource.Dimension.xxxsmallPadding)));
            adapter = new LoyaltyContactTransactionDetailAdapter(Activity);
            list.SetAdapter(adapter);

            LoadTransaction();

            return view;
        }

        /// <summary>
        /// Async void; the dialog is dismissed in finally whether the fetch succeeds or fails.
        /// </summary>
        private async void LoadTransaction()
        {
            var repository = new LoyaltyContactRepository();
            var loyaltyContactService = new LoyaltyContactService();

            var dialog = new ProgressDialog(Activity);
            dialog.SetMessage(Resource.String.LoadingMessage);
            dialog.Show();
            try
            {
                var salesEntry = await loyaltyContactService.GetSalesEntryByIdAsync(repository, transactionId, documentIdType);

                adapter.SetItems(salesEntry);
            }
            catch (Exception e)
            {
                // The error handling is awaited before Finish, so it runs while the activity is
                // still open.
                await new BaseModel(Activity).HandleUIExceptionAsync(e);
                Activity.Finish();
            }
            finally
            {
                dialog.Dismiss();
            }
        }
    }
}
