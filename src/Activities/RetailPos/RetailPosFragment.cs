/*
 * Shows the open sale as a swipe-to-refresh list of lines, with a totals fragment in a child
 * container and a marker for return mode. On each resume it makes sure a retail transaction
 * exists, finishing the activity if not, and registers itself as an observer of the POS activity
 * until pause. Broadcasts about transaction changes refresh the list and the return marker. Items
 * come from hardware barcodes, camera scans and QR codes that carry several barcodes.
 * Pull-to-refresh asks the transaction model for a remote recalculation. The model reports back
 * through ShowIndicator, which stops the spinner and removes the loading message.
 */
using Android.OS;
using Android.Views;
using Presentation.Activities.Base;
using Presentation.Models;
using Presentation.Adapters;
using Android.Content;
using Presentation.Activities.LoyaltyContact;
using Presentation.Activities.RetailItemDetail;
using Presentation.Activities.Customer;
using static Presentation.Utils.Utils;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members.SpecialCase;
using Presentation.Utils;
using LSRetail.Omni.Domain.DataModel.Base.Retail.SpecialCase;
using Presentation.Activities.LoyaltyOrCustomer;
using ZXing.Mobile;
using Presentation.Activities.PluMenu;
using Presentation.Activities.RetailItemSearch;
using ZXing;
using Android.Runtime;
using QRReader;
using QRReader.Enum;
using QRReader.Objects.ParseResult;
using LSRetail.Omni.Domain.DataModel.Pos.Barcodes;
using System.Collections.Generic;
using System.Linq;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using Result = ZXing.Result;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using LSPay.Domain;
using LSPay.Domain.ExternalAccessoryManagement;

namespace Presentation.Activities.RetailPos
{
    /// <summary>
    /// Implements the SwipeRefreshLayout listener for pull-to-refresh and IRefreshListener so the
    /// transaction model can switch the refresh indicator.
    /// </summary>
    public class RetailPosFragment : PosFragment, SwipeRefreshLayout.IOnRefreshListener, IRefreshListener
    {

        #region Variables

        private TransactionModel transactionModel;
        private RetailItemModel retailItemModel;
        private LoyaltyContactModel loyaltyContactModel;
        private CustomerModel customerModel;
        private RetailPosAdapter adapter;
        private RecyclerView list;
        private SwipeRefreshLayout swipeRefreshLayout;
        /// <summary>
        /// Return-mode marker, shown while the next sale line will be a return.
        /// </summary>
        private View returnModeOn;

        #endregion

        #region Main Methods

        public static RetailPosFragment NewInstance()
        {
            return new RetailPosFragment();
        }

        /// <summary>
        /// The totals fragment is added only on first creation; after re-creation the child
        /// fragment manager restores it.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            HasBarcodeScanner = true;
            View view = ViewUtils.Inflate(inflater, Resource.Layout.fragment_retail_pos, null);

            if (savedInstanceState == null)
            {
                var fragmentTransaction = ChildFragmentManager.BeginTransaction();
                fragmentTransaction.Replace(Resource.Id.pos_total_space, PosTotalFragment.NewInstance());
                fragmentTransaction.Commit();
            }

            retailItemModel = new RetailItemModel(Activity);
            // This fragment is passed as the model's second argument, which lets the model call
            // back into ShowIndicator.
            transactionModel = new TransactionModel(Activity, this);
            loyaltyContactModel = new LoyaltyContactModel(Activity);
            customerModel = new CustomerModel(Activity);

            returnModeOn = view.FindViewById(Resource.Id.imgReturnOn);

            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipe_refresh_layout);
            swipeRefreshLayout.SetColorSchemeResources(new int[] { Resource.Color.support });
            swipeRefreshLayout.SetOnRefreshListener(this);

            list = view.FindViewById<RecyclerView>(Resource.Id.list);
            list.HasFixedSize = false;
            list.SetLayoutManager(new LinearLayoutManager(Activity));
            list.AddItemDecoration(new DefaultItemDecoration(Resources.GetDimensionPixelSize(Resource.Dimension.list_divider_padding)));

            // Tapping a line opens its details by line id; tapping the contact row goes to
            // LoyaltyContactClicked.
            adapter = new RetailPosAdapter(Activity, OnItemSelected, LoyaltyContactClicked);
            list.SetAdapter(adapter);

