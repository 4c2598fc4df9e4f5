/*
 * Fills a RecyclerView from the current AppData.Transaction. Sale lines are listed newest first,
 * and an optional contact row sits at position 0 whenever a loyalty contact or customer is
 * attached. ItemCount, GetItemViewType, GetItem and the click mapping in OnCreateViewHolder all
 * apply the same rule: when HasLoyaltyContactOrCustomer is true, every sale line moves down by one
 * position. Binding reads the transaction live on each call and does not copy it, so the
 * transaction must not change without the adapter being notified. Sale line images load
 * asynchronously, and the image view's Tag guards against showing a picture in a recycled row.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using LSRetail.Omni.Domain.DataModel.Base.Replication;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Retail.SpecialCase;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members.SpecialCase;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using static Presentation.Utils.Utils.ImageUtils;
using Image = LSRetail.Omni.Domain.DataModel.Base.Retail.ImageView;
using ImageView = Android.Widget.ImageView;

namespace Presentation.Adapters
{
    public class RetailPosAdapter : RecyclerView.Adapter
    {
        

        /// <summary>
        /// Receives the sale line number, not the adapter position, using the same reversed mapping
        /// as GetItem.
        /// </summary>
        private Action<int> itemClickedListener;
        private Action loyaltyContactClickedListener;
        /// <summary>
        /// Looks up item images by item and variant id while sale lines are bound.
        /// </summary>
        private RetailItemModel itemModel;

        public RetailPosAdapter(Context context, Action<int> itemClickedListener, Action loyaltyContactClickedListener)
            : base()
        {
            this.itemClickedListener = itemClickedListener;
            this.loyaltyContactClickedListener = loyaltyContactClickedListener;
            this.itemModel = new RetailItemModel(context);
        }

        /// <summary>
        /// Counts the offers the user has selected on the attached loyalty contact. The result is 0
        /// when there is no contact, no offer list, or an empty offer list.
        /// </summary>
        private int SelectedCouponCount()
        {
            int couponSelectedCount = 0;
            if (AppData.Transaction.LoyaltyContact != null && AppData.Transaction.LoyaltyContact.PublishedOffers != null && AppData.Transaction.LoyaltyContact.PublishedOffers.Count > 0)
            {
                couponSelectedCount += AppData.Transaction.LoyaltyContact.PublishedOffers.Count(x => x.Selected);
            }
            return couponSelectedCount;
        }

        /// <summary>
        /// Decides whether the contact row exists. A loyalty contact or a customer is enough, and a
        /// loyalty contact takes precedence when the row is bound.
        /// </summary>
        private bool HasLoyaltyContactOrCustomer()
        {
            return AppData.Transaction.LoyaltyContact != null || 
                AppData.Transaction.Customer != null;
        }

        /// <summary>
        /// With no transaction the list is empty. Otherwise it has one row per sale line plus one
        /// for the contact row; for example, 3 lines with a customer gives 4 rows.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                if (AppData.Transaction == null)
                {
                    return 0;
                }

                var count = AppData.Transaction.NumberOfSaleLines;
                if (HasLoyaltyContactOrCustomer())
                {
                    count += 1;
                }
                return count;
            }
        }

        public override int GetItemViewType(int position)
        {
            if (position == 0 && HasLoyaltyContactOrCustomer())
            {
                return (int)RecyclerViewType.ContactRowViewType;
            }
            return (int)RecyclerViewType.SaleLineRowViewType;
        }

        public SaleLine GetItem(int position)
        {
            if (HasLoyaltyContactOrCustomer())
            {
                if (position == 0)
                {
                    // Check if it's contact
                    return null;
                }
                position--;
                return AppData.Transaction.GetSaleLine(AppData.Transaction.NumberOfSaleLines - position);
            }
            return AppData.Transaction.GetSaleLine(AppData.Transaction.NumberOfSaleLines - position);
        }

        /// <summary>
        /// This is an async void method, so the rest of the binding after the image await runs
        /// later, possibly after the holder has been reused for another row.
        /// </summary>
        public override async void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is SaleLineViewHolder)
            {
                SaleLineViewHolder viewHolder = holder as SaleLineViewHolder;
                SaleLine line = GetItem(position);

                if (line == null)
                {
                    return;
                }

                // A voided line shows the voided text in place of its price, on a red background.
                // The else branch resets the white background and the price, because recycled
                // holders keep the previous row's state.
                if (line.Voided)
                {
                    viewHolder.ItemView.SetBackgroundResource(Resource.Color.red);
                    viewHolder.ItemPrice.Text = viewHolder.ItemPrice.Context.Resources.GetString(Resource.String.voided);
                }
                else
                {
                    viewHolder.ItemView.SetBackgroundResource(Resource.Color.bg_white);
                    viewHolder.ItemPrice.Text = line.GrossAmount.RoundForDisplay(true, DecimalUtils.GetDecimalFormat(viewHolder.ItemPrice.Context));
                }

                // A return line always shows a leading minus, whatever the sign of the stored
                // quantity. For example, a quantity of -2 or 2 both display as "-2", in blue.
                if (line.IsReturnLine)
                {
                    viewHolder.ItemQty.Text = String.Format(
                        viewHolder.ItemQty.Context.GetString(Resource.String.sales_qty),
                        ("-" + Math.Abs(line.Quantity).ToString()));
                    viewHolder.ItemQty.SetTextColor(new Color(ContextCompat.GetColor(viewHolder.ItemQty.Context, Resource.Color.lsBlue)));
                }
                else
                {
                    viewHolder.ItemQty.Text = String.Format(viewHolder.ItemQty.Context.GetString(Resource.String.sales_qty), line.Quantity);
                    viewHolder.ItemQty.SetTextColor(new Color(ContextCompat.GetColor(viewHolder.ItemQty.Context, Resource.Color.grey)));
                }

                if (line.Voided || line.IsReturnLine)
                {
                    viewHolder.ItemPrice.SetTextColor(new Color(ContextCompat.GetColor(viewHolder.ItemPrice.Context, Resource.Color.lsBlue)));
                }
                else
                {
                    viewHolder.ItemPrice.SetTextColor(new Color(ContextCompat.GetColor(viewHolder.ItemPrice.Context, Resource.Color.grey)));
                }

                // The discount row is hidden only when the discount amount is exactly zero.
                if (line.LineDiscount.Amount.Value == 0)
                {
                    viewHolder.ItemDiscount.Visibility = ViewStates.Gone;
                }
                else
                {
                    viewHolder.ItemDiscount.Visibility = ViewStates.Visible;
                    viewHolder.ItemDiscount.Text = String.Format(viewHolder.ItemDiscount.Context.GetString(Resource.String.Results_LineDiscountValue),
                        line.LineDiscount.Amount.RoundForDisplay(true, DecimalUtils.GetDecimalFormat(viewHolder.ItemDiscount.Context)));
                }

                if (line.Item != null)
                {
                    viewHolder.ItemName.Text = line.Item.Description;
                    if (line.Item is RetailItem && line.Item.SelectedVariant != null)
                    {
                        viewHolder.ItemVariant.Visibility = ViewStates.Visible;
                        viewHolder.ItemVariant.Text = line.Item.SelectedVariant.ToString();
                    }
                    else
                    {
                        viewHolder.ItemVariant.Visibility = ViewStates.Gone;
                    }

                    // The tag is cleared and the image emptied before loading starts, so a
                    // recycled row does not keep showing the previous line's picture.
                    viewHolder.Image.Tag = string.Empty;
                    ImageUtils.ClearImageView(viewHolder.Image); // to fix infinite previous picture flickering

                    // The tag records which item this holder is waiting for. After the await, the
                    // image is applied only if the tag still matches, meaning the holder was not
                    // rebound to a different line in the meantime.
                    viewHolder.Image.Tag = line.Item.Id;
                    int size = 100;
                    // Requests a square 100 by 100 image for the item, narrowed to the selected
                    // variant when there is one.
                    Image image = await itemModel.ImageGetByRetailItemId(line.Item.Id, line.Item.SelectedVariant?.Id, new ImageSize(size, size));
                    if (image == null)
                    {             
                        // No image was found, so the pending marker is cleared and the image view
                        // stays empty.
                        if (viewHolder?.Image != null && viewHolder.Image.Tag.ToString() == line.Item.Id)
                        {
                            viewHolder.Image.Tag = string.Empty;
                        }
                    }
                    else
                    {
                        if (viewHolder?.Image != null && viewHolder.Image.Tag.ToString() == line.Item.Id)
                        {
                            viewHolder.Image.Tag = string.Empty;
                            // The decoded image is displayed inside a circular drawable.
                            viewHolder.Image.SetImageDrawable(new CircleDrawable(ImageUtils.DecodeImage(image.Image, true)));
                        }


                    }
                }
            }
            else if (holder is ContactViewHolder)
            {
                ContactViewHolder viewHolder = holder as ContactViewHolder;

                // A loyalty contact wins over a customer. Only the loyalty branch can show the
                // selected coupon count.
                if (AppData.Transaction.LoyaltyContact != null)
                {
                    int couponCount = SelectedCouponCount();

                    // A placeholder member is shown as not connected to loyalty instead of by name
                    // and points.
                    if (AppData.Transaction.LoyaltyContact is UnknownMemberContact)
                    {
                        viewHolder.ItemTitle.Text = viewHolder.ItemTitle.Context.GetString(Resource.String.not_connected_to_loyalty);
                    }
                    else
                    {
                        viewHolder.ItemTitle.Text = AppData.Transaction.LoyaltyContact.Name + " - " + String.Format(
                            viewHolder.ItemTitle.Context.GetString(Resource.String.contact_points),
                            AppData.Transaction.LoyaltyContact.FormatPoints(DecimalUtils.GetDecimalFormat(viewHolder.ItemTitle.Context)));
                    }

                    if (couponCount > 0)
                    {
                        viewHolder.ItemCoupons.Visibility = ViewStates.Visible;
                        viewHolder.ItemCoupons.Text = String.Format(viewHolder.ItemCoupons.Context.GetString(Resource.String.selected_coupons), couponCount);
                    }
                    else
                    {
                        viewHolder.ItemCoupons.Visibility = ViewStates.Gone;
                    }
                }
                else if (AppData.Transaction.Customer != null)
                {
                    // A placeholder customer is shown as not connected instead of by name.
                    // Customers never show a coupon line.
                    if (AppData.Transaction.Customer is UnknownCustomer)
                    {
                        viewHolder.ItemTitle.Text = viewHolder.ItemTitle.Context.GetString(Resource.String.not_connected_to_customer);
                    }
                    else
                    {
                        viewHolder.ItemTitle.Text = AppData.Transaction.Customer.Name;
                    }
                    viewHolder.ItemCoupons.Visibility = ViewStates.Gone;
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Stays null for any view type other than the two handled below.
            RecyclerView.ViewHolder rowViewHolder = null;
            if (viewType == (int)RecyclerViewType.SaleLineRowViewType)
            {
                rowViewHolder = new SaleLineViewHolder(ViewUtils.Inflate(LayoutInflater.From(parent.Context), Resource.Layout.viewholder_sale_line, parent, true),
                position =>
                {
                    // Converts the clicked adapter position back to a sale line number, matching
                    // GetItem. For example, with 3 lines and a contact, position 1 gives 3 - 1 + 1
                    // = 3; without a contact, position 0 gives 3.
                    int addToPosition = 0;
                    if (HasLoyaltyContactOrCustomer())
                    {
                        addToPosition = 1;
                    }
                    int reversedPosition = AppData.Transaction.NumberOfSaleLines - position + addToPosition;
                    itemClickedListener(reversedPosition);
                });
            }
            else if (viewType == (int)RecyclerViewType.ContactRowViewType)
            {
                rowViewHolder = new ContactViewHolder(ViewUtils.Inflate(LayoutInflater.From(parent.Context), Resource.Layout.viewholder_contact, parent, true),
                 () =>
                 {
                     loyaltyContactClickedListener();
                 });
            }
            return rowViewHolder;
        }
    }

    /// <summary>
    /// Holds one sale line row's views and reports clicks by adapter position to the callback given
    /// by the adapter.
    /// </summary>
    public class SaleLineViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        public TextView ItemName { get; private set; }

        public TextView ItemQty { get; private set; }

        public TextView ItemPrice { get; private set; }

        public TextView ItemVariant { get; private set; }

        public TextView ItemDiscount { get; private set; }

        public ImageView Image { get; private set; }

        private Action<int> itemClicked;
        public SaleLineViewHolder(View itemView, Action<int> itemClicked) : base(itemView)
        {
            this.ItemName = itemView.FindViewById<TextView>(Resource.Id.item_name);
            this.ItemQty = itemView.FindViewById<TextView>(Resource.Id.item_qty);
            this.ItemPrice = itemView.FindViewById<TextView>(Resource.Id.item_price);
            this.ItemVariant = itemView.FindViewById<TextView>(Resource.Id.item_variant);
            this.ItemDiscount = itemView.FindViewById<TextView>(Resource.Id.item_discount);
            this.Image = itemView.FindViewById<ImageView>(Resource.Id.item_image);

            this.itemClicked = itemClicked;
            itemView.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            // Passes AdapterPosition as it is; the adapter's callback turns it into a sale line
            // number.
            itemClicked(AdapterPosition);
        }
    }

    /// <summary>
    /// Holds the single contact row's title and coupon views and forwards any click on the row.
    /// </summary>
    public class ContactViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        public TextView ItemTitle { get; private set; }

        public TextView ItemCoupons { get; private set; }

        private Action itemClicked;
        public ContactViewHolder(View itemView, Action itemClicked) : base(itemView)
        {
            this.ItemTitle = itemView.FindViewById<TextView>(Resource.Id.item_title);
            this.ItemCoupons = itemView.FindViewById<TextView>(Resource.Id.item_coupons);

            this.itemClicked = itemClicked;
            itemView.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            itemClicked();
        }
    }
}
