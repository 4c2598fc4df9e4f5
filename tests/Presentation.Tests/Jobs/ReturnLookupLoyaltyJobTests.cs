/*
 * Walks the return-by-receipt, item lookup, loyalty member and customer screens through the test
 * driver. Each test logs in through the base class and opens the screen it starts on. Do pairs one
 * gesture with the screen dump that follows it, so each assertion checks what that single tap,
 * scan or keyboard action produced. Changes to the sale, such as an added member or customer, are
 * checked on AppData.Transaction.
 */
using Android.Runtime;
using Presentation.Activities.RetailHome;
using Presentation.Activities.RetailHomeFunctions;
using Presentation.Activities.RetailPos;
using Presentation.Utils;
using Xunit;

namespace Presentation.Tests.Jobs
{
    // Jobs 48-58: returns by receipt, item lookup, loyalty members and customers.
    public class ReturnLookupLoyaltyJobTests : JobTest
    {
        /// <summary>
        /// Runs the gesture, then dumps the screen, so an assertion reads the state right after
        /// that action.
        /// </summary>
        private static string Do(System.Action gesture)
        {
            gesture();
            return Driver.Screen();
        }

        // From the sale, the member-or-customer screen with card 10021 scanned: Sarah Jones' contact screen.
        private static string OpenSarah()
        {
            // Login lands on the sale screen, from which the member-or-customer screen is opened
            // and the card is scanned.
            LogIn(typeof(RetailPosActivity));
            Driver.Menu("action_loyalty_or_customer");
            return Do(() => Driver.Scan("10021"));
        }

        [Fact]
        public void Job48ReturnByReceiptCountsReturnedUnitsPerOriginalLine()
        {
            // Starts from the home functions screen, where the return-by-receipt button is.
            LogIn(typeof(RetailHomeFunctionsActivity));
            Driver.Tap("returnByReceiptButton");
            Driver.Type("searchText", "P003200000099");
            // A receipt with nothing left to return shows a dialog. Dismissing it keeps the return
            // screen open for another search.
            Assert.Contains("Nothing left to return on this receipt.", Do(() => Driver.Tap("buttonSearch")));
            Assert.Contains("activity: ReturnByReceiptActivity", Do(() => Driver.DialogButton("positive")));

            Driver.Type("searchText", "P003200000001");
            Assert.Contains("Can Return: 2", Do(() => Driver.Tap("buttonSearch")));
            // Raising and then lowering the first line brings it back to Qty 0 with 0.00 to
            // refund.
            Driver.Tap("IncreaseQty", 0);
            Assert.Contains("Can Return: 1\" | ProductPrice \"0.00 EUR\" | DecreaseQty \"-\" | Qty \"Qty: 0\"", Do(() => Driver.Tap("DecreaseQty", 0)));
            // Returned units are counted per line. The second line is raised once, and the mug
            // scan raises it to -2, which is -15.80 at 7.90 each. The beans scan sets the first
            // line to -1 at -16.65, so the total is -32.45, the whole receipt.
            Driver.Tap("IncreaseQty", 1);
            Driver.Scan("5000000400201");
            string screen = Do(() => Driver.Scan("5000000400102"));
            Assert.Contains("ProductPrice \"-16.65 EUR\" | DecreaseQty \"-\" | Qty \"Qty: -1\"", screen);
            Assert.Contains("ProductPrice \"-15.80 EUR\" | DecreaseQty \"-\" | Qty \"Qty: -2\"", screen);
            Assert.Contains("total_amount TextView \"-32.45 EUR\"", screen);
            // A third unit on the mug line goes past the two on the receipt, so it is refused with
            // a dialog.
            Assert.Contains("The full quantity has already been returned.", Do(() => Driver.Tap("IncreaseQty", 1)));
            Driver.DialogButton("positive");
        }

        [Fact]
        public void Job49LookUpAnItemBySearchAndScanShowsVariantUnitPriceAndStock()
        {
            LogIn(typeof(RetailHomeActivity));
            Driver.Tap("searchButton");
            Driver.Type("searchKey", "shirt");
            // The keyboard's done action runs the search, and the first hit opens the item.
            string found = Do(() => Driver.ImeDone("searchKey"));
            Assert.Contains("[0] logTitle \"T-shirt\"", found);
            Assert.DoesNotContain("not found", found);
            Driver.Tap("list", 0);
            // The fourth entry on the item screen picks a variant, whose description and unit
            // price then show; stock is listed per store.
            string detail = Do(() => Driver.Tap("items", 3));
            Assert.Contains("itemVariantDes TextView \"M - Red\"", detail);
            Assert.Contains("itemPricePerUnit TextView \"21.95 EUR per Piece\"", detail);
            Assert.Contains("[0] logTitle \"Main Street Store\" | logBody \"2\"", Do(() => Driver.Tap("itemStock")));
            Driver.Back();
            Driver.Back();

            // A pack barcode scanned from lookup shows the price per pack of six. An unknown
            // barcode stays on the scan lookup with a not-found message.
            Assert.Contains("itemPricePerUnit TextView \"6.00 EUR per Pack of 6\"", Do(() => Driver.Scan("5000000400515")));
            Driver.Back();
            string unknown = Do(() => Driver.Scan("5000000400999"));
            Assert.Contains("activity: RetailScanLookupActivity", unknown);
            Assert.Contains("Item 5000000400999 not found.", unknown);
        }