            return view;
        }

        /// <summary>
        /// If no retail transaction can be created, the hosting activity is finished instead of
        /// showing an empty sale.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();
            HasOptionsMenu = true;

            if (await transactionModel.CreateRetailTransaction())
            {
                list.GetAdapter().NotifyDataSetChanged();

                // Registration here is paired with removal in OnPause, so the fragment observes
                // the activity only while resumed.
                if (Activity is PosActivity)
                    ((PosActivity)Activity).AddObserver(this);

                SetReturnMode();
                Activity.InvalidateOptionsMenu();
            }
            else
                Activity.Finish();
        }

        public override void OnPause()
        {
            if (Activity is PosActivity)
                ((PosActivity)Activity).RemoveObserver(this);
            base.OnPause();
        }

        #endregion

        #region Events

        /// <summary>
        /// Item details go through RetailPosActivity.StartActivity so tablets in landscape can show
        /// them as a detail fragment; under any other host activity nothing opens.
        /// </summary>
        private void OnItemSelected(int lineId)
        {
            Intent intent = new Intent();
            intent.SetClass(Activity, typeof(RetailItemActivity));
            intent.PutExtra(BundleUtils.SaleLineId, lineId);

            if (Activity is RetailPosActivity)
                ((RetailPosActivity)Activity).StartActivity(this, intent, typeof(RetailItemActivity));
        }

        /// <summary>
        /// A loyalty contact takes precedence over a customer. A placeholder unknown member is
        /// swapped for the full contact looked up by its first card, which requires at least one
        /// card. A known member opens the contact screen, flagged to show coupons when any
        /// published offer is selected. Customers follow the same pattern by id. With neither set,
        /// nothing happens.
        /// </summary>
        private async void LoyaltyContactClicked()
        {
            Intent intent = new Intent();

            if (AppData.Transaction.LoyaltyContact != null)
            {
                if (AppData.Transaction.LoyaltyContact is UnknownMemberContact)
                {
                    MemberContact memberContact = await loyaltyContactModel.GetLoyaltyContactByCardId(AppData.Transaction.LoyaltyContact.Cards[0].Id);
                    if (memberContact != null)
                    {
                        transactionModel.AddLoyaltyContactToTransaction(memberContact);
                        adapter.NotifyDataSetChanged();
                    }
                }
                else
                {
                    intent.SetClass(Activity, typeof(LoyaltyContactActivity));
                    if (AppData.Transaction.LoyaltyContact.PublishedOffers != null)
                        if (AppData.Transaction.LoyaltyContact.PublishedOffers.Count(x => x.Selected == true) > 0)
                            intent.PutExtra(BundleUtils.ShowCoupons, true);

                    StartActivity(intent);
                }
            }

            else if (AppData.Transaction.Customer != null)
            {
                if (AppData.Transaction.Customer is UnknownCustomer)
                {
                    LSRetail.Omni.Domain.DataModel.Base.Retail.Customer customer = await customerModel.CustomerGetById(AppData.Transaction.Customer.Id);
                    if (customer != null)
                    {
                        transactionModel.AddCustomerToTransaction(customer);
                        adapter.NotifyDataSetChanged();
                    }
                }
                else
                {
                    intent.SetClass(Activity, typeof(CustomerActivity));
                    StartActivity(intent);
                }
            }
        }

        /// <summary>
        /// Both a transaction update and an added item redraw every line and re-read the return
        /// flag.
        /// </summary>
        public override void BroadcastReceived(Intent intent)
        {
            base.BroadcastReceived(intent);

            switch (intent.Action)
            {
                case BroadcastUtils.TransactionUpdated:
                    list.GetAdapter().NotifyDataSetChanged();
                    SetReturnMode();
                    break;
                case BroadcastUtils.RetailItemAddedToTransaction:
                    list.GetAdapter().NotifyDataSetChanged();
                    SetReturnMode();
                    break;
            }
        }

        private void SetReturnMode()
        {
            if (AppData.Transaction.ReturnNextSaleLine == true)
                returnModeOn.Visibility = ViewStates.Visible;
            else
                returnModeOn.Visibility = ViewStates.Gone;
        }


        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.menu_loyalty_info, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        /// <summary>
        /// With no contact or customer, the add icon is enabled only when online; offline it is
        /// dimmed to alpha 127 (0.5 × 255 = 127.5, truncated) and disabled. With one attached, the
        /// check icon is shown.
        /// </summary>
        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);

            IMenuItem item = menu.FindItem(Resource.Id.action_loyalty_or_customer);
            if (AppData.Transaction?.LoyaltyContact == null && AppData.Transaction?.Customer == null)
            {
                item.SetIcon(Resource.Drawable.ic_loyalty_info_add_24dp);

                if (AppData.NetworkManagerGetCurrent(Activity).IsConnected)
                {
                    item.Icon.Alpha = 255;
                    item.SetEnabled(true);
                }
                else
                {
                    item.Icon.Alpha = (int)(0.5F * 255);
                    item.SetEnabled(false);
                }
            }
            else
                item.SetIcon(Resource.Drawable.ic_loyalty_info_check_24dp);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.action_lookup:
                    Intent intent = new Intent();
                    intent.SetClass(Activity, typeof(RetailItemSearchActivity));
                    StartActivity(intent);
                    return true;
                case Resource.Id.action_plu:
                    Intent intent1 = new Intent();
                    intent1.SetClass(Activity, typeof(PluMenuActivity));

                    if (Activity is RetailPosActivity)
                        ((RetailPosActivity)Activity).StartActivity(this, intent1, typeof(PluMenuActivity));

                    return true;
                // Opens the attached loyalty contact, else the attached customer, else the screen
                // for choosing one.
                case Resource.Id.action_loyalty_or_customer:
                    if (AppData.Transaction.LoyaltyContact != null)
                    {
                        Intent intent2 = new Intent();
                        intent2.SetClass(Activity, typeof(LoyaltyContactActivity));
                        StartActivity(intent2);
                        return true;
                    }
                    else if (AppData.Transaction.Customer != null)
                    {
                        Intent intent3 = new Intent();
                        intent3.SetClass(Activity, typeof(CustomerActivity));
                        StartActivity(intent3);
                    }
                    else
                    {
                        Intent intent4 = new Intent();
                        intent4.SetClass(Activity, typeof(LoyaltyOrCustomerActivity));
                        StartActivity(intent4);
                        return true;
                    }
                    break;
                case Resource.Id.action_camera:
                    ScanBarcode();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Each hardware scan adds one unit of the matching item; empty codes are ignored.
        /// </summary>
        protected override async void BarcodeScanned(string code, BarcodeType type)
        {
            if (!string.IsNullOrEmpty(code))
                await retailItemModel.AddItemToTransactionByItemBarcode(code,1);
        }

        /// <summary>
        /// Camera scanning with ZXing, restricted to the supported formats; a cancelled scan or
        /// empty text does nothing, otherwise the text and mapped barcode type go to
        /// HandleBarcodeScanned.
        /// </summary>
        private async void ScanBarcode()
        {
            MobileBarcodeScanningOptions options = new MobileBarcodeScanningOptions();
            options.PossibleFormats = CameraBarcodeScannerUtils.GetSupportedBarcodeFormats();

            MobileBarcodeScanner.Initialize(Activity.Application);
            MobileBarcodeScanner scanner = new MobileBarcodeScanner();
            Result scanResult = await scanner.Scan(options);

            if (scanResult != null && !string.IsNullOrEmpty(scanResult.Text))
                HandleBarcodeScanned(scanResult.Text, CameraBarcodeScannerUtils.BarcodeFormatToBarcodeType(scanResult.BarcodeFormat));
        }

        /// <summary>
        /// The false argument is passed to the remote recalculation, and a loading message is shown
        /// until ShowIndicator(false) removes it.
        /// </summary>
        public void OnRefresh()
        {
            transactionModel.CalculateRetailTransactionRemotely(false);

            if (Activity is PosActivity)
                ((PosActivity)Activity).ShowLoadingMessage(GetString(Resource.String.updating_sale));
        }

        public void ShowIndicator(bool show)
        {
            swipeRefreshLayout.Refreshing = show;

            if(!show && Activity is PosActivity)
                ((PosActivity)Activity).RemoveLoadingMessage();
        }
        /// <summary>
        /// Only QR codes for multiple barcodes or a loyalty contact are acted on; other functions
        /// are ignored.
        /// </summary>
        protected override void QrCodeScanned(string qrCode)
        {
            QRCodeParseResult parseResult = QRReader.Reader.ParseQRCode(qrCode);
            var function = parseResult.Function;
            if (function == QRCodeFunctions.MultipleBarcodes)
                AddMultipleBarcodes((MultipleBarcodesParseResult)parseResult);
            else if (function == QRCodeFunctions.LoyaltyContact)
                AddLoyaltyContact((LoyaltyContactParseResult)parseResult);
        }

        /// <summary>
        /// Rebuilding the options menu re-runs OnPrepareOptionsMenu, so the loyalty icon's enabled
        /// state follows the connection.
        /// </summary>
        protected override void NetworkChangedAsync(bool isConnected)
        {
            base.NetworkChangedAsync(isConnected);
            ((PosActivity)Activity).InvalidateOptionsMenu();

        }

        /// <summary>
        /// Adding each item can change ReturnNextSaleLine, so the value from before the batch is
        /// restored after each add and every line in the batch gets the same return state. After
        /// the batch, whether or not the lookup returned results, the flag is cleared.
        /// </summary>
        private async void AddMultipleBarcodes(MultipleBarcodesParseResult result)
        {
            List<BarcodeLookupResult> lookupResults = await retailItemModel.GetRetailItemsByBarcodes(result.barcodes);
            bool oldReturnValue = AppData.Transaction.ReturnNextSaleLine;
            if (lookupResults != null)
            {
                foreach (BarcodeLookupResult item in lookupResults)
                {
                    transactionModel.AddItemToRetailTransaction(item.RetailItem, item.RetailItem.SelectedVariant, item.Qty, 0, null);
                    AppData.Transaction.ReturnNextSaleLine = oldReturnValue;
                }
            }
            AppData.Transaction.ReturnNextSaleLine = false;
        }

        /// <summary>
        /// Opens the loyalty contact screen with the card id from the QR code.
        /// </summary>
        private void AddLoyaltyContact(LoyaltyContactParseResult result)
        {
            Intent intent = new Intent();
            intent.SetClass(Activity, typeof(LoyaltyContactActivity));
            intent.PutExtra(BundleUtils.LoyaltyContactCardId, result.CardId);
            StartActivity(intent);
        }

        #endregion
    }
}
