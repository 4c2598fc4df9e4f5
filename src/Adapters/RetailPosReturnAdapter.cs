/*
 * Fills a RecyclerView with the lines of a receipt transaction that is being returned.
 * SetTransaction stores the receipt and redraws every row. For each receipt line, OnBindViewHolder
 * searches AppData.Transaction for a matching return line and shows either what has been returned
 * so far or a zero price. It then fetches the item image asynchronously and uses the image view's
 * Tag to drop results for rows that have been rebound. Taps on the row, the decrease button and
 * the increase button become an ItemClickType, which is passed with the row's SaleLine to the
 * listener given to the constructor.
 */
using Android;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using LSRetail.Omni.Domain.DataModel.Base.Base;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions.Discounts;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using Presentation.Views;
using System;
using System.Linq;
using Presentation.Activities.RetailPosReturn;
using ImageView = Android.Widget.ImageView;

namespace Presentation.Adapters
{
    public class RetailPosReturnAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Called with the SaleLine at the tapped position and which control was pressed.
        /// </summary>
        private readonly Action<SaleLine, ItemClickType> itemClickedListener;

        private RetailItemModel itemModel;
        /// <summary>
        /// Stays null until SetTransaction; ItemCount then reports 0, so no row is bound without a
        /// transaction.
        /// </summary>
        private RetailTransaction transaction;

        public RetailPosReturnAdapter(Context context, Action<SaleLine, ItemClickType> itemClickedListener)
        {
            this.itemClickedListener = itemClickedListener;
            itemModel = new RetailItemModel(context);
        }

        /// <summary>
        /// Every row is rebound, recomputing its match against AppData.Transaction.
        /// </summary>
        public void SetTransaction(RetailTransaction transaction)
        {
            this.transaction = transaction;
            NotifyDataSetChanged();
        }

        public override int ItemCount
        {
            get
            {
                if (transaction?.SaleLines == null) return 0;
                return transaction.SaleLines.Count;
            }
        }

        /// <summary>
        /// Everything up to the image request runs during the bind; the image part finishes later,
        /// possibly after this holder has been reused for another position.
        /// </summary>
        public override async void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var saleLineViewHolder = holder as RetailPosReturnViewHolder;
            var saleLine = transaction.SaleLines[position];
            if (saleLine == null || saleLineViewHolder == null) return;


            decimal itemQuantity = 0;
            Money price = null;
            Money discount = null;
            Money originalUnitPrice = null;

            var alreadyReturned = AppData.Transaction.SaleLines.FirstOrDefault(x => 
                !x.Voided && x.Item?.Id == saleLine.Item?.Id
                && x.Item?.SelectedVariant?.Id == saleLine?.Item?.SelectedVariant?.Id
                && x.Item?.UnitOfMeasure?.Id == saleLine?.Item?.UnitOfMeasure?.Id
                && x.OriginalTransactionLineNo == saleLine.LineNumber);

            // Only a negative quantity counts as returned: a matched line at -2 shows quantity 2,
            // while a match at zero or above takes the else branch.
            if(alreadyReturned != null && alreadyReturned.Quantity < 0)
            {
                itemQuantity = -alreadyReturned.Quantity;
                price = alreadyReturned.GrossAmount;

                // With no discount entries the manual discount is shown; otherwise only the first
                // entry's amount is used.
                if(alreadyReturned.Discounts.Count == 0)
                {
                    discount = alreadyReturned.ManualDiscount.Amount;
                }
                else if(alreadyReturned.Discounts.Count > 0)
                {
                    discount = alreadyReturned.Discounts.First().Amount;
                }
            }
            else
            {
                // Nothing has been returned yet, so the price shows zero in the current terminal's
                // store currency.
                price = new Money(0, AppData.TerminalGetCurrent(saleLineViewHolder.ItemPrice.Context).Store.Currency);

                if (saleLine.Discounts.Count > 0)
                {
                    // The receipt line's discount is spread per unit, so 6.00 over a quantity of 3
                    // shows 2.00.
                    discount = new Money(saleLine.Discounts.First().Amount.Value, AppData.TerminalGetCurrent(saleLineViewHolder.ItemDiscount.Context).Store.Currency);
                    discount.Value = discount.Value / saleLine.Quantity;
                }
                else if(alreadyReturned != null && alreadyReturned.ManualDiscount.Amount.Value != 0)
                {
                    discount = new Money(alreadyReturned.ManualDiscount.Amount.Value, AppData.TerminalGetCurrent(saleLineViewHolder.ItemDiscount.Context).Store.Currency);
                    discount.Value = discount.Value / saleLine.Quantity;
                }
                else
                {
                    discount = new Money(0, AppData.TerminalGetCurrent(saleLineViewHolder.ItemDiscount.Context).Store.Currency);
                }
               
            }

            saleLineViewHolder.ItemView.SetBackgroundResource(Resource.Drawable.rounded_corners_sales_line_bg_left);
            
