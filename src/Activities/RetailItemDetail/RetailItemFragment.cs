/*
 * Shows one sale line of the shared current transaction and lets the user edit it. The screen
 * shows the item's name, variant, unit price, quantity, total, unit of measure, line discount,
 * image and stock at the terminal's store. The line number comes from the fragment arguments. On
 * resume and on transaction broadcasts the view is rebuilt through UpdateSaleLine, then
 * LoadSaleLine, then Update. Taps open numpad, unit-of-measure, variant, cross-sell and stock
 * screens, whose results come back through OnActivityResult by request code. Price and discount
 * edits may need a manager permission dialog before TransactionModel applies them. Image and stock
 * are fetched asynchronously, and stock only while the network is connected.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Graphics.Drawable;
using LSRetail.Omni.Domain.DataModel.Base;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Pos.Hints;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions.Discounts;
using LSRetail.Omni.Domain.Services.Pos.Items;
using LSRetail.Omni.Domain.Services.Pos.Transactions;
using LSPay.Domain.ExternalAccessoryManagement;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using Presentation.Activities.Base;
using Presentation.Activities.Numpad;
using Presentation.Activities.RetailItemCrossSell;
using Presentation.Activities.RetailItemStock;
using Presentation.Activities.SelectUnitOfMeasure;
using Presentation.Activities.SelectVariant;
using Presentation.Dialogs;
using Presentation.Models;
using Presentation.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Presentation.Views;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Items;
using LSRetail.Omni.Domain.DataModel.Base.Requests;
using LSRetail.Omni.Domain.DataModel.Base.Utils;
using ImageView = Android.Widget.ImageView;

namespace Presentation.Activities.RetailItemDetail
{
    public class RetailItemFragment : PosFragment, View.IOnClickListener, PopupMenu.IOnMenuItemClickListener
    {
        /// <summary>
        /// OnActivityResult uses these request codes to tell which screen returned a result, so
        /// each value must stay distinct from the others.
        /// </summary>
        private const int OverrideQtyRequestCode = 0;
        private const int OverridePriceRequestCode = 1;
        private const int LineDiscountAmountRequestCode = 2;
        private const int LineDiscountPercentRequestCode = 3;
        private const int SelectVariantRequestCode = 4;
        private const int SelectUomRequestCode = 10;

        private TransactionModel transactionModel;
        private RetailItemModel retailItemModel;
        private HintModel hintModel;
        private int saleLineNo;
        /// <summary>
        /// The line currently shown. UpdateSaleLine fetches it again from AppData.Transaction on
        /// every refresh, so edits made elsewhere in the transaction are picked up.
        /// </summary>
        private SaleLine saleLine;
        /// <summary>
        /// Holds the stock list from the last successful LoadStock. It stays null until then, and
        /// the stock screen opens only when this list is non-null and non-empty.
        /// </summary>
        private List<InventoryResponse> inventories;
        /// <summary>
        /// The number of sale lines seen at the last refresh. UpdateSaleLine compares it with the
        /// live count to detect a newly added line.
        /// </summary>
        private int saleLineCount;

        private AndroidX.AppCompat.Widget.AppCompatImageButton decreaseButton;
        private AndroidX.AppCompat.Widget.AppCompatImageButton increaseButton;
        private ColoredButton voidButton;
        private ColoredButton discountButton;
        private TextView retailItemName;
        private TextView qty;
        private TextView total;
        private TextView pricePerUnit;
        private ImageView itemImage;
        private TextView itemUOM;
        private TextView itemDiscount;
        private TextView itemStock;
        private ImageView crossSell;
        private TextView retailItemDetail;
        private TextView variant;

        /// <summary>
        /// Only the barcode flag is set here. OnCreateView reads "SaleLineId" from Arguments, so
        /// the caller has to supply those arguments before the fragment is shown.
        /// </summary>
        public static RetailItemFragment NewInstance(bool hasBarcodeScanner)
        {
            return new RetailItemFragment { HasBarcodeScanner = hasBarcodeScanner };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            transactionModel = new TransactionModel(Activity);
            retailItemModel = new RetailItemModel(Activity);
            hintModel = new HintModel(Activity);
            // Records the starting line count, so that lines added later (for example by a barcode
            // scan) make UpdateSaleLine switch to the new line.
            saleLineCount = AppData.Transaction.NumberOfSaleLines;

            HasOptionsMenu = true;

            View rootView = Presentation.Utils.Utils.ViewUtils.Inflate(inflater, Resource.Layout.RetailItemDetails, null);

            // On a tablet set to landscape, the totals area is hidden. Otherwise a
            // PosTotalFragment is placed there, but only on first creation, because after
            // recreation the child fragment manager restores its existing children.
            if (Activity is PosActivity && ((PosActivity) Activity).IsTablet && Utils.Utils.PreferenceUtils.GetBool(Activity, "UseLandscape"))
            {
                rootView.FindViewById(Resource.Id.posTotalFragmenContainer).Visibility = ViewStates.Gone;
            }
            else

                if (savedInstanceState == null)
            {
                var tran = ChildFragmentManager.BeginTransaction();
                tran.Replace(Resource.Id.posTotalFragmenContainer, RetailPos.PosTotalFragment.NewInstance());
                tran.Commit();
            }

            // The line number is kept separately from the line object, so later refreshes can
            // fetch the line again from the live transaction.
            saleLineNo = Arguments.GetInt("SaleLineId");
            saleLine = AppData.Transaction.GetSaleLine(saleLineNo);

            retailItemName = rootView.FindViewById<TextView>(Resource.Id.name);
            variant = rootView.FindViewById<TextView>(Resource.Id.variantId);
            variant.SetOnClickListener(this);
            retailItemDetail = rootView.FindViewById<TextView>(Resource.Id.itemStatusAsTextView);
            qty = rootView.FindViewById<TextView>(Resource.Id.qtyNumber);
            total = rootView.FindViewById<TextView>(Resource.Id.total);
            pricePerUnit = rootView.FindViewById<TextView>(Resource.Id.qtyTag);

            decreaseButton = rootView.FindViewById<AndroidX.AppCompat.Widget.AppCompatImageButton>(Resource.Id.decreaseButton);
            increaseButton = rootView.FindViewById<AndroidX.AppCompat.Widget.AppCompatImageButton>(Resource.Id.increaseButton);
            discountButton = rootView.FindViewById<ColoredButton>(Resource.Id.discount);
            voidButton = rootView.FindViewById<ColoredButton>(Resource.Id.cancelButton);
            decreaseButton.SetOnClickListener(this);
            increaseButton.SetOnClickListener(this);
            discountButton.SetOnClickListener(this);
            voidButton.SetOnClickListener(this);

            crossSell = rootView.FindViewById<ImageView>(Resource.Id.crossSell);
            crossSell.SetOnClickListener(this);

            // Wrapping the drawable before tinting lets the accent colour be applied through the
            // compat tint API on all platform levels.
            DrawableCompat.SetTint(
                DrawableCompat.Wrap(crossSell.Drawable),
                new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(Activity,Resource.Color.Accent)));

            itemImage = rootView.FindViewById<ImageView>(Resource.Id.image);
            itemUOM = rootView.FindViewById<TextView>(Resource.Id.uom);
            itemDiscount = rootView.FindViewById<TextView>(Resource.Id.discountTextView);
            itemStock = rootView.FindViewById<TextView>(Resource.Id.stockText);

            // These labels act as buttons; OnClick tells them apart by view id.
            qty.SetOnClickListener(this);
            pricePerUnit.SetOnClickListener(this);
            itemUOM.SetOnClickListener(this);
            itemStock.SetOnClickListener(this);

            return rootView;
        }

        /// <summary>
        /// Works out which line to show, redraws it, and then offers at most one hint. For example,
        /// if the transaction grew from 3 to 4 lines, the fragment switches to SaleLines[3], the
        /// last line added. The quantity hint is tried only when ShowHint for the stock hint
        /// returns false.
        /// </summary>
        private void UpdateSaleLine()
        {
            if (AppData.Transaction.NumberOfSaleLines > saleLineCount)
            {
                saleLineCount = AppData.Transaction.NumberOfSaleLines;
                saleLineNo = AppData.Transaction.SaleLines[saleLineCount - 1].LineNumber;
            }

            saleLine = AppData.Transaction.GetSaleLine(saleLineNo);
            LoadSaleLine();

            if (!hintModel.ShowHint(Activity, Hint.HintTypes.Priority_2, itemStock, Resource.String.Hint, Resource.String.HintGoToInventory))
            {
                hintModel.ShowHint(Activity, Hint.HintTypes.Priority_1, qty, Resource.String.Hint, Resource.String.HintDecreaseQuantity);
            }
        }

        /// <summary>
        /// Fills the fixed item fields and then calls Update for the values that change with edits.
        /// The image and stock text are cleared before the async loads start, so values from a
        /// previously shown line do not remain while the new ones are fetched.
        /// </summary>
        private void LoadSaleLine()
        {
            retailItemName.Text = saleLine.Item.Description;
            retailItemDetail.Text = saleLine.Item.Detail.Trim();

            // The variant label only appears for items with a selected variant. Tapping it opens
            // variant selection.
            if (saleLine.Item.SelectedVariant == null)
            {
                variant.Visibility = ViewStates.Gone;
            }
            else
            {
                variant.Visibility = ViewStates.Visible;
                variant.Text = saleLine.Item.SelectedVariant.ToString();
            }

            if (!saleLine.Item.CrossSellingExists)
            {
                crossSell.Visibility = ViewStates.Gone;
            }
            else
            {
                crossSell.Visibility = ViewStates.Visible;
            }

            Update();
            Utils.Utils.ImageUtils.ClearImageView(itemImage);
            itemStock.Text = string.Empty;
            LoadImage();
            LoadStock();
        }

        /// <summary>
        /// Refreshing on every resume picks up changes made while another screen (numpad, variant,
        /// stock) was on top.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            UpdateSaleLine();
        }

        /// <summary>
        /// Requests a square image sized from the ImageSize dimension, for the item and its
        /// selected variant (null when there is none). If no image comes back, the view stays
        /// cleared.
        /// </summary>
        private async void LoadImage()
        {
            int imageDimensions = Resources.GetDimensionPixelSize(Resource.Dimension.ImageSize);
            var image = await retailItemModel.ImageGetByRetailItemId(saleLine.Item.Id, saleLine.Item.SelectedVariant?.Id, new ImageSize(imageDimensions, imageDimensions));
            if (image != null)
                itemImage.SetImageBitmap(Utils.Utils.ImageUtils.DecodeImage(image.Image, true));
        }

        /// <summary>
        /// Returns at once when offline and leaves itemStock empty; NetworkChangedAsync relies on
        /// that empty text to retry later. An item without a variant is queried with an empty
        /// variant id.
        /// </summary>
        private async void LoadStock()
        {
            if (!AppData.NetworkManagerGetCurrent(Context).IsConnected)
            {
                return;
            }
            string variantId = string.Empty;
            if (saleLine.Item.SelectedVariant != null)
                variantId = saleLine.Item.SelectedVariant.Id;

            inventories = await retailItemModel.RetailItemsInStockGet(saleLine.Item.Id, variantId);
            if (inventories != null)
            {
                // Only the entry for the current terminal's store is shown. A quantity of zero or
                // less, or no entry for this store, shows the no-stock text. A null result leaves
                // the text empty.
                var storeInventory = inventories.FirstOrDefault(inv => inv.StoreId == AppData.TerminalGetCurrent(Activity).Store.Id);
                if (storeInventory != null)
                {
                    if (storeInventory.QtyInventory > 0)
                    {
                        itemStock.Text = string.Format(GetString(Resource.String.RetailItemInventory1),
                            storeInventory.QtyInventory);
                    }
                    else
                    {
                        itemStock.Text = Resources.GetString(Resource.String.NoStock);
                    }
                }
                else
                {
                    itemStock.Text = Resources.GetString(Resource.String.NoStock);
                }
            }
        }

        /// <summary>
        /// Both a general transaction update and an added item lead to a full refresh.
        /// UpdateSaleLine decides whether to switch to a new line.
        /// </summary>
        public override void BroadcastReceived(Intent intent)
        {
            base.BroadcastReceived(intent);

            switch (intent.Action)
            {
                case "Com.Lsretail.Omni.Pos.TransactionUpdated":
                case "Com.Lsretail.Omni.Pos.RetailItemAddedToTransaction":
                    {
                        UpdateSaleLine();

                        break;
                    }
            }
        }

        /// <summary>
        /// Redraws every value that can change after an edit: price, total, void state, quantity,
        /// discount button, unit of measure and discount label. It reads only the cached saleLine,
        /// so the caller must refresh that first when the transaction may have changed.
        /// </summary>
        private void Update()
        {
            if (saleLine.Item.UnitOfMeasure == null)
            {
                // When the item has a unit of measure, the price is formatted with the unit's
                // display string through the QtyPer text; otherwise only the rounded price is
                // shown.
                pricePerUnit.Text = saleLine.UnitPriceWithTax.RoundForDisplay(true, Utils.Utils.DecimalUtils.GetDecimalFormat(Activity));
            }
            else
            {
                pricePerUnit.Text = string.Format(Resources.GetString(Resource.String.QtyPer), saleLine.UnitPriceWithTax.RoundForDisplay(true, Utils.Utils.DecimalUtils.GetDecimalFormat(Activity)), saleLine.Item.UnitOfMeasure.DisplayString);
            }

            // A voided line shows the disabled text instead of a total. Its quantity buttons are
            // disabled and tinted grey, and the void button offers to undo the mark.
            if (saleLine.Voided)
            {
                voidButton.Text = Resources.GetString(Resource.String.MarkDisabled);
                total.Text = Resources.GetString(Resource.String.Disabled);

                decreaseButton.Enabled = false;
                increaseButton.Enabled = false;
                DrawableCompat.SetTint(decreaseButton.Drawable, new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(Activity, Resource.Color.DisableButton)));
                DrawableCompat.SetTint(increaseButton.Drawable, new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(Activity, Resource.Color.DisableButton)));
            }
            else
            {
                voidButton.Text = Resources.GetString(Resource.String.Remove);
                total.Text = saleLine.GrossAmount.RoundForDisplay(true, Utils.Utils.DecimalUtils.GetDecimalFormat(Activity));

                decreaseButton.Enabled = true;
                increaseButton.Enabled = true;
                DrawableCompat.SetTint(decreaseButton.Drawable, new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(Activity, Resource.Color.NegativeButton)));
                DrawableCompat.SetTint(increaseButton.Drawable, new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(Activity, Resource.Color.PositiveButton)));
            }

            // A return line always shows a minus sign before the absolute quantity. For example, a
            // stored quantity of 2 or -2 both appear as "-2".
            if (saleLine.IsReturnLine)
            {
                qty.Text = string.Format(Resources.GetString(Resource.String.QuantityOnly), "-" + Math.Abs(saleLine.Quantity));
            }
            else
            {
                qty.Text = string.Format(Resources.GetString(Resource.String.QuantityOnly), saleLine.Quantity);
            }

            // Discounts cannot be started on voided or return lines.
            if (saleLine.Voided || saleLine.IsReturnLine)
            {
                discountButton.Enabled = false;
            }
            else
            {
                discountButton.Enabled = true;
            }

            // The unit label is shown only when the item has both a current unit and a list of
            // units. The current unit is matched in that list by id and then looked up in the
            // local item repository. If the repository has no record, the label is hidden.
            if (saleLine.Item.ItemUnitOfMeasures == null || saleLine.Item.UnitOfMeasure == null || saleLine.Item.ItemUnitOfMeasures.Count == 0)
            {
                itemUOM.Visibility = ViewStates.Gone;
            }
            else
            {
                var itemUOM1 = saleLine.Item.ItemUnitOfMeasures.FirstOrDefault(x => x.Id == saleLine.Item.UnitOfMeasure.Id);

                var unitOfMeasureService = new ItemService();
                ILocalItemRepository db = new ItemRepository();
                LSRetail.Omni.Domain.DataModel.Base.Retail.UnitOfMeasure uom = unitOfMeasureService.UnitOfMeasureGetById(db, itemUOM1.Id);
                if (uom == null)
                {
                    this.itemUOM.Visibility = ViewStates.Gone;
                }
                else
                {
                    this.itemUOM.Text = uom.DisplayString;
                    this.itemUOM.Visibility = ViewStates.Visible;
                }
            }

            // The discount label appears only for a positive discount amount and is hidden
            // otherwise.
            if (saleLine.LineDiscount.Amount.Value > 0)
            {
                itemDiscount.Text = string.Format(GetString(Resource.String.RetailItemDiscountLabel), saleLine.LineDiscount.Amount.RoundForDisplay(true, Utils.Utils.DecimalUtils.GetDecimalFormat(Activity)));
                itemDiscount.Visibility = ViewStates.Visible;
            }
            else
            {
                itemDiscount.Text = string.Empty;
                itemDiscount.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// A scanned item is added with quantity 1. Once the line count grows, UpdateSaleLine
        /// switches the view to the new last line.
        /// </summary>
        protected override async void BarcodeScanned(string code, BarcodeType type)
        {
            await retailItemModel.AddItemToTransactionByItemBarcode(code, 1);
        }

        public void OnClick(View v)
        {
            // Default amounts passed to the numpad are formatted with the culture from the
            // configured decimal format, so they match how the numpad displays numbers.
            CultureInfo culture = DecimalUtils.GetCultureInfo(Utils.Utils.DecimalUtils.GetDecimalFormat(Activity));
            switch (v.Id)
            {
                // The cross-sell screen receives the item id and description and returns no
                // result.
                case Resource.Id.crossSell:
                    {
                        var intent = new Intent();
                        intent.SetClass(Activity, typeof(RetailItemCrossSellActivity));
                        intent.PutExtra("RetailItemId", saleLine.Item.Id);
                        intent.PutExtra("RetailItemDescription", saleLine.Item.Description);
                        StartActivity(intent);
                        break;
                    }

                // The quantity, void and price actions work on the cached saleLine object itself.
                case Resource.Id.decreaseButton:
                    transactionModel.DecreaseSaleLineQty(saleLine);
                    break;

                case Resource.Id.increaseButton:
                    transactionModel.IncreaseSaleLineQty(saleLine);
                    break;

                case Resource.Id.discount:
                    {
                        ShowDiscountPopup(v);
                    }
                    break;

                case Resource.Id.cancelButton:
                    transactionModel.VoidSaleLine(saleLine);
                    break;

                // The quantity numpad is capped at 10000. It allows as many decimals as the unit
                // of measure defines, or none when the item has no unit. The current quantity is
                // offered as the default.
                case Resource.Id.qtyNumber:
                    {
                        var intent = new Intent();
                        intent.SetClass(Activity, typeof(NumpadActivity));
                        intent.PutExtra("NumpadMode", (int)NumpadFragment.NumpadMode.QtyDecimalPlacesInput);
                        intent.PutExtra("NumpadTitle", Resources.GetString(Resource.String.ChangeQuantity));
                        intent.PutExtra("NumpadPrompt", Resources.GetString(Resource.String.NewQuantity));
                        intent.PutExtra("NumpadMax", 10000.ToString());
                        intent.PutExtra("NumpadDefaultAmount", saleLine.Quantity.ToString(culture));
                        intent.PutExtra("NumpadDecimals", saleLine.Item.UnitOfMeasure?.Decimals ?? 0);
                        StartActivityForResult(intent, OverrideQtyRequestCode);
                        break;
                    }

                // Tapping the price label opens a currency numpad prefilled with the current unit
                // price including tax. Its result goes through PriceOverride.
                case Resource.Id.qtyTag:
                    {
                        var intent = new Intent();
                        intent.SetClass(Activity, typeof(NumpadActivity));
                        intent.PutExtra("NumpadMode", (int)NumpadFragment.NumpadMode.CurrencyInput);
                        intent.PutExtra("NumpadTitle", Resources.GetString(Resource.String.ChangeUnitPrice));
                        intent.PutExtra("NumpadPrompt", Resources.GetString(Resource.String.NewUnitPrice));
                        intent.PutExtra("NumpadDefaultAmount", saleLine.UnitPriceWithTax.Value.ToString(culture));
                        StartActivityForResult(intent, OverridePriceRequestCode);

                        break;
                    }

                // The chosen unit id comes back under "RetailItemUomId" and is resolved in
                // OnActivityResult.
                case Resource.Id.uom:
                    {
                        var intent = new Intent();
                        intent.SetClass(Activity, typeof(SelectUnitOfMeasureActivity));
                        intent.PutExtra("RetailItemId", saleLine.Item.Id);
                        StartActivityForResult(intent, SelectUomRequestCode);

                        break;
                    }

                // Does nothing until a stock lookup has returned at least one entry. The full
                // list, for all stores, is passed to the stock screen as JSON.
                case Resource.Id.stockText:
                    {
                        if (inventories == null || inventories.Count <= 0)
                        {
                            return;
                        }

                        var jsonConverter = new GenericJsonConverter<List<InventoryResponse>>();
                        var intent = new Intent();
                        intent.SetClass(Activity, typeof(RetailItemStockActivity));
                        intent.PutExtra("RetailItemDescription", saleLine.Item.Description);
                        intent.PutExtra("RetailItemInventory", jsonConverter.SerializeItem(inventories));
                        StartActivity(intent);

                        break;
                    }

                // ReturnVariantId mode makes the selection screen return a variant id, which
                // OnActivityResult matches against the item's variants.
                case Resource.Id.variantId:
                    {
                        var intent = new Intent();
                        intent.SetClass(Activity, typeof(SelectVariantActivity));
                        intent.PutExtra("RetailItemId", saleLine.Item.Id);
                        intent.PutExtra("VariantMode", (int)SelectVariantFragment.SelectVariantMode.ReturnVariantId);
                        StartActivityForResult(intent, SelectVariantRequestCode);

                        break;
                    }
            }
        }

        /// <summary>
        /// On reconnect, stock is fetched only if no text has been shown yet. The image is always
        /// loaded again, and the stock label is made visible. On disconnect, the label is hidden
        /// only when it has nothing to show, so a stock value already loaded stays visible.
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
                LoadImage();
                itemStock.Visibility = ViewStates.Visible;
            }
            else
            {
                if (string.IsNullOrEmpty(itemStock.Text))
                {
                    itemStock.Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// The popup offers amount and percent discounts. Its choices are handled by
        /// OnMenuItemClick.
        /// </summary>
        private void ShowDiscountPopup(View v)
        {
            var popup = new PopupMenu(Activity, v);
            popup.SetOnMenuItemClickListener(this);
            popup.Inflate(Resource.Menu.DiscountPopup);
            popup.Show();
        }

        /// <summary>
        /// Both choices first check the item's DiscountAllowed flag and show a warning dialog when
        /// it is off. The method always returns false.
        /// </summary>
        public bool OnMenuItemClick(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.popup_line_discount_amount:
                    if (saleLine.Item.DiscountAllowed)
                    {
                        var intent = new Intent();
                        intent.SetClass(Activity, typeof(NumpadActivity));
                        // The numpad is prefilled only when the existing discount was entered the
                        // same way (as an amount here) and is positive. Otherwise it starts empty.
                        if (saleLine.LineDiscount != null && saleLine.LineDiscount.EntryType == DiscountEntryType.Amount)
                        {
                            if (saleLine.LineDiscount.Amount.Value > 0)
                                intent.PutExtra("NumpadDefaultAmount", Math.Abs(saleLine.LineDiscount.Amount.Value).ToString(DecimalUtils.GetCultureInfo(Utils.Utils.DecimalUtils.GetDecimalFormat(Activity))));
                        }
                        intent.PutExtra("NumpadMode", (int) NumpadFragment.NumpadMode.CurrencyInput);
                        intent.PutExtra("NumpadTitle", Resources.GetString(Resource.String.LineDiscountAmount));
                        intent.PutExtra("NumpadPrompt", Resources.GetString(Resource.String.LineDiscountAmountPrompt));
                        StartActivityForResult(intent, LineDiscountAmountRequestCode);
                    }
                    else
                    {
                        var warningDialog = new AsyncDialog(Context);
                        warningDialog.SetMessage(GetString(Resource.String.ItemDiscountNotAllowed));
                        warningDialog.SetTitle(GetString(Resource.String.NotificationTitle));
                        warningDialog.SetPositiveButton(Resource.String.ok);
                        warningDialog.Show();
                    }
                    break;
                case Resource.Id.popup_line_discount_percent:
                    if (saleLine.Item.DiscountAllowed)
                    {
                        var intent = new Intent();
                        intent.SetClass(Activity, typeof(NumpadActivity));
                        // As with the amount entry, an existing percentage is offered only when it
                        // was entered as a percent and is greater than zero.
                        if (saleLine.LineDiscount != null && saleLine.LineDiscount.EntryType == DiscountEntryType.Percent)
                        {
                            if (saleLine.LineDiscount.Percentage > 0)
                                intent.PutExtra("NumpadDefaultAmount", saleLine.LineDiscount.Percentage.ToString());
                        }

                        intent.PutExtra("NumpadMode", (int) NumpadFragment.NumpadMode.PercentigeInput);
                        intent.PutExtra("NumpadTitle", Resources.GetString(Resource.String.LineDiscountPercent));
                        intent.PutExtra("NumpadPrompt", Resources.GetString(Resource.String.LineDiscountPercentPrompt));
                        StartActivityForResult(intent, LineDiscountPercentRequestCode);
                    }
                    else
                    {
                        var warningDialog = new AsyncDialog(Context);
                        warningDialog.SetMessage(GetString(Resource.String.ItemDiscountNotAllowed));
                        warningDialog.SetTitle(GetString(Resource.String.NotificationTitle));
                        warningDialog.SetPositiveButton(Resource.String.ok);
                        warningDialog.Show();
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Anything other than an Ok result is ignored. For numeric results, decimal.TryParse
        /// leaves result at 0 when the text does not parse, and that 0 is passed on.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode == (int)Result.Ok)
            {
                // A quantity override is applied straight away, with no permission check, and the
                // view is redrawn.
                if (requestCode == OverrideQtyRequestCode)
                {
                    decimal.TryParse(data.Extras.GetString("NumpadResult"), out var result);
                    transactionModel.OverrideSaleLineQty(saleLine, result);

                    Update();
                }
                else if (requestCode == OverridePriceRequestCode)
                {
                    decimal.TryParse(data.Extras.GetString("NumpadResult"), out var result);
                    PriceOverride(result);
                }
                else if (requestCode == LineDiscountAmountRequestCode)
                {
                    decimal.TryParse(data.Extras.GetString("NumpadResult"), out var result);
                    LineDiscountAmount(result);
                }
                else if (requestCode == LineDiscountPercentRequestCode)
                {
                    decimal.TryParse(data.Extras.GetString("NumpadResult"), out var result);
                    LineDiscountPercent(result);
                }
                else if (requestCode == SelectUomRequestCode)
                {
                    string uomId = data.Extras.GetString("RetailItemUomId");
                    UnitOfMeasure unitOfMeasure = retailItemModel.UnitOfMeasureGetById(uomId);
                    if (unitOfMeasure != null)
                    {
                        saleLine.Item.UnitOfMeasure = unitOfMeasure;
                        AppData.Transaction.Calculate(true);
                        transactionModel.TransactionChanged(true);
                        Update();
                    }
                }
                else if (requestCode == SelectVariantRequestCode)
                {
                    string variantId = data.Extras.GetString("RetailItemVariantId");
                    if (saleLine.Item is RetailItem ri)
                    {
                        ri.SelectedVariant = ri.Variants.FirstOrDefault(x => x.Id == variantId);
                        transactionModel.TransactionChanged(true);
                        Update();
                    }
                }
            }
        }

        /// <summary>
        /// A percentage above the staff member's limit needs manager approval, and any dialog
        /// result other than Option1 cancels. For example, with a limit of 10, entering 15 opens
        /// the dialog.
        /// </summary>
        private async void LineDiscountPercent(decimal percent)
        {
            if (AppData.TerminalGetCurrent(Context).Staff.MaxDiscountToGivePercent() < percent)
            {
                var result = await new ManagerPermissionDialog(Context, PermissionEntry.OverrideDiscountLine).Show();
                if (result != AsyncDialog.PosDialogResult.Option1)
                    return;
            }
            transactionModel.LineDiscountPercentage(saleLine, percent);

            Update();
        }

        /// <summary>
        /// Compares the amount with the staff member's amount limit. If reading that limit throws
        /// an LSOmniException with the max-discount-percent status, the limit is worked out from
        /// the percent limit instead. For example, 10 percent of a gross amount of 50 gives 5, so
        /// entering 7 needs approval. Any other exception is rethrown.
        /// </summary>
        private async void LineDiscountAmount(decimal amount)
        {
            try
            {
                if (AppData.TerminalGetCurrent(Context).Staff.MaxDiscountToGiveAmount() < amount)
                {
                    var result = await new ManagerPermissionDialog(Context, PermissionEntry.MaximumDiscountAmountPerLine).Show();
                    if (result != AsyncDialog.PosDialogResult.Option1)
                        return;
                }
            }
            catch (LSOmniException x)
            {
                if (x.StatusCode == StatusCode.PermissionMaxDiscountPercent)
                {
                    if ((AppData.TerminalGetCurrent(Context).Staff.MaxDiscountToGivePercent() / 100) * saleLine.GrossAmount.Value
                        < amount)
                    {
                        var result = await new ManagerPermissionDialog(
                            Context,
                            PermissionEntry.MaximumDiscountAmountPerLine).Show();
                        if (result != AsyncDialog.PosDialogResult.Option1)
                            return;
                    }
                }
                else
                {
                    throw;
                }
            }

            transactionModel.LineDiscountAmount(saleLine, amount);

            Update();
        }

        /// <summary>
        /// NotAllowed always needs manager approval. UpOnly needs it only for a lower price, and
        /// DownOnly only for a higher one. For example, with a unit price of 10 under UpOnly,
        /// entering 8 opens the dialog. Any other permission value applies the price directly.
        /// </summary>
        private async void PriceOverride(decimal price)
        {
            PriceOverridePermission priceOverridePermission = AppData.TerminalGetCurrent(Context).Staff.CanPriceOverride();

            if (priceOverridePermission == PriceOverridePermission.NotAllowed
                || priceOverridePermission == PriceOverridePermission.UpOnly && price < saleLine.UnitPriceWithTax.Value
                || priceOverridePermission == PriceOverridePermission.DownOnly && price > saleLine.UnitPriceWithTax.Value)
            {
                var result = await new ManagerPermissionDialog(Context, PermissionEntry.OverridePrice).Show();
                if (result != AsyncDialog.PosDialogResult.Option1)
                    return;
            }

            transactionModel.OverrideSaleLinePrice(saleLine, price);
            Update();
        }
    }
}
