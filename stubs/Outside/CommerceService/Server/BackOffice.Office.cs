// Stands in for the back office behind the LS Commerce Service: staff logon, shift functions (float entry,
// tender declaration, X/Z reports), e-mailed receipts and receipt print buffers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Infrastructure.Devices.Printer.Base;
using LSRetail.Omni.Domain.DataModel.Base;
using LSRetail.Omni.Domain.DataModel.Base.Printer;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Pos.Payments;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;

namespace LSRetail.Omni.Infrastructure.Data.OmniService.Pos.Services
{
    internal static partial class BackOffice
    {
        private const int ReceiptWidth = 40;

        private class Declaration
        {
            public string TerminalId;
            public string StaffId;
            public decimal Amount;
            public bool IsFloatEntry;
            public string TenderType;
        }

        private static readonly List<Declaration> declarations = new List<Declaration>();
        // Per terminal: how many of the sales were closed by Z reports, and the number of the last Z report.
        private static readonly Dictionary<string, int> closedSales = new Dictionary<string, int>();
        private static readonly Dictionary<string, int> zReportNumbers = new Dictionary<string, int>();

        public static Staff StaffLogon(string storeId, string staffId, string password)
        {
            CheckOnline();
            lock (Sync)
            {
                DataStaff staff = Data.Staff.FirstOrDefault(x => string.Equals(x.Id, staffId?.Trim(), StringComparison.OrdinalIgnoreCase)
                    && (string.IsNullOrEmpty(storeId) || x.StoreId == storeId));
                if (staff == null || staff.Password != password)
                    throw Failure(StatusCode.Sec1ity_LogonFailed, "Invalid user name or password");
                return ToStaff(staff);
            }
        }

        public static void ShiftChange(string storeId, string terminalId, string staffId, decimal amount, bool isFloatEntry, string tenderType)
        {
            CheckOnline();
            lock (Sync)
            {
                FindTerminal(storeId, terminalId);
                declarations.Add(new Declaration { TerminalId = terminalId, StaffId = staffId, Amount = amount, IsFloatEntry = isFloatEntry, TenderType = tenderType });
            }
        }

