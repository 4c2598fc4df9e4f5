// Stands in for the back office behind the LS Commerce Service: pricing, posting, suspending and looking up sales.
using System;
using System.Collections.Generic;
using System.Linq;
using LSRetail.Omni.Domain.DataModel.Base;
using LSRetail.Omni.Domain.DataModel.Base.Requests;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Payments;
using LSRetail.Omni.Domain.DataModel.Pos.Replication;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions.Discounts;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions.Exceptions;

namespace LSRetail.Omni.Infrastructure.Data.OmniService.Pos.Services
{
    internal static partial class BackOffice
    {
        private class Parked
        {
            public string StoreId;
            public SuspendedTransaction Info;
            public RetailTransaction Transaction;
        }

        // Posted sales, oldest first; the first seededSales come from the data file (stock counts are after them).
        private static readonly List<RetailTransaction> sales = new List<RetailTransaction>();
        private static int seededSales;
        private static readonly List<Parked> suspended = new List<Parked>();

        public static List<RetailTransaction> Sales()
        {
            lock (Sync)
            {
                return sales.ToList();
            }
        }

        private static void LoadSales(DataFile d)
        {
            foreach (DataSale s in d.Transactions)
            {
                RetailTransaction t = BuildSale(s);
                foreach (DataPayment p in s.Payments)
                    t.AddTenderLine(new Payment { Amount = new Money(t.BalanceAmount.Value, t.Currency), TenderType = ToTenderType(p.TenderTypeId), DateTime = s.Date, StoreId = s.StoreId, TerminalId = s.TerminalId, StaffId = s.StaffId, TransactionType = PaymentTransactionType.Sale });
                t.ReceiptNumber = s.ReceiptNumber;
                t.TransactionNumber = ReceiptCounter(s.ReceiptNumber, s.TerminalId).ToString();
                t.EndDateTime = s.Date;
                sales.Add(t);
            }
            seededSales = sales.Count;
            foreach (DataSale s in d.Suspended)
            {
                RetailTransaction t = BuildSale(s);
                t.ReceiptNumber = s.ReceiptNumber;
                suspended.Add(new Parked { StoreId = s.StoreId, Transaction = t, Info = new SuspendedTransaction { ReceiptNumber = s.ReceiptNumber, SearchKey = s.SearchKey, Date = s.Date } });
            }
        }

        private static RetailTransaction BuildSale(DataSale s)
        {
            Terminal terminal = ToTerminal(Data.Terminals.First(x => x.Id == s.TerminalId));
            terminal.Staff = ToStaff(Data.Staff.First(x => x.Id == s.StaffId));
            DataContact contact = Data.Contacts.FirstOrDefault(x => x.CardId == s.CardId);
            DataCustomer customer = Data.Customers.FirstOrDefault(x => x.Id == s.CustomerId);
            var t = new RetailTransaction
            {
                Terminal = terminal,
                BeginDateTime = s.Date,
                LoyaltyContact = contact == null ? null : ToContact(contact),
                Customer = customer == null ? null : ToCustomer(customer)
            };
            foreach (DataSaleLine line in s.Lines)
                t.AddSaleLine(ToItem(Data.Items.First(x => x.Id == line.ItemId), line.VariantId, line.UomId), line.Qty);
            Price(t);
            return t;
        }

        #region Pricing

        public static DataItem FindItem(string itemId)
        {
            return Data.Items.FirstOrDefault(x => x.Id == itemId);
        }

        private static decimal QtyPerUnit(DataItem item, string uomId)
        {
            return item.Units.FirstOrDefault(x => x.UomId == uomId)?.QtyPerUnit ?? 1m;
        }

        // The variant's own price, else the unit's own price, else the base price times the unit's quantity.
        public static decimal UnitPrice(DataItem item, string variantId, string uomId)
        {
            decimal? variantPrice = item.Variants.FirstOrDefault(x => x.Id == variantId)?.Price;
            if (variantPrice.HasValue)
                return variantPrice.Value;
            DataItemUnit unit = item.Units.FirstOrDefault(x => x.UomId == uomId);
            return unit?.Price ?? item.Price * (unit?.QtyPerUnit ?? 1m);
        }

