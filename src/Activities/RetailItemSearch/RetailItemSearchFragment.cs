/*
 * Searches retail items by text or barcode and acts on the chosen item according to the mode.
 * ItemSearch adds one unit to the current transaction and closes the screen. ItemLookup opens the
 * item's detail screen, going through variant selection first when the item has variants. Each
 * submitted query is tried as a barcode first and only then as a text search. Barcodes also arrive
 * from the camera scanner, from query text ending in a newline, and through the BarcodeScanned
 * override.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using LSPay.Domain.ExternalAccessoryManagement;
using LSRetail.Omni.Domain.DataModel.Pos.Barcodes;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Items.SpecialCase;
using Presentation.Activities.Base;
using Presentation.Activities.RetailItemLookupDetail;
using Presentation.Activities.SelectVariant;
using Presentation.Adapters;
using Presentation.Models;
using Presentation.Utils;
using ZXing.Mobile;
using static AndroidX.AppCompat.Widget.SearchView;
using static Presentation.Utils.Utils;

namespace Presentation.Activities.RetailItemSearch
{
    public class RetailItemSearchFragment : PosFragment, IOnQueryTextListener, View.IOnClickListener, IOnCloseListener
    {
        /// <summary>
        /// Request code that identifies the variant picker's result in OnActivityResult.
        /// </summary>
        private const int SelectVariantRequestCode = 0;
        private RecyclerView items;
        private RetailItemSearchAdapter adapter;
        private TransactionModel transactionModel;
        private RetailItemModel retailItemModel;
        private RetailItemModel itemModel;
        private SearchView searchKey;
        private RetailItemSearchMode mode;
        public enum RetailItemSearchMode
        {
            ItemSearch,
            ItemLookup
        }

        public override Color TabletBackgroundColor => new Color(ContextCompat.GetColor(Activity, Resource.Color.background_gray_xlight));

        /// <summary>
        /// The mode is stored both in the field and as SearchMode in the arguments. Only the
        /// arguments survive the fragment being recreated, and OnCreateView reads the mode back
        /// from them.
        /// </summary>
        public static RetailItemSearchFragment NewInstance(bool hasBarcodeScanner, RetailItemSearchMode mode = RetailItemSearchMode.ItemSearch)
        {
            Bundle arguments = new Bundle();
            arguments.PutInt("SearchMode", (int)mode);
            return new RetailItemSearchFragment { HasBarcodeScanner = hasBarcodeScanner, mode = mode, Arguments = arguments };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            HasOptionsMenu = true;
            // Set to true here, whatever NewInstance received.
            HasBarcodeScanner = true;

            // A bundle without SearchMode, such as intent extras from a caller that set none,
            // keeps the current field value, which is ItemSearch by default.
            if (Arguments != null && Arguments.ContainsKey("SearchMode"))
            {
                mode = (RetailItemSearchMode)Arguments.GetInt("SearchMode");
            }

            if (mode == RetailItemSearchMode.ItemLookup)
            {
                Activity.SetTitle(Resource.String.retail_home_item_lookup);
            }
            else
            {
                Activity.SetTitle(Resource.String.retail_home_item_search);
            }

            View view = ViewUtils.Inflate(inflater, Resource.Layout.fragment_retail_item_search, null, true);

            itemModel = new RetailItemModel(Activity);
            transactionModel = new TransactionModel(Activity);
            retailItemModel = new RetailItemModel(Activity);

            items = view.FindViewById<RecyclerView>(Resource.Id.list);
            adapter = new RetailItemSearchAdapter(Activity, item =>
            {
                if (mode == RetailItemSearchMode.ItemSearch)
                {
                    transactionModel.AddItemToRetailTransaction(item, 1);
                    Activity.Finish();
                }
                else if (mode == RetailItemSearchMode.ItemLookup)
                {
                    LookupItemSelected(item.Id);
                }
            });

            items.SetLayoutManager(new LinearLayoutManager(Activity) { Orientation = RecyclerView.Vertical });
            items.AddItemDecoration(new DefaultItemDecoration(Resources.GetDimensionPixelSize(Resource.Dimension.margin_small)));
            items.HasFixedSize = true;
            items.SetAdapter(adapter);

            LoadSearch("");


            searchKey = view.FindViewById<SearchView>(Resource.Id.searchkey);
            searchKey.SetIconifiedByDefault(false);
            searchKey.SetOnQueryTextListener(this);
            searchKey.SetOnSearchClickListener(this);
            searchKey.SetOnCloseListener(this);

            return view;
        }

        /// <summary>
        /// Items with variants go to the variant picker in ReturnVariantId mode and continue in
        /// OnActivityResult. Other items open the detail screen directly, with empty variant and
        /// unit ids.
        /// </summary>
        private void LookupItemSelected(string itemId)
        {
            if (retailItemModel.RetailItemHasVariant(itemId))
            {
                Intent intent = new Intent();
                intent.SetClass(Activity, typeof(SelectVariantActivity));
                intent.PutExtra("RetailItemId", itemId);
                intent.PutExtra("VariantMode", (int)SelectVariantFragment.SelectVariantMode.ReturnVariantId);
                StartActivityForResult(intent, SelectVariantRequestCode);
            }
            else
            {
                LookupVariantItemSelected(itemId, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Only a successful result for SelectVariantRequestCode is handled. The picked item and
        /// variant ids open the detail screen with no unit of measure.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == (int)Result.Ok)
            {
                if (requestCode == SelectVariantRequestCode)
                {
                    string retailId = data.Extras.GetString("RetailItemId");
                    string variantId = data.Extras.GetString("RetailItemVariantId");

                    LookupVariantItemSelected(retailId, variantId, string.Empty);
                }
            }
        }

        /// <summary>
        /// All three extras are always put, so the detail screen finds the keys even when the
        /// values are empty strings.
        /// </summary>
        private void LookupVariantItemSelected(string itemId, string variantId, string uomId)
        {
            Intent intent = new Intent();
            intent.SetClass(Activity, typeof(RetailItemLookupDetailActivity));
            intent.PutExtra("RetailItemId", itemId);
            intent.PutExtra("RetailItemVariantId", variantId);
            intent.PutExtra("RetailItemUomId", uomId);
            StartActivity(intent);
        }

        /// <summary>
        /// The key is first looked up as a barcode. If it resolves to a real item (not null and not
        /// an UnknownRetailItem), it is handled as a manually entered barcode and the list stays
        /// unchanged. Otherwise a text search runs, and a null result keeps the current list.
        /// </summary>
        private async void LoadSearch(string searchKey)
        {
            BarcodeLookupResult barcodeItem = await itemModel.GetRetailItemByBarcode(searchKey, false);
            if ((barcodeItem != null) && (barcodeItem.RetailItem != null) && !(barcodeItem.RetailItem is UnknownRetailItem))
            {
                HandleBarcodeScanned(searchKey, BarcodeType.Manual);
            }
            else
            {
                List<RetailItem> results = await itemModel.RetailItemSearch(searchKey);
                if (results != null)
                {
                    adapter.SetItems(results);
                }
            }
        }

        public bool OnQueryTextChange(string newText)
        {
            // An emptied box reloads the default list; the newline check below still runs
            // afterwards.
            if (string.IsNullOrEmpty(newText))
            {
                LoadSearch("");
            }

            // Text ending with a newline is handled as a barcode
            if (newText.EndsWith("\n"))
            {
                // TrimEnd drops every trailing newline, so 'ABC\n\n' becomes barcode 'ABC'.
                // Returning true marks the change as handled.
                string barcode = newText.TrimEnd('\n');
                HandleBarcodeScanned(barcode, BarcodeType.Manual);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes focus from the search box, then searches. Returning false leaves the
        /// SearchView's default submit handling in place.
        /// </summary>
        public bool OnQueryTextSubmit(string query)
        {
            searchKey.ClearFocus();
            LoadSearch(query);
            return false;
        }

        public void OnClick(View v)
        {
        }

        /// <summary>
        /// Closing the search box reloads the default list; returning false keeps the default close
        /// behaviour.
        /// </summary>
        public bool OnClose()
        {
            LoadSearch("");
            return false;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.barcode_menu, menu);

        }

        /// <summary>
        /// Ignored while the fragment is not visible to the user. In ItemSearch mode the
        /// transaction model resolves the barcode and adds one unit before the screen closes. In
        /// ItemLookup mode, a barcode that resolves to no item is dropped. Otherwise the item's
        /// selected variant and unit of measure ids, or empty strings, go to the detail screen.
        /// </summary>
        protected override async void BarcodeScanned(string code, BarcodeType type)
        {
            if (!UserVisibleHint)
            {
                return;
            }

            if (mode == RetailItemSearchMode.ItemSearch)
            {
                await retailItemModel.AddItemToTransactionByItemBarcode(code, 1);
                Activity.Finish();
            }
            else if (mode == RetailItemSearchMode.ItemLookup)
            {
                BarcodeLookupResult item = await retailItemModel.GetRetailItemByBarcode(code, true);
                if (item?.RetailItem == null)
                {
                    return;
                }
                string itemVariantId = string.Empty;

                if (item?.RetailItem.SelectedVariant != null)
                {
                    itemVariantId = item.RetailItem.SelectedVariant.Id;
                }

                string itemUomId = string.Empty;

                if (item?.RetailItem.UnitOfMeasure != null)
                {
                    itemUomId = item.RetailItem.UnitOfMeasure.Id;
                }

                LookupVariantItemSelected(item?.RetailItem.Id, itemVariantId, itemUomId);
            }
        }

        /// <summary>
        /// Opens the camera scanner, limited to the formats CameraBarcodeScannerUtils supports;
        /// Initialize receives the application before a scanner is created. A cancelled or empty
        /// scan does nothing. Otherwise the text and the converted barcode type go to
        /// HandleBarcodeScanned.
        /// </summary>
        private async void ScanBarcode()
        {
            MobileBarcodeScanningOptions options = new MobileBarcodeScanningOptions
            {
                PossibleFormats = CameraBarcodeScannerUtils.GetSupportedBarcodeFormats()
            };

            MobileBarcodeScanner.Initialize(Activity.Application);
            MobileBarcodeScanner scanner = new MobileBarcodeScanner();
            var item = await scanner.Scan(options);
            if (item != null && !string.IsNullOrEmpty(item.Text))
            {
                HandleBarcodeScanned(item.Text, CameraBarcodeScannerUtils.BarcodeFormatToBarcodeType(item.BarcodeFormat));
            }
        }

        /// <summary>
        /// The barcode item, inflated in OnCreateOptionsMenu, starts the camera scan; base handling
        /// still runs.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.barcode)
            {
                ScanBarcode();
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
