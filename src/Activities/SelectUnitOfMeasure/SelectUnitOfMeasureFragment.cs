/*
 * Lists the units of measure of one item and returns the user's choice to the caller. The item id
 * comes from the RetailItemId argument. Tapping a row sets an Ok result holding the item id and
 * the chosen RetailItemUomId, then finishes the host activity, so the result reaches the caller's
 * OnActivityResult.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using AndroidX.Core.Content;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Presentation.Activities.Base;
using Presentation.Adapters;
using Presentation.Models;

namespace Presentation.Activities.SelectUnitOfMeasure
{
    public class SelectUnitOfMeasureFragment : PosFragment
    {
        private RecyclerView items;
        private SelectUnitOfMeasureAdapter adapter;
        private RetailItemModel itemModel;

        /// <summary>
        /// Light grey background used for the tablet layout.
        /// </summary>
        public override Color TabletBackgroundColor
        {
            get
            {
                return new Color(ContextCompat.GetColor(Activity, Resource.Color.gray_lightest));
            }
        }

        public static SelectUnitOfMeasureFragment NewInstance()
        {
            return new SelectUnitOfMeasureFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Arguments must be set, which the hosting activity does by copying its intent extras.
            // If the key is missing, itemId is null.
            string itemId = Arguments.GetString("RetailItemId");
            itemModel = new RetailItemModel(Activity);
            View view = Utils.Utils.ViewUtils.Inflate(inflater, Resource.Layout.select_unitofmeasure_layout, null);
            items = view.FindViewById<RecyclerView>(Resource.Id.items);

            // The callback captures itemId, so the returned result echoes the item the list was
            // loaded for.
            adapter = new SelectUnitOfMeasureAdapter(itemUom =>
            {
                // Return itemUomId to activity that started this one.
                Intent intent = new Intent();
                intent.PutExtra("RetailItemId", itemId);
                intent.PutExtra("RetailItemUomId", itemUom.Id);
                // SetResult must come before Finish for the result to reach the caller.
                Activity.SetResult(Result.Ok, intent);
                Activity.Finish();
            });
            
            items.SetLayoutManager(new LinearLayoutManager(Activity));
            items.AddItemDecoration(new DefaultItemDecoration(Resources.GetDimensionPixelSize(Resource.Dimension.list_divider_height)));
            // HasFixedSize tells the RecyclerView that its size does not depend on the adapter's
            // contents.
            items.HasFixedSize = true;
            items.SetAdapter(adapter);

            // Units are loaded synchronously after the adapter is attached, and the list fills in
            // as SetItems runs.
            adapter.SetItems(itemModel.ItemUnitOfMeasuresGetByItemId(itemId));

            return view;
        }
    }
}