        // Periodic discounts for everybody, member offers for members that have them, coupons the member selected.
        private static IEnumerable<DataOffer> OffersFor(string itemId, DataContact contact, ICollection<string> selectedCoupons)
        {
            return Data.Offers.Where(o => o.ItemIds.Contains(itemId) && (o.Type == OfferDiscount
                || contact != null && contact.Offers.Contains(o.Id) && (o.Type == OfferMember || o.Type == OfferCoupon && selectedCoupons.Contains(o.Description))));
        }

        private static decimal OfferAmount(DataOffer offer, decimal amount, decimal quantity)
        {
            decimal value = offer.Percent > 0 ? amount * offer.Percent / 100m : offer.Amount * quantity;
            return Math.Round(Math.Min(value, amount), 2, MidpointRounding.AwayFromZero);
        }

        public static decimal PriceCheck(RetailItem item, MemberContact member)
        {
            DataItem dataItem = FindItem(item.Id);
            if (dataItem == null)
                return 0m;
            decimal price = UnitPrice(dataItem, item.SelectedVariant?.Id, item.UnitOfMeasure?.Id);
            DataContact contact = ContactOf(member);
            List<string> coupons = member?.PublishedOffers?.Where(x => x.Selected).Select(x => x.Description).ToList() ?? new List<string>();
            decimal discount = dataItem.DiscountAllowed ? OffersFor(dataItem.Id, contact, coupons).Select(o => OfferAmount(o, price, 1m)).DefaultIfEmpty(0m).Max() : 0m;
            return price - discount;
        }

        // Prices the lines as the back office does: item prices of the store, the best offer per line, and for a
        // return by receipt the price and discounts of the original line; the domain spreads the cashier's discounts.
        private static void Price(RetailTransaction t)
        {
            Currency currency = t.Currency;
            List<string> coupons = t.LoyaltyContact?.PublishedOffers?.Where(x => x.Selected).Select(x => x.Description).ToList() ?? new List<string>();
            DataContact contact = ContactOf(t.LoyaltyContact);
            if (contact != null)
            {
                t.LoyaltyContact = ToContact(contact);
                t.LoyaltyContact.PublishedOffers.ForEach(x => x.Selected = x.Type == OfferType.OfferCoupon && coupons.Contains(x.Description));
            }
            DataCustomer customer = Data.Customers.FirstOrDefault(x => x.Id == t.Customer?.Id);
            if (customer != null)
                t.Customer = ToCustomer(customer);

            RetailTransaction original = t.IsRefundByReceiptTransaction ? sales.FirstOrDefault(x => x.ReceiptNumber == t.RefundedReceiptNo) : null;
            foreach (SaleLine line in t.SaleLines.Where(x => !x.Voided))
            {
                line.Discounts = new List<Discount>();
                decimal quantity = Math.Abs(line.Quantity);
                SaleLine originalLine = original?.GetSaleLine(line.OriginalTransactionLineNo);
                if (originalLine != null)
                {
                    line.Price = originalLine.Price;
                    line.TaxPercent = originalLine.TaxPercent;
                    line.LineDiscount = new Discount();
                    decimal perUnit = originalLine.DiscountAmount / Math.Abs(originalLine.Quantity);
                    if (perUnit > 0)
                        line.Discounts.Add(new Discount { Amount = new Money(Math.Round(perUnit * quantity, 2, MidpointRounding.AwayFromZero), currency) });
                    continue;
                }

                DataItem item = line.Item == null ? null : FindItem(line.Item.Id);
                if (item == null)
                    continue;
                if (!line.PriceOverridden)
                    line.Price = UnitPrice(item, line.Item.SelectedVariant?.Id, line.Item.UnitOfMeasure?.Id);
                line.TaxPercent = item.VatPercent;
                if (!item.DiscountAllowed || line.PriceOverridden)
                    continue;
                decimal amount = Math.Abs(line.Amount) - (line.LineDiscount?.Amount?.Value ?? 0m);
                DataOffer best = OffersFor(item.Id, contact, coupons).OrderByDescending(o => OfferAmount(o, amount, quantity)).FirstOrDefault();
                if (best != null && amount > 0)
                {
                    line.Discounts.Add(new Discount
                    {
                        EntryType = best.Percent > 0 ? DiscountEntryType.Percent : DiscountEntryType.Amount,
                        Percentage = best.Percent,
                        Amount = new Money(OfferAmount(best, amount, quantity), currency)
                    });
                }
            }
            t.Calculate(false);
            t.IsDirty = false;
        }

