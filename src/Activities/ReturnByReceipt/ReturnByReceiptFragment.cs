/*
 * Collects a receipt number and opens RetailPosReturnActivity for it. The number can be typed and
 * submitted with the search button, scanned with the barcode scanner support, or read by the
 * camera from the options menu. All three inputs end in ReturnByReceipt, which sends the number as
 * the TransactionId extra.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using LSPay.Domain.ExternalAccessoryManagement;
using Presentation.Activities.Base;
using Presentation.Activities.RetailPosReturn;
using static Presentation.Utils.Utils;
using Presentation.Views;
using ZXing.Mobile;
using ZXing.Net.Mobile.Android;

namespace Presentation.Activities.ReturnByReceipt
{
    public class ReturnByReceiptFragment : PosFragment, View.IOnClickListener
    {
        private EditText searchEditText;
        private ColoredButton searchButton;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // HasOptionsMenu makes OnCreateOptionsMenu run. HasBarcodeScanner turns on the base
            // scanner support, whose codes arrive in BarcodeScanned.
            HasOptionsMenu = true;
            HasBarcodeScanner = true;
            var view = Utils.Utils.ViewUtils.Inflate(inflater, Resource.Layout.fragment_return_by_receipt, null);
            searchEditText = view.FindViewById<EditText>(Resource.Id.searchText);
            searchButton = view.FindViewById<ColoredButton>(Resource.Id.buttonSearch);
            searchButton.SetOnClickListener(this);
            return view;
        }

        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.buttonSearch)
            {
                ReturnByReceipt(searchEditText.Text);
            }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            // Reuses the item-search menu; its menuBarcodeScanner item starts the camera scan in
            // OnOptionsItemSelected.
            inflater.Inflate(Resource.Menu.retailitemsearch_menu, menu);
        }

        private void ReturnByReceipt(string receiptNumber)
        {
            // A null or empty number is silently ignored. A number made only of whitespace still
            // goes through.
            if(string.IsNullOrEmpty(receiptNumber))
            {
                return;
            }
            Intent intent = new Intent();
            intent.SetClass(Activity, typeof(RetailPosReturnActivity));
            // The receipt number travels under the TransactionId key.
            intent.PutExtra("TransactionId", receiptNumber);
            StartActivity(intent);
        }

        protected override void BarcodeScanned(string code, BarcodeType type)
        {
            // The scanned code is used as the receipt number; the barcode type is ignored.
            ReturnByReceipt(code);
        }

        /// <summary>
        /// Awaits a camera scan restricted to the supported formats. The scanner is initialized
        /// with the Application before it is constructed.
        /// </summary>
        private async void ScanBarcode()
        {
            var options = new MobileBarcodeScanningOptions();
            options.PossibleFormats = CameraBarcodeScannerUtils.GetSupportedBarcodeFormats();
            MobileBarcodeScanner.Initialize(Activity.Application);
            var scanner = new MobileBarcodeScanner();

            var result = await scanner.Scan(options);

            // A cancelled scan gives a null result, and both that and empty text are dropped.
            if (result != null && !String.IsNullOrEmpty(result.Text))
            {
                // The camera format is converted to a BarcodeType and handed to the base
                // HandleBarcodeScanned, instead of calling ReturnByReceipt directly.
                HandleBarcodeScanned(result.Text, CameraBarcodeScannerUtils.BarcodeFormatToBarcodeType(result.BarcodeFormat));
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The base handler still runs for every item, including the scanner item.
            if (item.ItemId == Resource.Id.menuBarcodeScanner)
            {
                ScanBarcode();
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
