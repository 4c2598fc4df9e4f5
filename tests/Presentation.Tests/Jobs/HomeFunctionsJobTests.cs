/*
 * Drives the running app end to end through Driver by tapping views, scanning barcodes, typing,
 * pressing dialog buttons, pressing back and switching the network. It asserts on the text that
 * Driver.Screen returns. That text names the current activity, then lists views as id, type,
 * quoted text and an optional "[disabled]", then list rows joined by " | ", then any open dialog
 * and "printer:" lines. Each test logs in at RetailHomeActivity through LogIn from JobTest.
 * SellForCash and XReport chain common flows and expect the screen they start from to offer the
 * buttons they tap.
 */
using System.Text.RegularExpressions;
using Android.Runtime;
using Presentation.Activities.RetailHome;
using Xunit;

namespace Presentation.Tests.Jobs
{
    // Jobs 8-17: the home screen and the back-office functions.
    public class HomeFunctionsJobTests : JobTest
    {
        // A receipt printer chosen in the settings (Bixolon), so reports and receipts reach the printer.
        private static void ChoosePrinter()
        {
            // The printer setting is read when printing, so the Z report test can set it between a
            // failed print and its retry.
            Driver.Run(() => Utils.Utils.PreferenceUtils.SetInt(Android.App.Application.Context, "SelectedPrinter", 3));
        }

        /// <summary>
        /// Starts on the home screen and pays in cash with the offered amount via number_done, then
        /// declines the dialog that follows. Callers then tap home-screen buttons.
        /// </summary>
        private static void SellForCash(params string[] barcodes)
        {
            Driver.Tap("nextButton");
            foreach (string barcode in barcodes)
            {
                Driver.Scan(barcode);
            }
            Driver.Tap("btn_submit");
            Driver.Tap("paymentPayCashButton");
            Driver.Tap("number_done");
            Driver.DialogButton("negative");
        }

        /// <summary>
        /// Must be called from the functions screen; it approves as manager, confirms the print and
        /// returns the screen text with the printer lines.
        /// </summary>
        private static string XReport()
        {
            Driver.Tap("xReportButton");
            Approve();
            Driver.DialogButton("positive");
            return Driver.Screen();
        }

        [Fact]
        public void FunctionsScreenDisablesServerFunctionsOffline()
        {
            LogIn(typeof(RetailHomeActivity));
            Driver.Tap("posFunctionsButton");
            string online = Driver.Screen();
            Assert.Contains("activity: RetailHomeFunctionsActivity", online);
            // Removing "\r" lets the trailing "\n" prove that nothing, such as "[disabled]",
            // follows the button text.
            Assert.Contains("recallButton ColoredButton \"Recall sale\"\n", online.Replace("\r", ""));

            Driver.Network(false);
            string offline = Driver.Screen();
            foreach (string button in new[] { "recallButton", "returnByReceiptButton", "xReportButton", "zReportButton", "tenderDecelerationButton", "floatEntryButton" })
            {
                Assert.Matches(button + " ColoredButton \"[^\"]*\" \\[disabled\\]", offline);
            }
            Assert.Contains("offlineTransactionButton ColoredButton \"Offline transactions\"", offline);
            // Offline transactions stay usable offline, while the six server functions above are
            // disabled.
            Assert.DoesNotMatch("offlineTransactionButton[^\n]*disabled", offline);
        }

        [Fact]
        public void NewSaleStartsEmptyAndTakesScannedItems()
        {
            LogIn(typeof(RetailHomeActivity));
            Driver.Tap("nextButton");
            string empty = Driver.Screen();
            Assert.Contains("activity: RetailPosActivity", empty);
            Assert.Contains("list RecyclerView (0 items)", empty);
            Assert.Contains("total_amount TextView \"0.00 EUR\"", empty);

            Driver.Scan("5000000400102");
            Driver.Scan("5000000400201");
            string sale = Driver.Screen();
            Assert.Contains("pos_total_items TextView \"Items: 2\"", sale);
            // Two scans make two items totalling 26.40.
            Assert.Contains("total_amount TextView \"26.40 EUR\"", sale);
        }