        public static RetailTransaction Calculate(RetailTransaction transaction)
        {
            CheckOnline();
            RetailTransaction t = Copy(transaction);
            lock (Sync)
            {
                Price(t);
            }
            return t;
        }

        #endregion

        #region Posting and lookups

        private static int ReceiptCounter(string receiptNumber, string terminalId)
        {
            return receiptNumber != null && receiptNumber.StartsWith(terminalId) && int.TryParse(receiptNumber.Substring(terminalId.Length), out int n) ? n : 0;
        }

        // Receipt numbers are the terminal id and an eight digit counter per terminal: P003200000001.
        private static int NextReceiptCounter(string terminalId)
        {
            return sales.Select(x => x.ReceiptNumber).Concat(suspended.Select(x => x.Info.ReceiptNumber))
                .Select(x => ReceiptCounter(x, terminalId)).DefaultIfEmpty(0).Max() + 1;
        }

        private static string NewReceiptNumber(string terminalId, out int counter)
        {
            counter = NextReceiptCounter(terminalId);
            return terminalId + counter.ToString("D8");
        }

        // tenderTypeName: the data file's kind of tender (Cash, Card, Currency, Points, GiftCard).
        private static bool IsTender(Payment payment, string tenderTypeName)
        {
            return Data.TenderTypes.Any(x => x.Id == payment.TenderType?.Id && x.TenderTypeName == tenderTypeName);
        }

        private static bool IsPoints(Payment payment)
        {
            return payment.Amount?.Currency?.Id == "LOY" || IsTender(payment, "Points");
        }

        // Points on a member's account: one point per whole store-currency unit bought (taken back on returns),
        // less the points paid with.
        private static void UpdatePoints(RetailTransaction t)
        {
            DataContact contact = ContactOf(t.LoyaltyContact);
            if (contact == null || t.Voided)
                return;
            decimal factor = Data.ExchangeRates.FirstOrDefault(x => x.CurrencyId == "LOY")?.Factor ?? 1m;
            decimal pointsPaid = 0m, paidWithPoints = 0m;
            foreach (Payment p in t.TenderLines.Where(x => !x.Voided && x.Payment != null && IsPoints(x.Payment)).Select(x => x.Payment))
            {
                bool inPoints = p.Amount.Currency?.Id == "LOY";
                pointsPaid += inPoints ? p.Amount.Value : p.Amount.Value / factor;
                paidWithPoints += inPoints ? p.Amount.Value * factor : p.Amount.Value;
            }
            decimal earned = Math.Truncate(t.GrossAmount.Value - paidWithPoints);
            contact.Points = Math.Max(0m, contact.Points + earned - pointsPaid);
        }

        public static RetailTransaction Post(RetailTransaction transaction)
        {
            CheckOnline();
            lock (Sync)
            {
                RetailTransaction done = sales.FirstOrDefault(x => x.Id == transaction.Id);
                if (done != null)
                    return Copy(done);

                RetailTransaction t = Copy(transaction);
                string terminalId = t.Terminal?.Id ?? string.Empty;
                if (string.IsNullOrEmpty(t.ReceiptNumber) || sales.Any(x => x.ReceiptNumber == t.ReceiptNumber))
                    t.ReceiptNumber = NewReceiptNumber(terminalId, out _);
                t.TransactionNumber = ReceiptCounter(t.ReceiptNumber, terminalId).ToString();
                t.EndDateTime ??= DateTime.Now;
                t.IsDirty = false;
                UpdatePoints(t);
                sales.Add(t);
                return Copy(t);
            }
        }