            saleLineViewHolder.ItemPrice.Text = price.RoundForDisplay(true, DecimalUtils.GetDecimalFormat(saleLineViewHolder.ItemPrice.Context));

            // The original unit price always comes from the receipt line, with tax, in the current
            // store currency.
            originalUnitPrice = new Money(saleLine.UnitPriceWithTax.Value, AppData.TerminalGetCurrent(saleLineViewHolder.ItemDiscount.Context).Store.Currency);

            saleLineViewHolder.ItemOriginalPrice.Text = string.Format(saleLineViewHolder.ItemOriginalPrice.Context.GetString(Resource.String.return_unit_price), originalUnitPrice.RoundForDisplay(true, DecimalUtils.GetDecimalFormat(saleLineViewHolder.ItemDiscount.Context)));

            // A positive value exists only after a negative match, so 2 returned shows "-2" in the
            // return colour; otherwise 0 shows in the normal colour.
            if (itemQuantity > 0)
            {
                saleLineViewHolder.ItemQty.Text = string.Format(saleLineViewHolder.ItemQty.Context.GetString(Resource.String.return_quantity), "-" + itemQuantity.ToString());
                saleLineViewHolder.ItemQty.SetTextColor(new Color(ContextCompat.GetColor(saleLineViewHolder.ItemQty.Context, Resource.Color.TransactionQtyReturn)));
            }
            else
            {
                saleLineViewHolder.ItemQty.Text = string.Format(saleLineViewHolder.ItemQty.Context.GetString(Resource.String.return_quantity), itemQuantity);
                saleLineViewHolder.ItemQty.SetTextColor(new Color(ContextCompat.GetColor(saleLineViewHolder.ItemQty.Context, Resource.Color.SalesQtyNormal)));
            }
            

            // The price turns the return colour only for a matched return line with a nonzero
            // quantity; every other case uses the normal colour.
            if (alreadyReturned != null)
            {
                if ((alreadyReturned.Voided || alreadyReturned.IsReturnLine))
                {
                    if(alreadyReturned.Quantity != 0)
                    {
                        saleLineViewHolder.ItemPrice.SetTextColor(new Color(ContextCompat.GetColor(saleLineViewHolder.ItemPrice.Context, Resource.Color.TransactionQtyReturn)));
                    }
                    else
                    {
                        saleLineViewHolder.ItemPrice.SetTextColor(new Color(ContextCompat.GetColor(saleLineViewHolder.ItemPrice.Context, Resource.Color.SalesQtyNormal)));
                    }
                }
                else
                {
                    saleLineViewHolder.ItemPrice.SetTextColor(new Color(ContextCompat.GetColor(saleLineViewHolder.ItemPrice.Context, Resource.Color.SalesQtyNormal)));
                }
            }
            else
            {
                saleLineViewHolder.ItemPrice.SetTextColor(new Color(ContextCompat.GetColor(saleLineViewHolder.ItemPrice.Context, Resource.Color.SalesQtyNormal)));
            }

            // A zero discount hides the view. Otherwise rows with nothing returned use the
            // discount_disc format and return colour, and returned rows use the prefixed format
            // and normal discount colour.
            if (discount.Value == 0)
            {
                saleLineViewHolder.ItemDiscount.Visibility = ViewStates.Gone;
            }
            else
            {
                if (itemQuantity == 0)
                {
                    saleLineViewHolder.ItemDiscount.Text = string.Format(saleLineViewHolder.ItemDiscount.Context.GetString(Resource.String.discount_disc), discount.RoundForDisplay(true, DecimalUtils.GetDecimalFormat(saleLineViewHolder.ItemDiscount.Context)));
                    saleLineViewHolder.ItemDiscount.SetTextColor(new Color(ContextCompat.GetColor(saleLineViewHolder.ItemPrice.Context, Resource.Color.SalesDiscountReturn)));
                }
                else
                {
                    saleLineViewHolder.ItemDiscount.Text = string.Format(saleLineViewHolder.ItemDiscount.Context.GetString(Resource.String.discount_disc_prefix), discount.RoundForDisplay(true, DecimalUtils.GetDecimalFormat(saleLineViewHolder.ItemDiscount.Context)));
                    saleLineViewHolder.ItemDiscount.SetTextColor(new Color(ContextCompat.GetColor(saleLineViewHolder.ItemPrice.Context, Resource.Color.SalesDiscount)));
                }
                saleLineViewHolder.ItemDiscount.Visibility = ViewStates.Visible;
            }

            // Shows the receipt line's own quantity.
            saleLineViewHolder.ItemReturn.Text = "Can Return: " + saleLine.Quantity.ToString();

