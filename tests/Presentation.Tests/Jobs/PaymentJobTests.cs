/*
 * Drives the point-of-sale payment screen end to end through the test driver. Each test starts a
 * sale on the app's demo terminal and printer, scans items and moves to payment. It then taps
 * tender buttons, numpad keys and dialog buttons in the order the app shows them. Screen dumps
 * from Driver.Screen are checked as text. Tender lines are checked on the live
 * AppData.Transaction, or, once the sale is finished, on the journal read back from the SQLite
 * transaction repository. The base class boots each test on an empty data folder, so the journal
 * holds only that test's sales.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Runtime;
using LSPay.Domain.EFT;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Transactions;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using Presentation.Activities.RetailPos;
using Presentation.Utils;
using Xunit;

namespace Presentation.Tests.Jobs
{
    /// <summary>
    /// Each test runs on the fresh data folder from JobTest, so every expected total is computed
    /// from the same starting data.
    /// </summary>
    public class PaymentJobTests : JobTest
    {
        /// <summary>
        /// Barcodes scanned in the tests. From the receipts and totals below, the beans (18.50) and
        /// the mug (7.90) come to 26.40, and the beans and the chocolate come to 20.50 after a 0.50
        /// discount.
        /// </summary>
        private const string Beans = "5000000400102";
        private const string Mug = "5000000400201";
        private const string Chocolate = "5000000400706";

        // First-run settings: the Demo terminal (preselected) and the Demo printer, then login and the sale screen with the terminal connected.
        private static void StartSale(params string[] barcodes)
        {
            Driver.StartLauncher();
            // The second settings page and the second printer entry are picked, and the terminal
            // is left as preselected.
            Driver.Tap("viewpager", 1);
            Driver.Tap("printerSpinner", 1);
            // Back leaves the first-run settings for the login screen, as in StartToLogin, and
            // then the staff login runs directly.
            Driver.Back();
            StaffLogin("101", "1234");
            Driver.StartActivity(typeof(RetailPosActivity));
            // The terminal connection is opened only once the sale screen is up, so the card
            // tenders below run against a connected demo terminal.
            Driver.Run(() => AppData.SettingsService.InitConnection());
            // With no barcodes the sale starts empty, as in the refund test, which adds its lines
            // as returns.
            foreach (string barcode in barcodes)
            {
                Driver.Scan(barcode);
            }
        }

        /// <summary>
        /// Puts a loyalty member on the sale: a name search, the first hit, then its add-to-sale
        /// button. With a member on it, the beans and the mug come to 24.55 instead of 26.40 at
        /// payment.
        /// </summary>
        private static void AddMember(string name)
        {
            Driver.Menu("action_loyalty_or_customer");
            Driver.Type("searchKey", name);
            Driver.ImeDone("searchKey");
            Driver.Tap("list", 0);
            Driver.Tap("addToTransaction");
        }

        /// <summary>
        /// Opens a tender, types the amount and confirms. If the app refuses the amount, a dialog
        /// stays open, and the caller must dismiss it before the next tap.
        /// </summary>
        private static void Pay(string button, string amount)
        {
            Driver.Tap(button);
            NumpadKeys(amount);
            Driver.Tap("number_done");
        }

        /// <summary>
        /// Flattens the tender lines into one comparable string; for example, 50.00 in cash with
        /// 23.60 change gives "Cash 50.00; Cash -23.60". Amounts use the invariant culture, so the
        /// decimal point does not depend on the host locale. Voided lines stay in the list with a
        /// suffix.
        /// </summary>
        private static string Tenders(RetailTransaction transaction)
        {
            return string.Join("; ", transaction.TenderLines.Select(x => x.Payment.TenderType.Name + " " + x.Payment.Amount.Value.ToString("0.00", CultureInfo.InvariantCulture) + (x.Voided ? " voided" : string.Empty)));
        }

        /// <summary>
        /// Reads the finished sale back from the journal. Single throws unless exactly one
        /// transaction was posted.
        /// </summary>
        private static RetailTransaction Posted()
        {
            return new TransactionRepository().JournalTransactionsGet().Single();
        }

        [Fact]
        public void GoToPaymentShowsTheCalculatedSaleAndTheTenderButtons()
        {
            // Beans plus chocolate leave 20.50 to pay after the 0.50 discount, with nothing paid
            // yet.
            StartSale(Beans, Chocolate);
            Driver.Tap("btn_submit");
            string payment = Driver.Screen();
            Assert.Contains("activity: PaymentActivity", payment);
            Assert.Contains("paymentDiscountTextView TextView \"0.50 EUR\"", payment);
            Assert.Contains("paymentPaidTextView TextView \"0.00 EUR\"", payment);
            Assert.Contains("paymentTotalTextView TextView \"20.50 EUR\"", payment);
            Assert.Contains("paymentPayCashButton ColoredButton \"Pay with cash\"", payment);
            Assert.Contains("paymentPayCardButton ColoredButton \"Pay with card\"", payment);
            // No control on the payment screen may be disabled before any tender is added.
            Assert.DoesNotContain("[disabled]", payment);

            // Home goes back to the sale with both lines still on it, so leaving payment does not
            // clear the sale.
            Driver.Menu("home");
            Assert.Contains("list RecyclerView (2 items)", Driver.Screen());
        }

        [Fact]
        public void PayByCashRefusesAnAmountOffTheRoundingAndAddsTheTender()
        {
            StartSale(Beans, Chocolate);
            Driver.Tap("btn_submit");
            // 10.03 is not a multiple of the 0.05 cash rounding, so the tender is refused and
            // nothing counts as paid.
            Pay("paymentPayCashButton", "10.03");
            string refused = Driver.Screen();
            Assert.Contains("dialog: \"Amount rounded by 0.05.\"", refused);
            Assert.Contains("paymentPaidTextView TextView \"0.00 EUR\"", refused);

            Driver.DialogButton("positive");
            // 10 is accepted, and 20.50 - 10.00 leaves 10.50 to pay.
            Pay("paymentPayCashButton", "10");
            string paid = Driver.Screen();
            Assert.Contains("paymentPaidTextView TextView \"10.00 EUR\"", paid);
            Assert.Contains("paymentTotalTextView TextView \"10.50 EUR\"", paid);
            Assert.Equal("Cash 10.00", Tenders(AppData.Transaction));
        }

        [Fact]
        public void PayInAForeignCurrencyConvertsTheAmountAtTheStoreRate()
        {
            StartSale(Beans, Mug);
            Driver.Tap("btn_submit");
            Driver.Tap("paymentPayCashButton");
            // Switching the cash tender to USD shows the 26.40 EUR still due as 28.70 in dollars.
            Driver.Menu("menu_terminal");
            Driver.Menu("USD");
            Assert.Contains("number_amount TextView \"$ 28.70 \"", Driver.Screen());
            // Typing 10 USD books 9.20 EUR, which leaves 26.40 - 9.20 = 17.20. The tender carries
            // the foreign-currency type, not cash.
            Driver.Tap("number_one");
            Driver.Tap("number_zero");
            Driver.Tap("number_done");
            string paid = Driver.Screen();
            Assert.Contains("paymentPaidTextView TextView \"9.20 EUR\"", paid);
            Assert.Contains("paymentTotalTextView TextView \"17.20 EUR\"", paid);
            Assert.Equal("Foreign currency 9.20", Tenders(AppData.Transaction));
        }

        [Fact]
        public void PayByCardOnTheTerminalPrintsTheCardReceiptsAndCompletesTheSale()
        {
            StartSale(Beans, Mug);
            Driver.Tap("btn_submit");
            // 130 is far above the 26.40 due and past the card over-tender limit, so the payment
            // is refused with a dialog.
            Pay("paymentPayCardButton", "130");
            Assert.Contains("dialog: \"Over-tendering exceeds the allowed limit.\"", Driver.Screen());
            Driver.DialogButton("positive");

            // The exact amount goes to the demo terminal, which shows the merchant copy first and
            // then asks about the customer copy. The final negative answers the last prompt with
            // no, and the sale is posted.
            Pay("paymentPayCardButton", "26.40");
            string merchant = Driver.Screen();
            Assert.Contains("MERCHANT COPY", merchant);
            Assert.Contains("TOTAL                  EUR 26.40", merchant);
            Driver.DialogButton("positive");
            Assert.Contains("\"Payment succeeded\" \"Print the card receipt?\"", Driver.Screen());
            Driver.DialogButton("positive");
            Assert.Contains("CUSTOMER COPY", Driver.Screen());
            Driver.DialogButton("positive");
            Driver.DialogButton("negative");

            Assert.Contains("activity: RetailHomeActivity", Driver.Screen());
            RetailTransaction posted = Posted();
            Assert.Equal("Card 26.40", Tenders(posted));
            // The stored card number is masked, so only its asterisk prefix is checked.
            Assert.StartsWith("************", posted.TenderLines[0].Payment.CardNumber);

            // A mug returned with 5.00 of it paid back in cash, then taken after all: the items come to nothing, the card pays the 5.00.
            Driver.Tap("nextButton");
            Driver.Menu("home");
            // The eighth home item starts a return, so the scanned mug goes on as a negative line
            // and the 5 in cash is paid back.
            Driver.Tap("items", 7);
            Driver.Scan(Mug);
            Driver.Tap("btn_submit");
            Pay("paymentPayCashButton", "5");
            Driver.Menu("home");
            Driver.Scan(Mug);
            Driver.Tap("btn_submit");
            Pay("paymentPayCardButton", "5");
            Assert.Contains("MERCHANT COPY", Driver.Screen());
            Driver.DialogButton("positive");
            Driver.DialogButton("negative");
            Driver.DialogButton("negative");
            Assert.Contains("activity: RetailHomeActivity", Driver.Screen());
            // The journal now holds two sales, so First is used here instead of Posted, which
            // would throw.
            Assert.Equal("Cash -5.00; Card 5.00", Tenders(new TransactionRepository().JournalTransactionsGet().First()));
        }

        [Fact]
        public void PayWithLoyaltyPointsUpToTheBalanceInPoints()
        {
            StartSale(Beans, Mug);
            AddMember("Sarah");
            Driver.Tap("btn_submit");
            // The member put on the sale shows a balance of 2,500 points on the payment screen.
            Assert.Contains("transactionLine3TextView TextView \"Sarah Jones - 2,500 points available\"", Driver.Screen());

            // 500 points pay 5.00, leaving 19.55 of the 24.55 due.
            Pay("paymentPayPointsButton", "500");
            string paid = Driver.Screen();
            Assert.Contains("paymentPaidTextView TextView \"5.00 EUR\"", paid);
            Assert.Contains("paymentTotalTextView TextView \"19.55 EUR\"", paid);
            Assert.Equal("Loyalty points 5.00", Tenders(AppData.Transaction));

            Driver.Tap("paymentPayPointsButton");
            // Typing 2000 is stopped before done is tapped. The cap of 1955 is the 19.55 still due
            // in points, at the same rate of 500 points to 5.00, and it is below the 2,500
            // balance.
            NumpadKeys("2000");
            Assert.Contains("dialog: \"The maximum value is 1955.\"", Driver.Screen());
        }

        [Fact]
        public void GiveChangeWhenCashIsOverTenderedThenPostTheSaleOffline()
        {
            StartSale(Beans, Mug);
            // The network is cut before payment, so the sale below is posted without a connection.
            Driver.Network(false);
            Driver.Tap("btn_submit");
            // 50 in cash on 26.40 due opens the change screen with 50 - 26.40 = 23.60 to give
            // back.
            Pay("paymentPayCashButton", "50");
            string change = Driver.Screen();
            Assert.Contains("activity: CashBackActivity", change);
            Assert.Contains("cash_back_amount TextView \"23.60 EUR\"", change);

            Driver.Tap("finishCashback");
            string prompt = Driver.Screen();
            Assert.Contains("paymentTotalTextView TextView \"0.00 EUR\"", prompt);
            // Exactly one receipt prompt may be on the screen after the change is given.
            Assert.Single(Regex.Matches(prompt, "Print a receipt"));
            Driver.DialogButton("positive");
            string receipt = Driver.Screen();
            Assert.Contains("Paid Cash                          26.40", receipt);
            Driver.DialogButton("positive");
            Assert.Contains("activity: RetailHomeActivity", Driver.Screen());
            // The change is stored as a negative cash tender next to the 50.00 received.
            Assert.Equal("Cash 50.00; Cash -23.60", Tenders(Posted()));

            // Offline again, on a printer that does not connect (the 100i): the failed receipt is offered again.
            Driver.Run(() => Utils.Utils.PreferenceUtils.SetInt(Android.App.Application.Context, "SelectedPrinter", 6));
            // The next sale is one mug paid exactly at 7.90 and printed on the printer just
            // selected. Declining the retry still ends the sale on the home screen.
            Driver.Tap("nextButton");
            Driver.Scan(Mug);
            Driver.Tap("btn_submit");
            Pay("paymentPayCashButton", "7.90");
            Driver.DialogButton("positive");
            Assert.Contains("dialog: \"Printing failed. Try again?\"", Driver.Screen());
            Driver.DialogButton("negative");
            Assert.Contains("activity: RetailHomeActivity", Driver.Screen());
        }

        [Fact]
        public void RefundReturnedItemsToTheCardAndInCash()
        {
            // No barcodes are passed: both items are scanned below as returns from the home
            // screen.
            StartSale();
            foreach (string barcode in new[] { Beans, Mug })
            {
                Driver.Menu("home");
                // The eighth home item is tapped before each scan, so each item becomes a return
                // line; together they come to -26.40.
                Driver.Tap("items", 7);
                Driver.Scan(barcode);
            }
            Driver.Tap("btn_submit");
            string refund = Driver.Screen();
            Assert.Contains("paymentTotalTextView TextView \"-26.40 EUR\"", refund);
            Assert.Contains("paymentPayCardButton ColoredButton \"Refund to card\"", refund);

            Driver.Tap("paymentPayCardButton");
            // 30 is refused because it goes past the 26.4 that can be paid back.
            NumpadKeys("30");
            Assert.Contains("dialog: \"The maximum value is 26.4.\"", Driver.Screen());
            Driver.DialogButton("positive");
            // After the dialog is dismissed, the numpad still takes 20, which the demo terminal
            // refunds, leaving -6.40.
            NumpadKeys("20");
            Driver.Tap("number_done");
            string card = Driver.Screen();
            Assert.Contains("REFUND", card);
            Assert.Contains("TOTAL                  EUR 20.00", card);
            Driver.DialogButton("positive");
            Driver.DialogButton("negative");
            Assert.Contains("paymentTotalTextView TextView \"-6.40 EUR\"", Driver.Screen());

            Driver.Tap("paymentPayCashButton");
            // Done with no digits typed pays back the remaining 6.40 in cash, as the posted
            // tenders show. No to the receipt prompt then finishes the return.
            Driver.Tap("number_done");
            Driver.DialogButton("negative");
            Assert.Contains("activity: RetailHomeActivity", Driver.Screen());
            Assert.Equal("Card -20.00; Cash -6.40", Tenders(Posted()));
        }

        [Fact]
        public void FinishTheSalePostsPrintsAndEmailsTheReceiptAndClearsTheSale()
        {
            StartSale(Beans, Mug);
            AddMember("Tom");
            Driver.Tap("btn_submit");
            Pay("paymentPayCashButton", "24.55");
            Assert.Contains("dialog: \"Receipt\" \"Print a receipt?\"", Driver.Screen());
            Driver.DialogButton("positive");
            string receipt = Driver.Screen();
            Assert.Contains("Espresso beans 1 kg                18.50", receipt);
            Assert.Contains("Coffee mug                          7.90", receipt);
            Assert.Contains("TOTAL EUR                          24.55", receipt);
            Driver.DialogButton("positive");

            string home = Driver.Screen();
            Assert.Contains("activity: RetailHomeActivity", home);
            Assert.Null(AppData.Transaction);
            RetailTransaction posted = Posted();
            Assert.Contains("Receipt " + posted.ReceiptNumber, receipt);
            Assert.Contains("email: tom.brown@example.com\nemail: Main Street Store", home.Replace("\r", ""));
            Assert.Contains("email: Receipt " + posted.ReceiptNumber, home);
            Assert.Equal("Cash 24.55", Tenders(posted));
        }

        [Fact]
        public void RecoverACardPaymentAfterALostConnectionAndAfterACrash()
        {
            StartSale(Beans, Mug);
            Driver.Tap("btn_submit");
            // 10 on the card, with both card dialogs answered, leaves 16.40 due.
            Pay("paymentPayCardButton", "10");
            Driver.DialogButton("positive");
            Driver.DialogButton("negative");
            // What the purchase sets when the terminal connection breaks during a payment.
            Driver.Run(() => AppData.Transaction.CouldHaveLostPaymentData = true);

            // With the flag set, the next tender tap first shows the lost-response problem.
            // Confirming it keeps the card 10.00, clears the flag and stays on payment.
            Driver.Tap("paymentPayCashButton");
            Assert.Contains("There was a problem with the transaction response", Driver.Screen());
            Driver.DialogButton("positive");
            string recovered = Driver.Screen();
            Assert.Contains("activity: PaymentActivity", recovered);
            Assert.Contains("paymentTotalTextView TextView \"16.40 EUR\"", recovered);
            Assert.False(AppData.Transaction.CouldHaveLostPaymentData);
            Assert.Equal("Card 10.00", Tenders(AppData.Transaction));

            // The app stops after the terminal approved 5.00: the payment is not recorded, the sale is kept flagged.
            Driver.Run(async () =>
            {
                // The purchase is sent to the terminal itself, not through the payment screen, so
                // no tender line is added. The flagged sale is saved as unfinished before Restart
                // reboots on the same data.
                await ((IPED)AppData.SettingsService.GetEaManagement().GetEFT()).PurchaseAsync(new PurchaseRequest { AmountBreakdown = new AmountBreakdown { TotalAmount = 5 } });
                AppData.Transaction.CouldHaveLostPaymentData = true;
                new TransactionRepository().SaveUnfinishedTransaction(AppData.Transaction);
            });
            // After the restart, going to payment brings back the terminal's 5.00 and shows its
            // receipt. That makes 15.00 paid, so 26.40 - 15.00 = 11.40 is left for cash.
            Restart();
            Driver.Tap("btn_submit");
            Assert.Contains("TOTAL                       5.00", Driver.Screen());
            Driver.DialogButton("positive");
            Driver.DialogButton("negative");
            Assert.Contains("paymentPaidTextView TextView \"15.00 EUR\"", Driver.Screen());
            Pay("paymentPayCashButton", "11.40");
            Driver.DialogButton("negative");
            Assert.Contains("activity: RetailHomeActivity", Driver.Screen());
            Assert.Equal("Card 10.00; Card 5.00; Cash 11.40", Tenders(Posted()));
        }

        [Fact]
        public void TenderLinesReprintTheCardReceiptAndVoidTheCardPayment()
        {
            StartSale(Beans, Mug);
            Driver.Tap("btn_submit");
            // A card tender of 10.00 gives the tender-line list one entry, whose title has a
            // masked card number.
            Pay("paymentPayCardButton", "10");
            Driver.DialogButton("positive");
            Driver.DialogButton("negative");
            Driver.Menu("action_print_tender_lines");
            Assert.Contains("[0] title \"Card - 10.00 EUR\\n************", Driver.Screen());

            Driver.Tap("items", 0);
            // Reprinting from the tender line prints the purchase's customer copy again.
            Driver.Menu("menu_reprint_receipt");
            Driver.DialogButton("positive");
            string copy = Driver.Screen();
            Assert.Contains("PURCHASE", copy);
            Assert.Contains("CUSTOMER COPY", copy);
            Driver.DialogButton("positive");

            Driver.Tap("items", 0);
            // The void asks for two confirmations. The terminal then prints a VOID slip for the
            // same 10.00, and the line is marked Voided.
            Driver.Menu("menu_void_tender_line");
            Driver.DialogButton("positive");
            Driver.DialogButton("positive");
            string voided = Driver.Screen();
            Assert.Contains("VOID", voided);
            Assert.Contains("TOTAL                      10.00", voided);
            Driver.DialogButton("positive");
            Assert.Contains("tvVoided \"Voided\"", Driver.Screen());

            Driver.Menu("home");
            // Back on the payment screen, nothing counts as paid after the void.
            Assert.Contains("paymentPaidTextView TextView \"0.00 EUR\"", Driver.Screen());
            Assert.Equal("Card 10.00 voided; Card 10.00", Tenders(AppData.Transaction));

            // The full 26.40 then goes to cash, and the sale receipt shows the cash line without
            // the card amount.
            Pay("paymentPayCashButton", "26.40");
            Driver.DialogButton("positive");
            string receipt = Driver.Screen();
            Assert.Contains("Cash                               26.40", receipt);
            Assert.DoesNotContain("Card                               10.00", receipt);
        }
    }
}
