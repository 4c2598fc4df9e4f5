/*
 * Checks RetailTransaction.ValidateTender against a TenderType's under-tender and over-tender
 * settings, and how tender lines feed the payment amount, the balance and GetStatus. Every
 * transaction starts from DomainTestData.Transaction, and most hold a single line so the balance
 * equals that line's amount. Refund cases mark the line as a return, which makes the balance
 * negative and flips what counts as under and over.
 */
using LSRetail.Omni.Domain.DataModel.Pos.Payments;
using LSRetail.Omni.Domain.DataModel.Pos.Payments.Exception;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using Xunit;
using static Presentation.Tests.Domain.DomainTestData;

namespace Presentation.Tests.Domain
{
    public class TenderingTests
    {
        /// <summary>
        /// One unit of item A at the given amount, so the balance equals the amount.
        /// </summary>
        private static RetailTransaction SaleOf(decimal amount)
        {
            RetailTransaction t = Transaction();
            t.AddSaleLine(Item("A", amount), 1m);
            return t;
        }

        [Fact]
        public void UnderTheBalanceNeedsUnderTenderingAllowedAndAtItIsAlwaysAccepted()
        {
            RetailTransaction t = SaleOf(20m);
            // Tendering exactly the balance passes even when under-tendering is not allowed.
            t.ValidateTender(new TenderType { AllowUnderTender = false }, 20m);
            Assert.Throws<UndertenderingNotAllowedException>(() => t.ValidateTender(new TenderType { AllowUnderTender = false }, 10m));
            t.ValidateTender(new TenderType { AllowUnderTender = true }, 10m);
        }

        [Fact]
        public void OverTheBalanceNeedsOverTenderingAllowed()
        {
            RetailTransaction t = SaleOf(20m);
            // A default TenderType does not allow over-tendering, so even 0.01 over the balance is
            // refused.
            Assert.Throws<OvertenderingNotAllowedException>(() => t.ValidateTender(new TenderType(), 20.01m));
            t.ValidateTender(new TenderType { AllowOverTender = true }, 500m);
        }

        [Fact]
        public void OverTenderingBeyondTheTendersLimitIsRefused()
        {
            RetailTransaction t = SaleOf(20m);
            var cash = new TenderType { AllowOverTender = true, MaximumOverTenderAmount = 100m };
            t.ValidateTender(cash, 120m);
            // The limit counts from the balance: 20 plus 100 makes 120 acceptable, and 120.01 is
            // refused with a separate exception.
            Assert.Throws<OvertenderingExceedsAllowedLimitException>(() => t.ValidateTender(cash, 120.01m));
        }

        [Fact]
        public void ARefundBalanceIsNegativeAndSoAreItsTenders()
        {
            RetailTransaction t = Transaction();
            t.ReturnNextSaleLine = true;
            t.AddSaleLine(Item("A", 20m), 1m);
            var tender = new TenderType { AllowUnderTender = false };

            // For a refund of -20, -10 is a smaller magnitude and counts as under-tendering, while
            // -25 counts as over-tendering.
            t.ValidateTender(tender, -20m);
            Assert.Throws<UndertenderingNotAllowedException>(() => t.ValidateTender(tender, -10m));
            Assert.Throws<OvertenderingNotAllowedException>(() => t.ValidateTender(tender, -25m));
        }

        [Fact]
        public void VoidedPaymentsAndVoidRecordsDoNotCount()
        {
            RetailTransaction t = SaleOf(50m);
            t.AddTenderLine(Pay(30m));
            t.AddTenderLine(Pay(30m, PaymentTransactionType.Void));
            // Voiding the first 30 payment and adding a Void-type record leaves only the final 20
            // counted. Line numbers stay 1 to 3, and the balance is 50 - 20 = 30.
            t.VoidTenderLine(1);
            t.AddTenderLine(Pay(20m));

            Assert.Equal(new[] { 1, 2, 3 }, t.TenderLines.ConvertAll(x => x.LineNumber));
            Assert.Equal(20m, t.PaymentAmount.Value);
            Assert.Equal(30m, t.BalanceAmount.Value);
        }

        [Fact]
        public void StatusInASaleIsUnpaidCompleteOrOvertendered()
        {
            RetailTransaction t = SaleOf(50m);
            t.AddTenderLine(Pay(20m));
            Assert.Equal(TransactionStatus.Unpaid, t.GetStatus(false));
            t.AddTenderLine(Pay(30m));
            Assert.Equal(TransactionStatus.Complete, t.GetStatus(false));
            t.AddTenderLine(Pay(5m));
            // Payments of 20, then 50, then 55 against 50 move the status from Unpaid to Complete
            // to Overtendered.
            Assert.Equal(TransactionStatus.Overtendered, t.GetStatus(false));
        }

        [Fact]
        public void StatusInARefundIsNeverOvertendered()
        {
            RetailTransaction t = Transaction();
            t.ReturnNextSaleLine = true;
            t.AddSaleLine(Item("A", 20m), 1m);
            Assert.Equal(TransactionStatus.Unpaid, t.GetStatus(true));
            t.AddTenderLine(Pay(-25m));
            // With the refund flag, paying -25 against -20 is Complete rather than Overtendered.
            Assert.Equal(TransactionStatus.Complete, t.GetStatus(true));
        }
    }
}
