/*
 * Drives the point-of-sale app through its sale screen and sale line screen, then checks the text
 * dump of each screen for expected lines, totals, dialogs and toasts. Each test begins with the
 * Sale helper, which logs in to RetailPosActivity and scans the given barcodes. Numpad, Manager
 * and Drawer wrap number-pad entry, manager approval and the home drawer, so a test reads as a
 * sequence of taps. Driver.Screen() returns the current screen as text. The assertions match
 * substrings of that dump, and indices such as [0] name rows of the shown list.
 */
using Android.Runtime;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;
using Presentation.Activities.RetailPos;
using Presentation.Utils;
using Xunit;

namespace Presentation.Tests.Jobs
{
    // Jobs 18-36: building the sale on the sale screen and the sale line screen.
    public class SaleJobTests : JobTest
    {
        /// <summary>
        /// Logs in straight to the sale screen and scans each barcode in the given order; with no
        /// arguments it leaves an empty sale. The result of the final Screen() call is not used.
        /// </summary>
        private static void Sale(params string[] barcodes)
        {
            LogIn(typeof(RetailPosActivity));
            foreach (string code in barcodes)
            {
                Driver.Scan(code);
            }
            Driver.Screen();
        }

        /// <summary>
        /// Types the digits on the number pad and confirms with number_done. It returns the screen
        /// that follows, so the caller can assert on the changed line or on a dialog the entry
        /// raised.
        /// </summary>
        private static string Numpad(string digits)
        {
            NumpadKeys(digits);
            Driver.Tap("number_done");
            return Driver.Screen();
        }

        /// <summary>
        /// Answers a pending manager request through the base class's Approve with its default
        /// arguments and returns the screen after it.
        /// </summary>
        private static string Manager()
        {
            Approve();
            return Driver.Screen();
        }

        /// <summary>
        /// Opens the home menu and taps the drawer entry at the given index. The assertions in this
        /// class tie entry 1 to void, 2 to a percent total discount, 3 to an amount total discount,
        /// 4 to suspend and 7 to return mode.
        /// </summary>
        private static void Drawer(int item)
        {
            Driver.Menu("home");
            Driver.Tap("items", item);
        }

        [Fact]
        public void ScanAndCameraAddItemsAndAnUnknownBarcodeAddsNothing()
        {
            Sale("5000000400201");
            Driver.Menu("action_camera");
            Driver.Camera("5000000400102");
            Driver.Scan("1234567890123");
            string sale = Driver.Screen();
            Assert.Contains("[0] item_name \"Espresso beans 1 kg\" | item_qty \"Qty: 1\" | item_price \"18.50 EUR\"", sale);
            Assert.Contains("[1] item_name \"Coffee mug\" | item_qty \"Qty: 1\" | item_price \"7.90 EUR\"", sale);
            Assert.Contains("list RecyclerView (2 items)", sale);
            // 18.50 for the beans plus 7.90 for the mug gives 26.40. The unknown barcode only
            // raises a toast and leaves the list at two lines.
            Assert.Contains("total_amount TextView \"26.40 EUR\"", sale);
            Assert.Contains("toast: Item 1234567890123 not found.", sale);

            Driver.Scan("5000000400447");
            Driver.Scan("5000000400515");
            sale = Driver.Screen();
            Assert.Contains("[0] item_name \"Still water\" | item_qty \"Qty: 1\" | item_price \"6.00 EUR\"", sale);
            Assert.Contains("[1] item_name \"T-shirt\" | item_variant \"M - Red\" | item_qty \"Qty: 1\" | item_price \"21.95 EUR\"", sale);
            // Adding the water's 6.00 and the shirt's 21.95 to 26.40 gives 54.35.
            Assert.Contains("total_amount TextView \"54.35 EUR\"", sale);
        }