        // The sales of the terminal since its last Z report; a Z report closes them.
        public static List<PrintLine> XZReport(string storeId, string terminalId, string staffId, bool isX)
        {
            CheckOnline();
            lock (Sync)
            {
                DataTerminal terminal = FindTerminal(storeId, terminalId);
                closedSales.TryGetValue(terminalId, out int closed);
                closed = Math.Max(closed, seededSales);
                zReportNumbers.TryGetValue(terminalId, out int zNumber);
                List<RetailTransaction> open = sales.Skip(closed).Where(x => x.Terminal?.Id == terminalId).ToList();
                List<RetailTransaction> done = open.Where(x => !x.Voided).ToList();
                List<Declaration> shift = declarations.Where(x => x.TerminalId == terminalId).ToList();
                Currency currency = ToCurrency(Data.Stores.First(x => x.Id == terminal.StoreId).CurrencyId);

                var lines = new List<PrintLine>();
                lines.Add(Line((isX ? "X REPORT" : "Z REPORT " + (zNumber + 1)), FontSize.XL, FontType.Bold));
                lines.Add(Line(Data.Stores.First(x => x.Id == terminal.StoreId).Description));
                lines.Add(Line("Terminal " + terminalId + "  Staff " + staffId));
                lines.Add(Line(DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture)));
                lines.Add(new PrintLine { LineType = PrintLineType.StarLine });
                lines.Add(Columns("Sales (" + done.Count(x => x.GrossAmount.Value >= 0) + ")", Amount(done.Where(x => x.GrossAmount.Value >= 0).Sum(x => x.GrossAmount.Value), currency)));
                lines.Add(Columns("Returns (" + done.Count(x => x.GrossAmount.Value < 0) + ")", Amount(done.Where(x => x.GrossAmount.Value < 0).Sum(x => x.GrossAmount.Value), currency)));
                lines.Add(Columns("Voided transactions", (open.Count - done.Count).ToString()));
                lines.Add(Columns("Discounts", Amount(done.Sum(x => x.TotalDiscount.Value), currency)));
                lines.Add(Columns("Net", Amount(done.Sum(x => x.NetAmount.Value), currency)));
                lines.Add(Columns("Tax", Amount(done.Sum(x => x.TaxAmount.Value), currency)));
                lines.Add(Columns("Total", Amount(done.Sum(x => x.GrossAmount.Value), currency)));
                lines.Add(new PrintLine { LineType = PrintLineType.StarLine });
                foreach (var tender in done.SelectMany(x => x.TenderLines).Where(x => !x.Voided && x.Payment?.TenderType != null && x.Payment.TransactionType != PaymentTransactionType.Void)
                    .GroupBy(x => x.Payment.TenderType.Name))
                    lines.Add(Columns(tender.Key, Amount(tender.Sum(x => x.Payment.Amount.Value), currency)));
                decimal floats = shift.Where(x => x.IsFloatEntry).Sum(x => x.Amount);
                lines.Add(Columns("Float entries", Amount(floats, currency)));
                List<Declaration> declared = shift.Where(x => !x.IsFloatEntry).ToList();
                if (declared.Count > 0)
                {
                    decimal cash = done.SelectMany(x => x.TenderLines).Where(x => !x.Voided && x.Payment != null && IsTender(x.Payment, "Cash")).Sum(x => x.Payment.Amount.Value)
                        - done.Sum(x => Math.Max(0m, -x.BalanceAmount.Value));
                    lines.Add(Columns("Cash expected", Amount(floats + cash, currency)));
                    lines.Add(Columns("Cash declared", Amount(declared.Last().Amount, currency)));
                    lines.Add(Columns("Difference", Amount(declared.Last().Amount - floats - cash, currency)));
                }
                if (!isX)
                {
                    closedSales[terminalId] = sales.Count;
                    zReportNumbers[terminalId] = zNumber + 1;
                    declarations.RemoveAll(x => x.TerminalId == terminalId);
                }
                return lines;
            }
        }

        // Sends the receipt to the given address, or to the sale's member or customer (the device shows it); returns the address used.
        public static string EmailReceipt(string receiptNumber, string email)
        {
            CheckOnline();
            lock (Sync)
            {
                RetailTransaction t = sales.FirstOrDefault(x => x.ReceiptNumber == receiptNumber);
                if (t == null)
                    throw Failure(StatusCode.Error, "Receipt " + receiptNumber + " not found");
                if (string.IsNullOrWhiteSpace(email))
                    email = t.LoyaltyContact?.Email ?? t.Customer?.Email;
                if (string.IsNullOrWhiteSpace(email))
                    throw Failure(StatusCode.Error, "No e-mail address for receipt " + receiptNumber);
                PrinterOutput.Email(email, ReceiptLines(t), ReceiptWidth);
                return email;
            }
        }

        #region Receipt lines

        private static PrintLine Line(string text, FontSize size = FontSize.Normal, FontType type = FontType.Normal)
        {
            return new PrintLine { LineType = PrintLineType.Text, Text = text ?? string.Empty, FontSize = size, FontType = type };
        }

        private static PrintLine Columns(string left, string right)
        {
            left ??= string.Empty;
            int room = Math.Max(1, ReceiptWidth - right.Length - 1);
            if (left.Length > room)
                left = left.Substring(0, room);
            return Line(left.PadRight(ReceiptWidth - right.Length) + right);
        }

        private static string Amount(decimal value, Currency currency)
        {
            return new Money(value, currency).ValueFormattedForReceipt;
        }