        [Fact]
        public void UnfinishedSaleIsResumedAndRecalculatedAfterARestart()
        {
            LogIn(typeof(RetailHomeActivity));
            Driver.Tap("nextButton");
            Driver.Scan("5000000400706");
            Driver.Scan("5000000400300");
            // An approximate-total label shows before the restart; after the restart it is gone
            // and the total is 36.00, so the resumed sale was recalculated.
            Assert.Contains("lbl_approxTotal", Driver.Screen());

            string resumed = Restart();
            Assert.Contains("activity: RetailPosActivity", resumed);
            Assert.Contains("item_name \"Milk frother\"", resumed);
            Assert.Contains("item_name \"Chocolate bar\" | item_qty \"Qty: 1\" | item_price \"2.00 EUR\"", resumed);
            Assert.Contains("total_amount TextView \"36.00 EUR\"", resumed);
            Assert.DoesNotContain("lbl_approxTotal", resumed);
        }

        // A return by receipt resumed after a restart is priced by the back office with the receipt's discount once.
        [Fact]
        public void ResumedReturnByReceiptKeepsTheReceiptDiscountOnce()
        {
            LogIn(typeof(RetailHomeActivity));
            Driver.Tap("posFunctionsButton");
            Driver.Tap("returnByReceiptButton");
            Driver.Type("searchText", "P003200000001");
            Driver.Tap("buttonSearch");
            Driver.Tap("IncreaseQty", 0);
            // Raising the first row's quantity gives -16.65, which must be the same after the
            // restart, with a discount of 1.85 rather than twice that.
            Assert.Contains("total_amount TextView \"-16.65 EUR\"", Driver.Screen());

            Restart();
            string resumed = Driver.Screen();
            Assert.Contains("activity: RetailPosReturnActivity", resumed);
            Assert.Contains("tv_discount TextView \"Discount: 1.85 EUR\"", resumed);
            Assert.Contains("total_amount TextView \"-16.65 EUR\"", resumed);
        }

        [Fact]
        public void XAndZReportsNeedAManagerAndPrint()
        {
            LogIn(typeof(RetailHomeActivity));
            Driver.Tap("posFunctionsButton");
            Driver.Tap("zReportButton");
            Assert.Contains("dialog: \"Manager permission: XZReportPos\"", Driver.Screen());
            Approve("101", "1234");
            // Staff 101 lacks the XZReportPos permission; the positive button dismisses the
            // refusal, and the default Approve succeeds.
            Assert.Contains("dialog: \"Staff 101 does not have this permission.\"", Driver.Screen());
            Driver.DialogButton("positive");
            Approve();
            Assert.Contains("dialog: \"Print Z report?\"", Driver.Screen());
            Driver.DialogButton("positive");
            // With no printer chosen the print fails; choosing one and confirming the retry prints
            // the Z report.
            Assert.Contains("dialog: \"Printing failed. Try again?\"", Driver.Screen());
            ChoosePrinter();
            Driver.DialogButton("positive");
            Assert.Contains("printer: Z REPORT", Driver.Screen());

            Driver.Back();
            SellForCash("5000000400201", "5000000400706");
            Driver.Tap("posFunctionsButton");
            string x = XReport();
            Assert.Contains("printer: X REPORT", x);
            // The regex " +" allows for column padding on the printed report lines.
            Assert.Matches("printer: Sales \\(1\\) +9\\.90", x);
            Assert.Matches("printer: Cash +9\\.90", x);
        }

        [Fact]
        public void TenderDeclarationRefusesTextAndShowsOnTheXReport()
        {
            LogIn(typeof(RetailHomeActivity));
            ChoosePrinter();
            Driver.Tap("posFunctionsButton");
            Driver.Tap("tenderDecelerationButton");
            Assert.Contains("dialog: \"Manager permission: TendelDecl\"", Driver.Screen());
            Approve();
            Driver.Type("paxSettingValue", "12,x");
            Driver.DialogButton("positive");
            // "12,x" is refused with a dialog naming the input, and the test then reopens the
            // declaration to enter a valid amount.
            Assert.Contains("dialog: \"12,x is not a valid amount.\"", Driver.Screen());
            Driver.DialogButton("positive");

            Driver.Tap("tenderDecelerationButton");
            Approve();
            Driver.Type("paxSettingValue", "162.50");
            Driver.DialogButton("positive");
            // The declared 162.50 appears on the X report.
            Assert.Matches("printer: Cash declared +162\\.50", XReport());
        }