        // The posted sale with, on each line, what can still be returned of it.
        public static RetailTransaction SaleByReceiptNumber(string receiptNumber)
        {
            CheckOnline();
            lock (Sync)
            {
                RetailTransaction t = Copy(sales.FirstOrDefault(x => x.ReceiptNumber == receiptNumber && !x.IsRefundByReceiptTransaction));
                if (t == null)
                    return null;
                List<SaleLine> returned = sales.Where(x => x.RefundedReceiptNo == receiptNumber && !x.Voided).SelectMany(x => x.SaleLines.Where(l => !l.Voided)).ToList();
                foreach (SaleLine line in t.SaleLines)
                {
                    decimal done = returned.Where(x => x.OriginalTransactionLineNo == line.LineNumber).Sum(x => Math.Abs(x.Quantity));
                    line.ReturnQuantity = t.Voided || line.Voided || line.IsReturnLine ? 0m : Math.Max(0m, line.Quantity - done);
                }
                return t;
            }
        }

        public static RetailTransaction SaleByNumber(string storeId, string terminalId, string transactionNumber)
        {
            lock (Sync)
            {
                RetailTransaction t = sales.LastOrDefault(x => x.Terminal?.Id == terminalId && x.TransactionNumber == transactionNumber
                    && (string.IsNullOrEmpty(storeId) || x.Terminal?.Store?.Id == storeId));
                if (t == null)
                    throw Failure(StatusCode.Error, "Transaction " + transactionNumber + " of terminal " + terminalId + " not found");
                return t;
            }
        }

        public static string Suspend(RetailTransaction transaction, string searchKey)
        {
            CheckOnline();
            lock (Sync)
            {
                RetailTransaction t = Copy(transaction);
                string terminalId = t.Terminal?.Id ?? string.Empty;
                if (string.IsNullOrEmpty(t.ReceiptNumber))
                    t.ReceiptNumber = NewReceiptNumber(terminalId, out _);
                if (string.IsNullOrWhiteSpace(searchKey))
                    searchKey = (t.Terminal?.Staff?.FirstName ?? terminalId) + ", " + t.SaleLines.Count(x => !x.Voided) + " lines, " + t.GrossAmount.RoundForDisplay(true);
                suspended.RemoveAll(x => x.Info.ReceiptNumber == t.ReceiptNumber);
                suspended.Add(new Parked { StoreId = t.Terminal?.Store?.Id, Transaction = t, Info = new SuspendedTransaction { ReceiptNumber = t.ReceiptNumber, SearchKey = searchKey, Date = DateTime.Now } });
                return t.ReceiptNumber;
            }
        }

        public static List<SuspendedTransaction> SuspendedList(string storeId)
        {
            CheckOnline();
            lock (Sync)
            {
                return suspended.Where(x => string.IsNullOrEmpty(storeId) || x.StoreId == storeId).OrderBy(x => x.Info.Date).Select(x => Copy(x.Info)).ToList();
            }
        }

        // Hands the suspended sale back and removes it from the back office.
        public static RetailTransaction Recall(string receiptNumber)
        {
            CheckOnline();
            lock (Sync)
            {
                Parked parked = suspended.FirstOrDefault(x => x.Info.ReceiptNumber == receiptNumber);
                if (parked == null)
                    throw new SuspendedTransactionNotFoundException(receiptNumber);
                suspended.Remove(parked);
                return Copy(parked.Transaction);
            }
        }

        public static List<InventoryResponse> Stock(string storeId, string itemId, string variantId)
        {
            CheckOnline();
            lock (Sync)
            {
                DataItem item = FindItem(itemId);
                if (item == null)
                    return new List<InventoryResponse>();
                bool all = string.IsNullOrEmpty(variantId);
                return Data.Stores.Where(s => string.IsNullOrEmpty(storeId) || s.Id == storeId).Select(s => new InventoryResponse
                {
                    StoreId = s.Id,
                    QtyInventory = item.Stock.Where(x => x.StoreId == s.Id && (all || x.VariantId == variantId)).Sum(x => x.Qty)
                        - sales.Skip(seededSales).Where(t => t.Terminal?.Store?.Id == s.Id && !t.Voided)
                            .SelectMany(t => t.SaleLines.Where(l => !l.Voided && l.Item?.Id == itemId && (all || l.Item.SelectedVariant?.Id == variantId)))
                            .Sum(l => l.Quantity * QtyPerUnit(item, l.Item.UnitOfMeasure?.Id))
                }).ToList();
            }
        }

        #endregion
    }
}
