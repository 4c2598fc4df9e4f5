/*
 * Lists the store's suspended transactions and lets the user resume one. View creation builds the
 * model, swipe-to-refresh and recycler adapter, then starts the load; a pull-to-refresh repeats
 * the same load. The model is given this fragment as its IRefreshListener, and ShowIndicator sets
 * the swipe spinner, which nothing else in this class clears. Tapping a row asks the model to
 * fetch that transaction remotely. If it is restored, the POS sale screen opens and this one
 * closes.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using LSRetail.Omni.Domain.DataModel.Pos.Replication;
using Presentation.Activities.Base;
using Presentation.Activities.RetailPos;
using Presentation.Adapters;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using System;
using System.Collections.Generic;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Presentation.Activities.SuspendedTransactions
{
    public class SuspendedTransactionsFragment : PosFragment, IRefreshListener, SwipeRefreshLayout.IOnRefreshListener
    {
        private RecyclerView recyclerView;
        private SwipeRefreshLayout swipeRefreshLayout;

        private TransactionModel transactionModel;

        private SuspendedTransactionAdapter adapter;

        public override Color TabletBackgroundColor => new Color(ContextCompat.GetColor(Activity, Resource.Color.dialog_background_color));

        public static SuspendedTransactionsFragment NewInstance()
        {
            return new SuspendedTransactionsFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            transactionModel = new TransactionModel(Activity, this);

            // Reuses the order history layout, which supplies the recycler and swipe layout ids
            // looked up below.
            View view = ViewUtils.Inflate(inflater, Resource.Layout.fragment_order_history, null, true);

            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);

            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.accentColor);
            swipeRefreshLayout.SetOnRefreshListener(this);

            adapter = new SuspendedTransactionAdapter(SuspendedTransactionClickedListener);

            this.recyclerView.SetLayoutManager(new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false));

            // Tells the RecyclerView that its own size does not depend on adapter content, so item
            // changes do not force a relayout of the list itself.
            this.recyclerView.HasFixedSize = true;
            this.recyclerView.AddItemDecoration(new DefaultItemDecoration(Resources.GetDimensionPixelSize(Resource.Dimension.default_item_decoration)));

            this.recyclerView.SetAdapter(adapter);

            // LoadSuspendedTransactions is async void, so OnCreateView returns before the data
            // arrives and the adapter fills in later.
            LoadSuspendedTransactions();

            return view;
        }

        /// <summary>
        /// Fire-and-forget click handler. If the remote restore returns false, nothing happens and
        /// the list stays open.
        /// </summary>
        private async void SuspendedTransactionClickedListener(SuspendedTransaction suspendedTransaction)
        {
            bool restored = await transactionModel.GetSavedRetailTransactionRemotely(suspendedTransaction.ReceiptNumber);

            if (restored)
            {
                // An explicit intent to RetailPosActivity. Finishing afterwards removes this list
                // from the back stack, so backing out of the sale screen does not return here.
                Intent intent = new Intent();
                intent.SetClass(Activity, typeof(RetailPosActivity));

                StartActivity(intent);
                Activity.Finish();
            }
        }

        private async void LoadSuspendedTransactions()
        {
            // Only suspended transactions for the store of the current terminal are requested.
            List<SuspendedTransaction> orders = await transactionModel.GetAllSuspendedTransactions(AppData.TerminalGetCurrent(Activity).Store.Id);

            // A null result leaves the previous items in place; for example, after a refresh that
            // returns null the old list stays visible.
            if (orders != null)
            {
                adapter.SetItems(orders);
            }
        }

        public void OnRefresh()
        {
            LoadSuspendedTransactions();
        }

        /// <summary>
        /// Sets the swipe spinner on or off; this is the only place in this class that turns it off
        /// after a pull-to-refresh.
        /// </summary>
        public void ShowIndicator(bool show)
        {
            swipeRefreshLayout.Refreshing = show;
        }
    }
}