        [Fact]
        public void FloatEntryShowsOnTheXReport()
        {
            LogIn(typeof(RetailHomeActivity));
            ChoosePrinter();
            Driver.Tap("posFunctionsButton");
            Driver.Tap("floatEntryButton");
            Assert.Contains("dialog: \"Manager permission: FloatEntry\"", Driver.Screen());
            Approve();
            Driver.Type("paxSettingValue", "150");
            Driver.DialogButton("positive");
            // An entry typed as "150" is printed with two decimals.
            Assert.Matches("printer: Float entries +150\\.00", XReport());
        }

        [Fact]
        public void RecallTakesTheSuspendedSaleIntoTheSaleScreen()
        {
            LogIn(typeof(RetailHomeActivity));
            Driver.Tap("posFunctionsButton");
            Driver.Tap("recallButton");
            string list = Driver.Screen();
            // The suspended sale's row position is not fixed, so its index is read from the "[n]"
            // prefix in the screen dump and then tapped.
            Match table = Regex.Match(list, "\\[(\\d+)\\] item_title \"Table 4 \\[");
            Assert.True(table.Success, list);

            Driver.Tap("recyclerView", int.Parse(table.Groups[1].Value));
            string sale = Driver.Screen();
            Assert.Contains("activity: RetailPosActivity", sale);
            Assert.Contains("item_name \"Still water\" | item_qty \"Qty: 2\"", sale);
            Assert.Contains("item_name \"Milk frother\"", sale);
            Assert.Contains("total_amount TextView \"36.40 EUR\"", sale);
        }

        [Fact]
        public void OfflineSaleIsListedAndPostedWhenBackOnline()
        {
            LogIn(typeof(RetailHomeActivity));
            Driver.Network(false);
            SellForCash("5000000400508", "5000000400201");
            Driver.Tap("posFunctionsButton");
            Driver.Tap("offlineTransactionButton");
            string list = Driver.Screen();
            Assert.Contains("number_of_items_label \"2 items\" | amount_label \"9.10 EUR\"", list);
            // While offline, the sale is listed but the post button is disabled, and its status
            // reads "Not posted".
            Assert.Contains("post_transaction_button ColoredButton \"Post transactions\" [disabled]", list);
            Driver.Tap("recycler_view", 0);
            Assert.Contains("TransactionStatusColumn TextView \"Not posted\"", Driver.Screen());
            Driver.DialogButton("positive");

            Driver.Network(true);
            Driver.Tap("post_transaction_button");
            Driver.Tap("recycler_view", 0);
            // Back online, posting turns the status of the same row to "Posted".
            Assert.Contains("TransactionStatusColumn TextView \"Posted\"", Driver.Screen());
            Driver.DialogButton("positive");
        }

        [Fact]
        public void JournalListsPaidSalesButNotVoidedOnes()
        {
            LogIn(typeof(RetailHomeActivity));
            SellForCash("5000000400102", "5000000400201");
            Driver.Tap("nextButton");
            Driver.Scan("5000000400706");
            Driver.Back();
            // Backing out of the second sale and confirming removes it, so the journal lists only
            // the paid sale of 26.40.
            Driver.DialogButton("positive");
            Driver.Tap("journalButton");
            string journal = Driver.Screen();
            Assert.Contains("recyclerView RecyclerView (1 items)", journal);
            Assert.Contains("orderitem_amount \"26.40 EUR\"", journal);
        }

        [Fact]
        public void JournalReprintsTheCustomerReceiptAndFindsNoCardForAMerchantCopy()
        {
            LogIn(typeof(RetailHomeActivity));
            ChoosePrinter();
            SellForCash("5000000400102", "5000000400201");
            Driver.Tap("journalButton");
            Driver.Tap("recyclerView", 0);
            Driver.Menu("customerReceiptMenu");
            string printed = Driver.Screen();
            // The receipt number is P0032 followed by eight digits, and the item and cash lines
            // are matched with column padding allowed.
            Assert.Matches("printer: Receipt P0032[0-9]{8}", printed);
            Assert.Matches("printer: Coffee mug +7\\.90", printed);
            Assert.Matches("printer: Cash +26\\.40", printed);

            Driver.Tap("recyclerView", 0);
            Driver.Menu("merchantReceiptMenu");
            // A sale paid only in cash has no card payment, so the merchant copy shows a dialog
            // instead of printing.
            Assert.Contains("dialog: \"No card payments in this transaction.\"", Driver.Screen());
            Driver.DialogButton("positive");
        }
    }
}
