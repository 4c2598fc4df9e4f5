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

namespace Presentation.Activities.SelectVariant
{
    /// <summary>
    /// A fragment that contains a recyclerview that lists all variations 
    /// for a given item. Depending on the mode, the selected variant is either added to the
    /// transaction or its id is returned to the Activity that started the fragment.
    /// 
    /// Required fragment arguments:
    ///     <c>RetailItemId</c> The id of the item to show variations for.
    ///     <c>RetailItemQty</c> The quantity to sell.
    /// </summary>
    public class SelectVariantFragment : PosFragment
    {
        private RecyclerView items;
        private SelectVariantAdapter adapter;
        private RetailItemModel itemModel;
        private TransactionModel transactionModel;
        private SelectVariantMode mode;

        public override Color TabletBackgroundColor
        {
            get
            {
                return new Color(ContextCompat.GetColor(Activity, Resource.Color.gray_lightest));
            }
        }
        
        /// <summary>
        /// Callers pass these as ints under "VariantMode", so the numeric values are part of that
        /// contract and must not be renumbered.
        /// </summary>
        public enum SelectVariantMode
        {
            AddToBasket = 0,
            ReturnVariantId = 1
        }

        public static SelectVariantFragment NewInstance()
        {
            return new SelectVariantFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            string itemId = Arguments.GetString("RetailItemId");
            // Bundle.GetInt yields 0 when the key is missing, and 0 is then the quantity added in
            // AddToBasket mode.
            int qty = Arguments.GetInt("RetailItemQty");
            
            // Without a "VariantMode" argument the fragment adds to the basket.
            if (Arguments.ContainsKey("VariantMode"))
            {
                mode = (SelectVariantMode)Arguments.GetInt("VariantMode");
            }
            else
            {
                mode = SelectVariantMode.AddToBasket;
            }
            
            itemModel = new RetailItemModel(Activity);
            transactionModel = new TransactionModel(Activity);

            View view = Utils.Utils.ViewUtils.Inflate(inflater, Resource.Layout.select_variant_layout, null);
            items = view.FindViewById<RecyclerView>(Resource.Id.items);

            // One click ends the activity in both modes. Only AddToBasket changes the transaction;
            // ReturnVariantId hands the choice back to the caller.
            adapter = new SelectVariantAdapter(variant =>
            {
                if (mode == SelectVariantMode.AddToBasket)
                {    // If sale, add variant to transaction and quit activity
                    transactionModel.AddItemToRetailTransaction(new RetailItem(itemId), variant, qty);
                    Activity.Finish();
                }
                else
                {   // Return variantId to activity that started this one.
                    Intent intent = new Intent();
                    // The item id is echoed back so the caller can match the variant id to its
                    // item.
                    intent.PutExtra("RetailItemId", itemId);
                    intent.PutExtra("RetailItemVariantId", variant.Id);
                    Activity.SetResult(Result.Ok, intent);
                    Activity.Finish();
                }
            });
            
            items.SetLayoutManager(new LinearLayoutManager(Activity));
            items.AddItemDecoration(new DefaultItemDecoration(Resources.GetDimensionPixelSize(Resource.Dimension.list_divider_height)));
            items.HasFixedSize = true;
            items.SetAdapter(adapter);

            // The variants are fetched synchronously while the view is being built.
            adapter.SetItems(itemModel.GetVariantsByItemId(itemId));

            return view;
        }
    }
}