        [Fact]
        public void QrCodeAddsEachBarcodeOrNoneWhenOneIsUnknown()
        {
            // A scan holding newline-separated codes adds each code as its own line, so this one
            // call yields two lines.
            Sale("5000000400201\n5000000400102");
            // One code in this scan is unknown, so neither code is added. The list stays at two
            // lines and 26.40 EUR, and a dialog is shown instead of the toast that a single
            // unknown scan raises.
            Driver.Scan("5000000400706\n1111111111111");
            string sale = Driver.Screen();
            Assert.Contains("list RecyclerView (2 items)", sale);
            Assert.Contains("item_name \"Espresso beans 1 kg\"", sale);
            Assert.Contains("total_amount TextView \"26.40 EUR\"", sale);
            Assert.Contains("dialog: \"Item not found.\"", sale);
            Driver.DialogButton("positive");
        }

        [Fact]
        public void SearchAddsTheTappedItem()
        {
            Sale();
            Driver.Menu("action_lookup");
            Driver.Type("searchkey", "xyz");
            Driver.ImeDone("searchkey");
            // A search with no match shows an empty result list and adds nothing to the sale.
            Assert.Contains("list RecyclerView (0 items)", Driver.Screen());
            Driver.Type("searchkey", "mug");
            Driver.ImeDone("searchkey");
            // Tapping a result returns to the sale screen with that item added, so the total is
            // just the mug's 7.90.
            Driver.Tap("list", 0);
            string sale = Driver.Screen();
            Assert.Contains("activity: RetailPosActivity", sale);
            Assert.Contains("[0] item_name \"Coffee mug\" | item_qty \"Qty: 1\" | item_price \"7.90 EUR\"", sale);
            Assert.Contains("total_amount TextView \"7.90 EUR\"", sale);
        }

        [Fact]
        public void PluMenuAddsTheTappedItems()
        {
            Sale();
            Driver.Menu("action_plu");
            Driver.Tap("btn1");
            Driver.Tap("btn2");
            Assert.Contains("total_amount TextView \"26.40 EUR\"", Driver.Screen());
            // The back office's pages 1 and 3: the second page holds all of page 3.
            Driver.PickListItem("pluMenuPager", 1);
            Driver.Tap("btn2");
            // The second page's button adds 4.50, taking the total from 26.40 to 30.90.
            Assert.Contains("total_amount TextView \"30.90 EUR\"", Driver.Screen());
            Driver.Back();
            string sale = Driver.Screen();
            Assert.Contains("[0] item_name \"Notebook A5\"", sale);
            Assert.Contains("[1] item_name \"Coffee mug\"", sale);
            // The notebook, tapped last, sits at the top of the list.
            Assert.Contains("[2] item_name \"Espresso beans 1 kg\"", sale);
        }

        [Fact]
        public void CrossSellAddsTheTappedItemAndShowsItsLine()
        {
            Sale("5000000400102");
            Driver.Tap("list", 0);
            Driver.Tap("crossSell");
            // The cross-sell list shows each suggestion with its item number and price.
            Assert.Contains("[1] logTitle \"Milk frother\" | logBody \"40030 - 34.00 EUR\"", Driver.Screen());
            Driver.Tap("list", 1);
            string line = Driver.Screen();
            Assert.Contains("name TextView \"Milk frother\"", line);
            // Tapping the suggestion adds it and opens its line screen, and the sale total becomes
            // 18.50 + 34.00 = 52.50.
            Assert.Contains("total_amount TextView \"52.50 EUR\"", line);
        }

        [Fact]
        public void SaleLineShowsItemVariantPriceAndStock()
        {
            Sale("5000000400201", "5000000400416");
            // Row 0 is the T-shirt, the item scanned last. The total of 27.85 is the mug's 7.90
            // plus the shirt's 19.95.
            Driver.Tap("list", 0);
            string line = Driver.Screen();
            Assert.Contains("name TextView \"T-shirt\"", line);
            Assert.Contains("variantId TextView \"S - Blue\"", line);
            Assert.Contains("qtyTag TextView \"19.95 EUR / Piece\"", line);
            Assert.Contains("stockText TextView \"In stock: 5\"", line);
            Assert.Contains("total_amount TextView \"27.85 EUR\"", line);
        }