        [Fact]
        public void Job50SellTheLookedUpItemStartsASaleWithIt()
        {
            LogIn(typeof(RetailHomeActivity));
            Driver.Tap("searchButton");
            Driver.Scan("5000000400515");
            // Sell starts a new sale with the looked-up item, keeping the pack unit it was scanned
            // in.
            string sale = Do(() => Driver.Tap("sellBtn"));
            Assert.Contains("activity: RetailPosActivity", sale);
            Assert.Contains("[0] item_name \"Still water\" | item_qty \"Qty: 1\" | item_price \"6.00 EUR\"", sale);
            Assert.Equal("PACK6", AppData.Transaction.SaleLines[0].Item.UnitOfMeasure.Id);
        }

        [Fact]
        public void Job51FindALoyaltyContactBySearchOrCard()
        {
            LogIn(typeof(RetailPosActivity));
            Driver.Menu("action_loyalty_or_customer");
            // An empty search returns no contacts.
            Assert.Contains("list RecyclerView (0 items)", Do(() => Driver.ImeDone("searchKey")));
            Driver.Type("searchKey", "jones");
            Assert.Contains("[0] logTitle \"Sarah Jones\" | logBody \"10021 - sarah.jones@example.com\"", Do(() => Driver.ImeDone("searchKey")));
            Assert.Contains("memberName TextView \"Sarah Jones\"", Do(() => Driver.Tap("list", 0)));
            Driver.Back();
            // An unknown card keeps the member-or-customer screen open, while a known card opens
            // that member's contact.
            Assert.Contains("activity: LoyaltyOrCustomerActivity", Do(() => Driver.Scan("99999")));
            Assert.Contains("memberName TextView \"Tom Brown\"", Do(() => Driver.Scan("10022")));
        }

        [Fact]
        public void Job52ViewALoyaltyContactShowsSchemePointsAndDetails()
        {
            // The contact opened by card shows its scheme, points balance, address and profiles.
            string contact = OpenSarah();
            Assert.Contains("memberType TextView \"Gold\"", contact);
            Assert.Contains("memberPoints TextView \"2,500 points\"", contact);
            Assert.Contains("memberAddress TextView \"Elm Street 4, 101 Springfield\"", contact);
            Assert.Contains("memberProfiles TextView \"Coffee lover\\nNewsletter\"", contact);
        }

        [Fact]
        public void Job53AddAndRemoveTheContactOnTheSale()
        {
            LogIn(typeof(RetailHomeActivity));
            Driver.Tap("searchButton");
            // The second tab of the search screen looks up members, and scanning a card there
            // finds one directly.
            Driver.Tap("tabLayout", 1);
            Driver.Scan("10022");
            // Adding the member puts it on the sale by its card id, and the sale screen lists it.
            // Tapping that entry offers removal, which clears LoyaltyContact.
            Assert.Contains("[0] item_title \"Tom Brown - ", Do(() => Driver.Tap("addToTransaction")));
            Assert.Equal("10022", AppData.Transaction.LoyaltyContact.Cards[0].Id);
            Assert.Contains("addToTransaction ColoredButton \"Remove from sale\"", Do(() => Driver.Tap("list", 0)));
            Assert.DoesNotContain("Tom Brown", Do(() => Driver.Tap("addToTransaction")));
            Assert.Null(AppData.Transaction.LoyaltyContact);
        }

