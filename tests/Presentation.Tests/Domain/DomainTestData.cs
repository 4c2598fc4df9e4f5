/*
 * Builds the plain objects the domain tests start from: a US dollar currency, a transaction on a
 * terminal whose store uses it, a retail item, and a payment. The transaction and the payment both
 * take their currency from Usd, so their amounts are always in the same currency.
 */
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Payments;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;

namespace Presentation.Tests.Domain
{
    // Small builders shared by the domain tests.
    internal static class DomainTestData
    {
        /// <summary>
        /// Each call returns a new Currency, so callers get equal ids, not the same instance.
        /// </summary>
        public static Currency Usd()
        {
            return new Currency("USD") { Prefix = "$" };
        }

        public static RetailTransaction Transaction()
        {
            return new RetailTransaction { Terminal = new Terminal("T1") { Store = new Store("S1") { Currency = Usd() } } };
        }

        /// <summary>
        /// Tax defaults to 0% and discounts to allowed, so a test names only what it needs.
        /// </summary>
        public static RetailItem Item(string id, decimal price, decimal taxPercent = 0m, bool discountAllowed = true)
        {
            return new RetailItem(id) { Price = price, TaxPercent = taxPercent, DiscountAllowed = discountAllowed };
        }

        /// <summary>
        /// The payment is cash by tender name only, and its type defaults to a sale.
        /// </summary>
        public static Payment Pay(decimal amount, PaymentTransactionType type = PaymentTransactionType.Sale)
        {
            return new Payment { Amount = new Money(amount, Usd()), TenderType = new TenderType { Name = "Cash" }, TransactionType = type };
        }
    }
}