        [Fact]
        public void QuantityChangesByButtonsAndNumpadButNotToZero()
        {
            Sale("5000000400102");
            Driver.Tap("list", 0);
            Driver.Tap("increaseButton");
            Assert.Contains("qtyNumber TextView \"Qty: 2\"", Driver.Screen());
            Driver.Tap("qtyNumber");
            // Quantity 5 at 18.50 each gives 92.50.
            Assert.Contains("total TextView \"92.50 EUR\"", Numpad("5"));
            Driver.Tap("qtyNumber");
            // Zero is refused with a dialog, and the quantity stays at the 5 entered before.
            string refused = Numpad("0");
            Assert.Contains("qtyNumber TextView \"Qty: 5\"", refused);
            Assert.Contains("dialog: \"Please enter a valid quantity.\"", refused);
        }

        [Fact]
        public void PriceOverrideAsksTheManagerAsTheStaffPermissionSays()
        {
            Sale("5000000400102");
            Driver.Tap("list", 0);
            Driver.Tap("qtyTag");
            // Raising the price from 18.50 to 20 asks for the OverridePrice permission.
            Assert.Contains("dialog: \"Manager permission: OverridePrice\"", Numpad("20"));
            // Staff 101 lacks the permission and is refused. After that dialog is dismissed,
            // Manager() approves with the default credentials, and the new price is applied.
            Approve("101", "1234");
            Assert.Contains("dialog: \"Staff 101 does not have this permission.\"", Driver.Screen());
            Driver.DialogButton("positive");
            Assert.Contains("qtyTag TextView \"20.00 EUR / Piece\"", Manager());
            // The cashier may only lower prices: that needs no manager.
            Driver.Tap("qtyTag");
            string line = Numpad("15");
            Assert.Contains("qtyTag TextView \"15.00 EUR / Piece\"", line);
            Assert.Contains("total_amount TextView \"15.00 EUR\"", line);
        }

        [Fact]
        public void LineDiscountByAmountAndByPercentOverTheLimitWithManager()
        {
            Sale("5000000400102");
            Driver.Tap("list", 0);
            Driver.Tap("discount");
            Driver.Menu("popup_line_discount_amount");
            // A 1 EUR discount on an 18.50 line leaves 17.50.
            Assert.Contains("total TextView \"17.50 EUR\"", Numpad("1"));
            Driver.Tap("discount");
            Driver.Menu("popup_line_discount_amount");
            Numpad("20");
            // A 20 EUR discount is more than the 18.50 line. It is first put to the manager and
            // then refused as invalid input.
            Assert.Contains("dialog: \"Invalid input.\"", Manager());
            Driver.DialogButton("positive");
            Driver.Tap("discount");
            Driver.Menu("popup_line_discount_percent");
            Assert.Contains("dialog: \"Manager permission: OverrideDiscountLine\"", Numpad("50"));
            string line = Manager();
            // 50 % of 18.50 is 9.25. This discount replaces the earlier 1 EUR amount rather than
            // adding to it, so the line total is 9.25.
            Assert.Contains("discountTextView TextView \"Discount: 9.25 EUR\"", line);
            Assert.Contains("total_amount TextView \"9.25 EUR\"", line);
        }

        [Fact]
        public void VoidedLineIsShownVoidedAndLeftOutOfTheTotal()
        {
            Sale("5000000400201", "5000000400102");
            Driver.Tap("list", 0);
            Driver.Tap("cancelButton");
            // The same button toggles, so after voiding it offers Unvoid.
            Assert.Contains("cancelButton ColoredButton \"Unvoid\"", Driver.Screen());
            Driver.Back();
            string sale = Driver.Screen();
            Assert.Contains("[0] item_name \"Espresso beans 1 kg\" | item_qty \"Qty: 1\" | item_price \"Voided\"", sale);
            // The voided beans drop out, leaving only the mug's 7.90.
            Assert.Contains("total_amount TextView \"7.90 EUR\"", sale);
        }

        [Fact]
        public void UnitOfMeasureChangesThePriceAndIsKeptOverARestart()
        {
            Sale("5000000400508");
            Driver.Tap("list", 0);
            Driver.Tap("uom");
            Driver.Tap("items", 1);
            string line = Driver.Screen();
            // The second unit of measure switches the line to the pack's 6.00, and the line screen
            // then shows the approximate-total label.
            Assert.Contains("qtyTag TextView \"6.00 EUR / Pack of 6\"", line);
            Assert.Contains("lbl_approxTotal", line);
            Driver.Back();
            Assert.Contains("[0] item_name \"Still water\" | item_qty \"Qty: 1\" | item_price \"6.00 EUR\"", Driver.Screen());
            // The sale screen after Restart() still shows the pack price.
            Assert.Contains("[0] item_name \"Still water\" | item_qty \"Qty: 1\" | item_price \"6.00 EUR\"", Restart());
        }

