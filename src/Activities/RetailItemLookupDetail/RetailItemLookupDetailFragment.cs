/*
 * Shows one retail item's description, variant, details, picture, price and stock, and lets the
 * user sell it or open a per-store stock list. OnCreateView resolves the item from its arguments
 * and wires up the views. The picture loads right away, while price and stock are fetched only
 * from NetworkChangedAsync once a connection is reported. A label that is still empty doubles as a
 * not-loaded flag: on reconnect only empty labels are refetched, and going offline hides only
 * those. The inventories list kept by LoadStock feeds the stock screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using LSRetail.Omni.Domain.DataModel.Base.Requests;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Items.SpecialCase;
using Presentation.Activities.Base;
using Presentation.Activities.RetailHome;
using Presentation.Activities.RetailItemCrossSell;
using Presentation.Activities.RetailItemStock;
using Presentation.Models;
using Presentation.Utils;
using Presentation.Views;
using static Presentation.Utils.Utils;
using ImageView = Android.Widget.ImageView;

namespace Presentation.Activities.RetailItemLookupDetail
{
    public class RetailItemLookupDetailFragment : PosFragment, View.IOnClickListener
    {
        private TransactionModel transactionModel;
        private RetailItemModel retailItemModel;
        private RetailItem retailItem;
        /// <summary>
        /// Per-store stock from the last successful LoadStock. It is null until then, and tapping
        /// the stock label does nothing while it is null or empty.
        /// </summary>
        private List<InventoryResponse> inventories;

        private TextView pricePerUnit, itemStock;
        private ImageView itemImage;

        /// <summary>
        /// Id of the selected variant, or null when none is selected; it is passed to the stock
        /// query.
        /// </summary>
        private string variantId;

        public static RetailItemLookupDetailFragment NewInstance()
        {
            return new RetailItemLookupDetailFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            retailItemModel = new RetailItemModel(Activity);
            string retailItemUomId = string.Empty;
            // The unit of measure id is optional; an empty string is used when it is absent.
            if (Arguments.ContainsKey("RetailItemUomId"))
            {
                retailItemUomId = Arguments.GetString("RetailItemUomId");
            }
            retailItem = retailItemModel.GetRetailItemById(Arguments.GetString("RetailItemId"), retailItemUomId);
            // An UnknownRetailItem means the id did not resolve. The activity is closed and a
            // blank view returned, so nothing below touches the item.
            if (retailItem is UnknownRetailItem)
            {
                Activity.Finish();
                return new View(Activity);
            }

            // If no variant has the given id, SelectedVariant becomes null and the variant line is
            // hidden below. Callers that always put this extra, even as an empty string, also
            // reach this branch.
            if (Arguments.ContainsKey("RetailItemVariantId"))
            {
                retailItem.SelectedVariant = retailItem.Variants.FirstOrDefault(x => x.Id == Arguments.GetString("RetailItemVariantId"));
            }

            transactionModel = new TransactionModel(Activity);
            View view = ViewUtils.Inflate(inflater, Resource.Layout.fragment_retail_item_lookup_detail, null, true);

            view.FindViewById<TextView>(Resource.Id.itemDes).Text = retailItem.Description;

            TextView variantDescription = view.FindViewById<TextView>(Resource.Id.itemVariantDes);
            if (retailItem.SelectedVariant == null)
            {
                variantDescription.Visibility = ViewStates.Gone;
            }
            else
            {
                variantDescription.Text = retailItem.SelectedVariant.ToString();
            }

            view.FindViewById<TextView>(Resource.Id.itemDetails).Text = retailItem.Detail.Trim();
            pricePerUnit = view.FindViewById<TextView>(Resource.Id.itemPricePerUnit);

            view.FindViewById<Presentation.Views.ColoredButton>(Resource.Id.sellBtn).SetOnClickListener(this);

            itemImage = view.FindViewById<ImageView>(Resource.Id.itemImage);
            itemStock = view.FindViewById<TextView>(Resource.Id.itemStock);

            // Started before variantId is set, but it reads the variant from retailItem directly.
            LoadImage();

            if (retailItem.SelectedVariant != null)
            {
                variantId = retailItem.SelectedVariant.Id;
            }

            itemStock.SetOnClickListener(this);

            return view;
        }

        /// <summary>
        /// Requests a square picture, with both sides equal to the retail_item_picture_size
        /// dimension in pixels. A null result keeps whatever is already shown.
        /// </summary>
        private async void LoadImage()
        {
            int size = Resources.GetDimensionPixelSize(Resource.Dimension.retail_item_picture_size);
            LSRetail.Omni.Domain.DataModel.Base.Retail.ImageView image = await retailItemModel.ImageGetByRetailItemId(retailItem.Id, retailItem.SelectedVariant?.Id, new ImageSize(size, size));
            if (image != null)
            {
                itemImage.SetImageBitmap(ImageUtils.DecodeImage(image.Image, true));
            }
        }

        /// <summary>
        /// There are three cases. A price of 0 shows zero in the store currency. An item without a
        /// unit of measure shows the plain rounded price. Otherwise the rounded price and the
        /// unit's description fill the two placeholders of the per-unit string.
        /// </summary>
        private async void LoadPriceCheck()
        {
            decimal price = await retailItemModel.ItemPriceCheck(retailItem);
            if (price == 0)
            {
                pricePerUnit.Text = new Money(0, AppData.TerminalGetCurrent(Activity).Store.Currency)
                    .RoundForDisplay(true, DecimalUtils.GetDecimalFormat(Activity));
            }
            else if (retailItem.UnitOfMeasure == null)
            {
                pricePerUnit.Text = new Money(price, AppData.TerminalGetCurrent(Activity).Store.Currency)
                    .RoundForDisplay(true, DecimalUtils.GetDecimalFormat(Activity));
            }
            else
            {
                pricePerUnit.Text = string.Format(Resources.GetString(Resource.String.retail_item_price_per_unit), (new Money(price, AppData.TerminalGetCurrent(Activity).Store.Currency)
                    .RoundForDisplay(true, DecimalUtils.GetDecimalFormat(Activity))), retailItem.UnitOfMeasure.Description);
            }
        }

        private async void LoadStock()
        {
            // When offline it returns without touching the label, so the label stays empty and is
            // retried on the next reconnect.
            if (!AppData.NetworkManagerGetCurrent(Context).IsConnected)
            {
                return;
            }

            List<InventoryResponse> inventories = await retailItemModel.RetailItemsInStockGet(retailItem.Id, variantId);
            if (inventories != null)
            {
                // The local list shadows the field, hence this.inventories.
                this.inventories = inventories;
                // Only the row for this terminal's store drives the label. A missing row counts as
                // out of stock, as does a quantity of zero or below.
                InventoryResponse item = inventories.FirstOrDefault(inv => inv.StoreId == AppData.TerminalGetCurrent(Activity).Store.Id);
                if (item != null)
                {
                    if (item.QtyInventory > 0)
                    {
                        itemStock.Text = string.Format(GetString(Resource.String.retail_item_stock), item.QtyInventory);
                    }
                    else
                    {
                        itemStock.Text = Resources.GetString(Resource.String.retail_item_out_of_stock);
                    }
                }
                else
                {
                    itemStock.Text = Resources.GetString(Resource.String.retail_item_out_of_stock);
                }
            }
        }

        /// <summary>
        /// The picture is reloaded on every connect, unlike price and stock, which are fetched only
        /// while their label text is empty.
        /// </summary>
        protected override void NetworkChangedAsync(bool isConnected)
        {
            base.NetworkChangedAsync(isConnected);

            if (isConnected)
            {
                if (string.IsNullOrEmpty(itemStock.Text))
                {
                    LoadStock();
                }

                if (string.IsNullOrEmpty(pricePerUnit.Text))
                {
                    LoadPriceCheck();
                }

                LoadImage();

                itemStock.Visibility = ViewStates.Visible;
                pricePerUnit.Visibility = ViewStates.Visible;
            }
            else
            {
                if (string.IsNullOrEmpty(itemStock.Text))
                {
                    itemStock.Visibility = ViewStates.Gone;
                }

                if (string.IsNullOrEmpty(pricePerUnit.Text))
                {
                    pricePerUnit.Visibility = ViewStates.Gone;
                }
            }
        }

        public void OnClick(View v)
        {
            switch (v.Id)
            {
                // With no transaction, the home activity is brought up first. The item is then
                // added with quantity 1 and the POS activity opened. ClearTop with SingleTop
                // reuses an existing instance of each and clears what lies above it.
                case Resource.Id.sellBtn:
                    if (AppData.Transaction == null)
                    {
                        Intent intentHome = new Intent();
                        intentHome.SetClass(Activity, typeof(RetailHomeActivity));
                        intentHome.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
                        StartActivity(intentHome);
                    }
                    transactionModel.AddItemToRetailTransaction(retailItem, retailItem.SelectedVariant, 1, 0);

                    //go to POS
                    Intent intent = new Intent();
                    intent.SetClass(Activity, typeof(Activities.RetailPos.RetailPosActivity));
                    intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
                    StartActivity(intent);
                    break;
                case Resource.Id.itemStock:
                    // The whole list travels to the stock activity as a JSON string under
                    // RetailItemInventory.
                    if (inventories != null && inventories.Count > 0)
                    {
                        GenericJsonConverter<List<InventoryResponse>> invConverter = new GenericJsonConverter<List<InventoryResponse>>();

                        // Present user with list of all stock item for the company
                        Intent itemStockIntent = new Intent();
                        itemStockIntent.SetClass(Activity, typeof(RetailItemStockActivity));
                        itemStockIntent.PutExtra("RetailItemDescription", retailItem.Description);
                        itemStockIntent.PutExtra("RetailItemInventory", invConverter.SerializeItem(inventories));
                        StartActivity(itemStockIntent);
                    }
                    break;
            }
        }
    }
}
