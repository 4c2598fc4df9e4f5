/*
 * Finds loyalty members by a typed query with a field chosen in a spinner, or by a scanned card
 * barcode or QR code, and opens LoyaltyContactActivity with "LoyaltyContactCardId" for the chosen
 * or scanned member. A typed search runs only on submit: the spinner position selects the search
 * type, the model runs the search, and the results replace the list adapter's items. The options
 * menu adds an item that opens the contact creation screen, enabled only while the network is
 * connected, and an item that starts the camera scanner.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;
using Presentation.Activities.Base;
using Presentation.Activities.LoyaltyContact;
using Presentation.Activities.LoyaltyContactCreate;
using Presentation.Adapters;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using ZXing;
using ZXing.Mobile;

namespace Presentation.Activities.LoyaltyContactSearch
{
    public class LoyaltyContactSearchFragment : PosFragment, SearchView.IOnQueryTextListener
    {
        private LoyaltyContactModel contactModel;
        private LoyaltyContactModel loyaltyContactModel;

        private LoyaltyContactSearchAdapter adapter;

        /// <summary>
        /// This list and contactSearchTypeNames are index-aligned: spinner position N shows name N
        /// and searches by type N, so a new type needs an entry at the same position in both.
        /// </summary>
        private List<ContactSearchType> availableContactSearchTypes;
        private List<string> contactSearchTypeNames;

        private SearchView searchKey;
        private RecyclerView list;
        private Android.Widget.Spinner searchType;

        public override Color TabletBackgroundColor
        {
            get { return new Color(ContextCompat.GetColor(Activity, Resource.Color.theme_background_2)); }
        }

        public static LoyaltyContactSearchFragment NewInstance()
        {
            return new LoyaltyContactSearchFragment() {};
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // HasOptionsMenu must be set for OnCreateOptionsMenu and OnOptionsItemSelected below
            // to be called for this fragment.
            HasOptionsMenu = true;
            HasBarcodeScanner = true;

            contactModel = new LoyaltyContactModel(Activity);
            loyaltyContactModel = new LoyaltyContactModel(Activity);
            // Tapping a result opens the member screen by the member's first card id.
            adapter = new LoyaltyContactSearchAdapter(contact =>
            {
                var intent = new Intent();
                intent.SetClass(Activity, typeof(LoyaltyContactActivity));
                intent.PutExtra("LoyaltyContactCardId", contact.Cards[0].Id);
                StartActivity(intent);
            });


            var view = ViewUtils.Inflate(inflater, Resource.Layout.fragment_loyalty_contact_search);
            list = view.FindViewById<RecyclerView>(Resource.Id.list);
            list.SetLayoutManager(new LinearLayoutManager(Activity));
            list.AddItemDecoration(new DefaultItemDecoration(Resources.GetDimensionPixelSize(Resource.Dimension.xxxsmallPadding)));
            list.HasFixedSize = true;
            list.SetAdapter(adapter);
            searchKey = view.FindViewById<SearchView>(Resource.Id.searchKey);
            searchKey.SetIconifiedByDefault(false);
            searchKey.SetOnQueryTextListener(this);

            availableContactSearchTypes = new List<ContactSearchType>
            {
                ContactSearchType.All,
                ContactSearchType.Name,
                ContactSearchType.Card,
                ContactSearchType.Email
            };
            contactSearchTypeNames = new List<string>
            {
                GetString(Resource.String.search_all),
                GetString(Resource.String.search_name),
                GetString(Resource.String.search_card),
                GetString(Resource.String.search_email)
            };

            searchType = view.FindViewById<Android.Widget.Spinner>(Resource.Id.searchType);
            var typeAdapter = new Android.Widget.ArrayAdapter(Activity, Android.Resource.Layout.SimpleSpinnerItem, contactSearchTypeNames);
            typeAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            searchType.Adapter = typeAdapter;
            // Starts the spinner on All, which is at index 0.
            searchType.SetSelection(availableContactSearchTypes.IndexOf(ContactSearchType.All));

            return view;
        }

        /// <summary>
        /// Returns false and does nothing, so typing alone never searches; only submit does.
        /// </summary>
        public bool OnQueryTextChange(string newText)
        {
            return false;
        }

        public bool OnQueryTextSubmit(string query)
        {
            // Focus is cleared before the search so the search box stops taking input while
            // results load.
            searchKey.ClearFocus();
            ContactSearch(query);
            return false;
        }

        /// <summary>
        /// Async void: the adapter is refilled when the call completes. Example: with the spinner
        /// at position 2 the search runs as ContactSearchType.Card.
        /// </summary>
        private async void ContactSearch(string query)
        {
            var contacts = await contactModel.ContactSearch(availableContactSearchTypes[searchType.SelectedItemPosition], query);

            adapter.SetItems(contacts);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.search_menu, menu);
            inflater.Inflate(Resource.Menu.barcode_menu, menu);
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);

            var connectionItem = menu.FindItem(Resource.Id.search);
            // Offline, the item is disabled and drawn half transparent: 255 * 0.5 = 127.5, which
            // the int cast turns into 127.
            if (AppData.NetworkManagerGetCurrent(Activity).IsConnected)
            {
                connectionItem.Icon.Alpha = 255;
                connectionItem.SetEnabled(true);
            }
            else
            {
                connectionItem.Icon.Alpha = (int)(255 * 0.5f);
                connectionItem.SetEnabled(false);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The item with id search opens LoyaltyContactCreateActivity rather than running a
                // search.
                case Resource.Id.search:
                    var intent = new Intent();
                    intent.SetClass(Activity, typeof(LoyaltyContactCreateActivity));
                    StartActivity(intent);
                    return true;
                case Resource.Id.barcodeScanner:
                    ScanBarcode();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The scanner must be initialized with the application before it is created. A cancelled
        /// or empty scan is ignored; otherwise the text and converted barcode type go through
        /// HandleBarcodeScanned.
        /// </summary>
        private async void ScanBarcode()
        {
            var options = new MobileBarcodeScanningOptions();
            options.PossibleFormats = CameraBarcodeScannerUtils.GetSupportedBarcodeFormats();
            MobileBarcodeScanner.Initialize(Activity.Application);

            var scanner = new MobileBarcodeScanner();
            var result = await scanner.Scan(options);

            if (result != null && !string.IsNullOrEmpty(result.Text))
            {
                HandleBarcodeScanned(result.Text, CameraBarcodeScannerUtils.BarcodeFormatToBarcodeType(result.BarcodeFormat));
            }
        }

        protected override void BarcodeScanned(string code, LSPay.Domain.ExternalAccessoryManagement.BarcodeType type)
        {
            // Scans are ignored while this fragment is not the visible page, for example when the
            // customer tab is showing in LoyaltyOrCustomerFragment's pager; the scanned code is
            // used directly as a card id whatever its type.
            if (!UserVisibleHint)
            {
                return;
            }

            var intent = new Intent();
            intent.SetClass(Activity, typeof(LoyaltyContactActivity));
            intent.PutExtra("LoyaltyContactCardId", code);
            StartActivity(intent);
        }

        protected override void QrCodeScanned(string qrCode)
        {
            // The QR payload is first turned into a card id by the model; unlike BarcodeScanned,
            // this path has no visibility check.
            var loyaltyContactCardId = loyaltyContactModel.CardIdGetFromQrCode(qrCode);
            var intent = new Intent();
            intent.SetClass(Activity, typeof(LoyaltyContactActivity));
            intent.PutExtra("LoyaltyContactCardId", loyaltyContactCardId);
            StartActivity(intent);
        }
    }
}