        [Fact]
        public void VariantOfTheLineChangesThePriceAndIsKeptOverARestart()
        {
            Sale("5000000400416");
            Driver.Tap("list", 0);
            Driver.Tap("variantId");
            // Entry 3 of the variant list is M - Red, priced at 21.95 instead of 19.95.
            Driver.Tap("items", 3);
            string line = Driver.Screen();
            Assert.Contains("variantId TextView \"M - Red\"", line);
            Assert.Contains("qtyTag TextView \"21.95 EUR / Piece\"", line);
            Driver.Back();
            Assert.Contains("[0] item_name \"T-shirt\" | item_variant \"M - Red\"", Driver.Screen());
            Assert.Contains("[0] item_name \"T-shirt\" | item_variant \"M - Red\" | item_qty \"Qty: 1\" | item_price \"21.95 EUR\"", Restart());
        }

        [Fact]
        public void StockInAllStoresFromTheLine()
        {
            Sale("5000000400102");
            Driver.Tap("list", 0);
            Driver.Tap("stockText");
            string stock = Driver.Screen();
            // The first store's stock is matched as any number; the second store must show exactly
            // 6.
            Assert.Matches("\\[0\\] logTitle \"Main Street Store\" \\| logBody \"\\d+\"", stock);
            Assert.Contains("[1] logTitle \"Harbour Store\" | logBody \"6\"", stock);
        }

        [Fact]
        public void ReturnMakesOnlyTheNextItemAReturnLine()
        {
            Sale("5000000400102");
            // Drawer entry 7 turns on return mode.
            Drawer(7);
            Assert.Contains("imgReturnOn TextView \"Return mode\"", Driver.Screen());
            Driver.Scan("5000000400201");
            Driver.Scan("5000000400706");
            string sale = Driver.Screen();
            Assert.Contains("[1] item_name \"Coffee mug\" | item_qty \"Qty: -1\" | item_price \"-7.90 EUR\"", sale);
            Assert.Contains("[0] item_name \"Chocolate bar\" | item_qty \"Qty: 1\"", sale);
            Assert.Contains("total_amount TextView \"13.10 EUR\"", sale);
            // Only the next scanned item becomes a return line: the mug at -1 and -7.90. The
            // chocolate bar after it is a normal sale, and the return banner is gone. 18.50 - 7.90
            // + 2.50 = 13.10.
            Assert.DoesNotContain("imgReturnOn", sale);
        }

        [Fact]
        public void TotalDiscountByPercentAndByAmountOverTheLimitAsksTheManager()
        {
            Sale("5000000400102", "5000000400201");
            Drawer(2);
            string sale = Numpad("5");
            // 5 % of 26.40 is 1.32, leaving 25.08.
            Assert.Contains("tv_discount TextView \"Discount: 1.32 EUR\"", sale);
            Assert.Contains("total_amount TextView \"25.08 EUR\"", sale);
            Drawer(3);
            // A 12 EUR total discount is over the cashier's limit, so it needs DiscountOverMaximum
            // approval.
            Assert.Contains("dialog: \"Manager permission: DiscountOverMaximum\"", Numpad("12"));
            sale = Manager();
            Assert.Contains("tv_discount TextView \"Discount: 12.00 EUR\"", sale);
            // Once approved, the amount discount replaces the percent one, leaving 26.40 - 12.00 =
            // 14.40.
            Assert.Contains("total_amount TextView \"14.40 EUR\"", sale);

            // A limit given only as a percent (10 %) is a percent of the sale.
            Driver.Run(() => AppData.TerminalGetCurrent(Android.App.Application.Context).Staff.TotalDiscountMaxAmount = 0m);
            Drawer(3);
            // 5 EUR is more than 10 % of either 26.40 or 14.40, so the manager dialog appears
            // again.
            Assert.Contains("dialog: \"Manager permission: DiscountOverMaximum\"", Numpad("5"));
        }

