/*
 * Lists items sold alongside a given item and adds the one the user picks to the current
 * transaction. The arguments supply the item id, which loads the list for the terminal's store,
 * and a description, which becomes the title. Tapping a row asks the transaction model to add one
 * unit. The screen closes only when the item-added broadcast arrives, and it returns the number of
 * the newest sale line as its result. The fragment listens for that broadcast only between resume
 * and pause.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using Presentation.Activities.Base;
using Presentation.Adapters;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;

namespace Presentation.Activities.RetailItemCrossSell
{
    public class RetailItemCrossSellFragment : PosFragment
    {
        private RecyclerView items;
        private RetailItemCrossSellAdapter adapter;
        private TransactionModel transactionModel;
        private RetailItemModel retailItemModel;
        private RetailItemModel itemModel;

        public override Color TabletBackgroundColor => new Color(ContextCompat.GetColor(Activity, Resource.Color.background_gray_xlight));

        public static RetailItemCrossSellFragment NewInstance()
        {
            return new RetailItemCrossSellFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            HasOptionsMenu = true;

            string retailItemId = Arguments.GetString("RetailItemId");
            Activity.Title = Arguments.GetString("RetailItemDescription");

            View view = ViewUtils.Inflate(inflater, Resource.Layout.fragment_retail_item_crosssell, null, true);

            itemModel = new RetailItemModel(Activity);
            transactionModel = new TransactionModel(Activity);
            retailItemModel = new RetailItemModel(Activity);

            items = view.FindViewById<RecyclerView>(Resource.Id.list);
            adapter = new RetailItemCrossSellAdapter(item =>
            {
                transactionModel.AddItemToRetailTransaction(item, 1);
            });

            items.SetLayoutManager(new LinearLayoutManager(Activity) { Orientation = RecyclerView.Vertical });
            items.AddItemDecoration(new DefaultItemDecoration(Resources.GetDimensionPixelSize(Resource.Dimension.margin_small)));
            items.HasFixedSize = true;
            items.SetAdapter(adapter);

            LoadCrossSell(AppData.TerminalGetCurrent(Activity).Store.Id, retailItemId);

            return view;
        }

        /// <summary>
        /// async void, started from OnCreateView; a null result leaves the list empty.
        /// </summary>
        private async void LoadCrossSell(string storeId, string itemId)
        {
            List<RetailItem> results = await itemModel.GetCrossSellItems(storeId, itemId);
            if (results != null)
            {
                adapter.SetItems(results);
            }
        }

        /// <summary>
        /// Paired with RemoveObserver in OnPause, so broadcasts are received only while the
        /// fragment is resumed.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            if (Activity is PosActivity)
            {
                (Activity as PosActivity).AddObserver(this);
            }
        }

        public override void OnPause()
        {
            if (Activity is PosActivity)
            {
                (Activity as PosActivity).RemoveObserver(this);
            }
            base.OnPause();
        }

        public override void BroadcastReceived(Intent intent)
        {
            base.BroadcastReceived(intent);

            if (intent.Action == "Com.Lsretail.Omni.Pos.RetailItemAddedToTransaction")
            {
                // The last sale line is taken as the one just added. With 3 lines, index 2 is read
                // and its LineNumber is returned as SaleLineId.
                Intent returnIntent = new Intent();
                returnIntent.PutExtra("SaleLineId",
                    Presentation.Utils.AppData.Transaction.SaleLines[AppData.Transaction.NumberOfSaleLines - 1].LineNumber);
                Activity.SetResult(Result.Ok, returnIntent);
                Activity.Finish();
            }
        }
    }
}