            if (saleLine.Item != null)
            {
                saleLineViewHolder.ItemName.Text = saleLine.Item.Description;

                if (saleLine.Item.SelectedVariant != null)
                {
                    saleLineViewHolder.ItemVariant.Visibility = ViewStates.Visible;
                    saleLineViewHolder.ItemVariant.Text = saleLine.Item.SelectedVariant.ToString();
                }
                else
                {
                    saleLineViewHolder.ItemVariant.Visibility = ViewStates.Gone;
                }

                // Clearing the tag and picture first stops a recycled row from showing the
                // previous item's image while the new one loads.
                saleLineViewHolder.Image.Tag = string.Empty;

                ImageUtils.ClearImageView(saleLineViewHolder.Image);

                // The tag records which item this load is for. After the await, the image is
                // applied only if the tag still holds that Id, meaning the row was not rebound
                // meanwhile.
                saleLineViewHolder.Image.Tag = saleLine.Item.Id;
                var w = 100;
                // The image is requested at 100 by 100.
                var image = await itemModel.ImageGetByRetailItemId(saleLine.Item.Id, saleLine.Item.SelectedVariant?.Id, new ImageSize(w, w));

                if (image == null)
                {
                    if (saleLineViewHolder?.Image != null && saleLineViewHolder.Image.Tag?.ToString() == saleLine.Item.Id)
                    {
                        // Clearing the tag marks this load as finished and leaves the cleared view
                        // in place.
                        saleLineViewHolder.Image.Tag = null;
                    }
                }
                else
                {
                    if (saleLineViewHolder?.Image != null && saleLineViewHolder.Image.Tag?.ToString() == saleLine.Item.Id)
                    {
                        saleLineViewHolder.Image.Tag = null;
                        // The decoded image is drawn inside a circular drawable.
                        saleLineViewHolder.Image.SetImageDrawable(new ImageUtils.CircleDrawable(ImageUtils.DecodeImage(image.Image)));
                    }
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The position is turned back into a sale line at tap time, so it uses the latest
            // transaction; NoPosition, which a row being removed can report, is ignored.
            return new RetailPosReturnViewHolder(ViewUtils.Inflate(LayoutInflater.From(parent.Context), Resource.Layout.ProductCatalogue_ProductListItemReturn, parent, true),
                (position, clickType) => { if (position != RecyclerView.NoPosition) itemClickedListener(transaction.SaleLines[position], clickType); });
        }

        /// <summary>
        /// Looks up its views once and listens for clicks on both quantity buttons and on the whole
        /// row.
        /// </summary>
        private class RetailPosReturnViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
        {
            private readonly Action<int, ItemClickType> itemClicked;

            public RetailPosReturnViewHolder(View itemView, Action<int, ItemClickType> itemClicked) : base(itemView)
            {
                ItemName = itemView.FindViewById<TextView>(Resource.Id.ProductName);
                ItemQty = itemView.FindViewById<TextView>(Resource.Id.Qty);
                ItemOriginalPrice = itemView.FindViewById<TextView>(Resource.Id.ProductOriginalPrice);
                ItemPrice = itemView.FindViewById<TextView>(Resource.Id.ProductPrice);
                ItemVariant = itemView.FindViewById<TextView>(Resource.Id.ProductVariant);
                ItemDiscount = itemView.FindViewById<TextView>(Resource.Id.ProductDiscount);
                ItemReturn = itemView.FindViewById<TextView>(Resource.Id.ProductReturned);
                DecreaseQty = itemView.FindViewById<ColoredButton>(Resource.Id.DecreaseQty);
                IncreaseQty = itemView.FindViewById<ColoredButton>(Resource.Id.IncreaseQty);
                Image = itemView.FindViewById<ImageView>(Resource.Id.ProductImage);
                this.itemClicked = itemClicked;

                DecreaseQty.SetOnClickListener(this);
                IncreaseQty.SetOnClickListener(this);
                itemView.SetOnClickListener(this);
            }

            public TextView ItemName { get; private set; }
            public TextView ItemQty { get; private set; }
            public TextView ItemPrice { get; private set; }
            public TextView ItemVariant { get; private set; }
            public TextView ItemDiscount { get; private set; }
            public TextView ItemReturn { get; private set; }
            public TextView ItemOriginalPrice { get; private set; }
            public ColoredButton DecreaseQty { get; private set; }
            public ColoredButton IncreaseQty { get; private set; }
            public ImageView Image { get; private set; }

            public void OnClick(View v)
            {
                // Each of the two buttons maps to its own click type, and any other view, meaning
                // the row itself, maps to Normal.
                switch (v.Id)
                {
                    case Resource.Id.DecreaseQty:
                        // AdapterPosition is read at tap time and may be NoPosition, which the
                        // adapter's callback drops.
                        itemClicked(AdapterPosition, ItemClickType.DecreaseQuantity);
                        break;
                    case Resource.Id.IncreaseQty:
                        itemClicked(AdapterPosition, ItemClickType.IncreaseQuantity);
                        break;
                    default:
                        itemClicked(AdapterPosition, ItemClickType.Normal);
                        break;
                }
            }
        }
    }
}