        [Fact]
        public void Job54ApplyACouponAndItCountsAtPayment()
        {
            OpenSarah();
            // The contact goes on the sale, a mug is scanned, and then the coupon tab of the
            // sale's member is opened.
            Driver.Tap("addToTransaction");
            Driver.Scan("5000000400201");
            Driver.Tap("swipe_refresh_layout");
            Driver.Tap("list", 0);
            Driver.Tap("tabLayout", 1);
            // Tapping a coupon asks to apply it, and applying it marks it checked.
            Assert.Contains("buttons: positive \"Apply\"", Do(() => Driver.Tap("offer_and_coupon_list", 1)));
            Assert.Contains("[1] logTitle \"[x] Mug coupon\"", Do(() => Driver.DialogButton("positive")));
            // The third coupon is applied and then tapped again, which leaves it unchecked, so
            // only one coupon stays selected.
            Driver.Tap("offer_and_coupon_list", 2);
            Driver.DialogButton("positive");
            Driver.Tap("offer_and_coupon_list", 2);
            Assert.Contains("[2] logTitle \"[ ] T-shirt coupon\"", Do(() => Driver.DialogButton("positive")));
            Assert.Contains("item_coupons \"1 coupons selected\"", Do(() => Driver.Back()));
            // At payment the one-mug sale totals 5.90, not the mug's 7.90.
            Assert.Contains("paymentTotalTextView TextView \"5.90 EUR\"", Do(() => Driver.Tap("btn_submit")));
        }

        [Fact]
        public void Job55ViewPurchaseHistoryAndOnePastReceiptWithItsLines()
        {
            OpenSarah();
            // The third tab lists past receipts; the second entry is the receipt used in the
            // return test.
            Assert.Contains("[1] logTitle \"Saturday, 28 November 2026 10:15\" | logBody \"P003200000001\"", Do(() => Driver.Tap("tabLayout", 2)));
            string receipt = Do(() => Driver.Tap("transaction_list", 1));
            Assert.Contains("[0] logTitle \"P003200000001\" | logBody \"Receipt - Saturday, 28 November 2026 10:15 - 32.45 EUR\"", receipt);
            // Receipt lines show quantity times price, here 2 x 7.90 = 15.80 for the mugs.
            Assert.Contains("[2] logTitle \"Coffee mug\" | logBody \"2 x 7.90 EUR = 15.80 EUR\"", receipt);
        }

        [Fact]
        public void Job56CreateALoyaltyContactAsksForTheFirstName()
        {
            LogIn(typeof(RetailPosActivity));
            Driver.Menu("action_loyalty_or_customer");
            // The search menu entry opens the sign-up form on this screen.
            Driver.Menu("search");
            Driver.Type("username", "anna");
            Driver.Type("email", "anna@example.com");
            Driver.Type("password", "pw1");
            Driver.Type("confirmPassword", "pw1");
            // Submitting without a first name is refused with a dialog. Once a first name is
            // typed, the keyboard's done action on that field submits the form and opens the new
            // contact.
            Assert.Contains("Please enter a first name.", Do(() => Driver.Tap("button")));
            Driver.DialogButton("positive");
            Driver.Type("firstName", "Anna");
            string created = Do(() => Driver.ImeDone("firstName"));
            Assert.Contains("activity: LoyaltyContactActivity", created);
            Assert.Contains("memberName TextView \"Anna\"", created);
            Assert.Contains("memberEmail TextView \"anna@example.com\"", created);
        }

        [Fact]
        public void Job57FindACustomerByEmailAndPutThemOnTheSale()
        {
            LogIn(typeof(RetailPosActivity));
            Driver.Menu("action_loyalty_or_customer");
            // The customer tab is opened, and the second search type is picked from the spinner.
            Driver.Tap("tabLayout", 1);
            Driver.Tap("spinnerType", 1);
            Driver.Type("searchKey", "nordic");
            Assert.Contains("[0] logTitle \"Nordic Cafe\"", Do(() => Driver.ImeDone("searchKey")));
            // Tapping the hit puts the customer on the sale, and the sale screen lists it.
            Assert.Contains("[0] item_title \"Nordic Cafe\"", Do(() => Driver.Tap("list", 0)));
            Assert.Equal("C00003", AppData.Transaction.Customer.Id);
        }

        [Fact]
        public void Job58ViewAndRemoveTheSaleCustomer()
        {
            LogIn(typeof(RetailPosActivity));
            Driver.Menu("action_loyalty_or_customer");
            Driver.Tap("tabLayout", 1);
            Driver.Type("searchKey", "acme");
            Driver.ImeDone("searchKey");
            Driver.Tap("list", 0);
            // The first tap puts the customer on the sale; the second opens that customer's
            // details from the sale list.
            string customer = Do(() => Driver.Tap("list", 0));
            Assert.Contains("customer_email TextView \"accounts@acme.example.com\"", customer);
            Assert.Contains("customer_phone TextView \"5550301\"", customer);
            // Removing the customer empties the list and clears Customer on the sale.
            Assert.Contains("list RecyclerView (0 items)", Do(() => Driver.Tap("RemoveCustomer")));
            Assert.Null(AppData.Transaction.Customer);
        }
    }
}