        // The customer receipt of a posted sale, as the back office would print it.
        public static List<PrintLine> ReceiptLines(RetailTransaction t)
        {
            Currency currency = t.Currency;
            DataStore store = Data.Stores.FirstOrDefault(x => x.Id == t.Terminal?.Store?.Id);
            var lines = new List<PrintLine>();
            lines.Add(Line(store?.Description ?? t.Terminal?.Store?.Description, FontSize.XL, FontType.Bold));
            if (store != null)
            {
                lines.Add(Line(store.Address1));
                lines.Add(Line(store.PostCode + " " + store.City));
            }
            lines.Add(new PrintLine { LineType = PrintLineType.NewLine });
            lines.Add(Line("Receipt " + t.ReceiptNumber));
            lines.Add(Line((t.EndDateTime ?? t.BeginDateTime).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + "  " + t.Terminal?.Id + "  " + t.Terminal?.Staff?.FirstName));
            if (t.IsRefundByReceiptTransaction)
                lines.Add(Line("Return of receipt " + t.RefundedReceiptNo));
            if (t.Voided)
                lines.Add(Line("*** VOIDED ***", FontSize.Normal, FontType.Bold));
            lines.Add(new PrintLine { LineType = PrintLineType.StarLine });
            foreach (SaleLine line in t.SaleLines.Where(x => !x.Voided))
            {
                string description = line.Item?.Description + (line.Item?.SelectedVariant == null ? string.Empty : " " + line.Item.SelectedVariant);
                lines.Add(Columns(description, Amount(line.Amount, currency)));
                if (line.Quantity != 1)
                    lines.Add(Line("  " + line.Quantity.ToString("0.###", CultureInfo.InvariantCulture) + " " + (line.Item?.UnitOfMeasure?.Id ?? string.Empty) + " x " + Amount(line.Price, currency)));
                if (line.DiscountAmount != 0)
                    lines.Add(Columns("  Discount", Amount(-Math.Sign(line.Quantity) * line.DiscountAmount, currency)));
            }
            lines.Add(new PrintLine { LineType = PrintLineType.StarLine });
            lines.Add(Columns("TOTAL " + currency.Id, Amount(t.GrossAmount.Value, currency)));
            if (t.TotalDiscount.Value != 0)
                lines.Add(Columns("Discount total", Amount(t.TotalDiscount.Value, currency)));
            foreach (var tax in t.SaleLines.Where(x => !x.Voided).GroupBy(x => x.TaxPercent))
                lines.Add(Columns("VAT " + tax.Key.ToString("0.##", CultureInfo.InvariantCulture) + "%", Amount(tax.Sum(x => x.TaxAmount.Value), currency)));
            foreach (PaymentLine payment in t.TenderLines.Where(x => !x.Voided && x.Payment != null && x.Payment.TransactionType != PaymentTransactionType.Void))
                lines.Add(Columns(payment.Payment.TenderType?.Name + (string.IsNullOrEmpty(payment.Payment.CardNumber) ? string.Empty : " " + payment.Payment.CardNumber), Amount(payment.Payment.Amount.Value, currency)));
            if (t.BalanceAmount.Value < 0 && t.GrossAmount.Value >= 0)
                lines.Add(Columns("Change", Amount(-t.BalanceAmount.Value, currency)));
            if (t.LoyaltyContact != null)
            {
                DataContact contact = ContactOf(t.LoyaltyContact);
                lines.Add(Line("Member " + t.LoyaltyContact.Name + " (" + t.LoyaltyContact.Cards.FirstOrDefault()?.Id + ")"));
                if (contact != null)
                    lines.Add(Line("Point balance " + contact.Points.ToString("0", CultureInfo.InvariantCulture)));
            }
            if (t.Customer != null)
                lines.Add(Line("Customer " + t.Customer.Name));
            lines.Add(new PrintLine { LineType = PrintLineType.NewLine });
            lines.Add(Line("Thank you for shopping with us"));
            lines.Add(new PrintLine { LineType = PrintLineType.Barcode, Text = t.ReceiptNumber });
            return lines;
        }

        #endregion
    }
}