        [Fact]
        public void VoidSaleAsksFirstThenGoesHomeWithAnEmptySale()
        {
            Sale("5000000400201", "5000000400102");
            Driver.Back();
            // Back on the sale screen asks whether to void the sale; answering no keeps both
            // lines.
            Driver.DialogButton("negative");
            Assert.Contains("list RecyclerView (2 items)", Driver.Screen());

            // A void that can be neither posted nor kept offline leaves the sale as it was.
            Driver.Network(false);
            // With the network off and the offline table dropped, the void can neither be posted
            // nor stored.
            Driver.Run(() => SqliteHelper.Run(db => { db.Execute("DROP TABLE OfflineTransactions"); }));
            Drawer(1);
            Driver.DialogButton("positive");
            Assert.Contains("dialog: \"Database import error.\"", Driver.Screen());
            Driver.DialogButton("positive");
            // The transaction is left unmarked as posted offline.
            Assert.False(Presentation.Utils.AppData.Transaction.OfflinePosted);
            Driver.Run(() => SqliteHelper.Run(db => SqliteHelper.CreateSchema(db)));
            Driver.Network(true);
            Driver.Tap("btn_submit");
            // With the schema rebuilt and the network back, payment still shows the full 26.40, so
            // the sale is unchanged.
            Assert.Contains("paymentTotalTextView TextView \"26.40 EUR\"", Driver.Screen());
            Driver.Menu("home");

            Drawer(1);
            Assert.Contains("dialog: \"Void sale?\"", Driver.Screen());
            // This time the void is confirmed, and the app returns home.
            Driver.DialogButton("positive");
            Assert.Contains("activity: RetailHomeActivity", Driver.Screen());
            Driver.Tap("nextButton");
            // Starting a new sale then shows an empty list.
            Assert.Contains("list RecyclerView (0 items)", Driver.Screen());
        }

        [Fact]
        public void SuspendedSaleGoesHomeAndIsListedForRecall()
        {
            Sale("5000000400201", "5000000400102");
            Drawer(4);
            Assert.Contains("dialog: \"Suspend?\"", Driver.Screen());
            // Drawer entry 4 asks before suspending, and confirming returns home.
            Driver.DialogButton("positive");
            Assert.Contains("activity: RetailHomeActivity", Driver.Screen());
            Driver.Tap("posFunctionsButton");
            Driver.Tap("recallButton");
            // The recall list shows the suspended sale with its line count and total. The text
            // after the bracket is not checked.
            Assert.Contains("item_title \"Anna, 2 lines, 26.40 EUR [", Driver.Screen());
        }

        [Fact]
        public void RefreshRecalculatesWithTheBackOfficeOffers()
        {
            Sale("5000000400706", "5000000400706");
            Driver.Tap("swipe_refresh_layout");
            string sale = Driver.Screen();
            // The refresh applies the back-office offer, so each of the two chocolate bars costs
            // 2.00 and the total is 4.00.
            Assert.Contains("[0] item_name \"Chocolate bar\" | item_qty \"Qty: 1\" | item_price \"2.00 EUR\"", sale);
            Assert.Contains("total_amount TextView \"4.00 EUR\"", sale);
            // The approximate-total notice is gone after the refresh.
            Assert.DoesNotContain("Approximate total", sale);
        }

        [Fact]
        public void MemberCardQrOpensTheMemberAndTheSaleMenuOpensItAgain()
        {
            Sale("5000000400706");
            // A QR payload carrying a card id opens that member, and addToTransaction attaches the
            // member to the sale.
            Driver.Scan("<QRCodeObject><CardId>10021</CardId></QRCodeObject>");
            Driver.Tap("addToTransaction");
            Assert.Contains("[0] item_title \"Sarah Jones - 2,500 points\"", Driver.Screen());
            Driver.Menu("action_loyalty_or_customer");
            string member = Driver.Screen();
            Assert.Contains("activity: LoyaltyContactActivity", member);
            // The sale's customer menu reopens the attached member, and its button now offers
            // removal.
            Assert.Contains("addToTransaction ColoredButton \"Remove from sale\"", member);
        }
    }
}
