/*
 * Prints receipts and payment slips either on a device printer chosen in the app preferences or
 * through the remote transaction service. When the "SelectedPrinter" preference is non-zero, text
 * is turned into PrintLine lists and sent through the private Print overloads. Those overloads
 * lazily build the shared AppData.Printer with InitPrinter and connect it with ConnectPrinter.
 * Otherwise the server is asked to print. The public print methods show a progress dialog and turn
 * any failure into a yes/no retry dialog, and a retry calls the same method again. The query
 * methods build a temporary AppData.Printer, read one property, then tear it down with
 * ClearPrinter. The offline receipt fills a stored receipt template from the transaction and
 * prints it through the same path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Infrastructure.Devices.Printer.Base;
using Infrastructure.Devices.Printer.Bixolon;
using Infrastructure.Devices.Printer.EpsonEpos.Bluetooth;
using Infrastructure.Devices.Printer.EpsonEpos.Internet;
using Infrastructure.Devices.Printer.LinkOS.Bluetooth;
using Infrastructure.Devices.Printer.LinkOS.Wifi;
using Infrastructure.Devices.Printer.PedPrinter;
using Infrastructure.Devices.Printer.ZQ110;
using LSPay.Factory;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.SystemSettings;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Transactions;
using LSRetail.Omni.Domain.DataModel.Base;
using LSRetail.Omni.Domain.DataModel.Base.Base;
using LSRetail.Omni.Domain.DataModel.Base.Printer;
using LSRetail.Omni.Domain.DataModel.Pos;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Log;
using LSRetail.Omni.Domain.DataModel.Pos.Payments;
using LSRetail.Omni.Domain.DataModel.Pos.SalesEntries;
using LSRetail.Omni.Domain.DataModel.Pos.SystemSettings;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.Services.Pos.SystemSettings;
using LSRetail.Omni.Domain.Services.Pos.Transactions;
using LSRetail.Omni.Domain.Services.Pos.Transactions.Calculators;
using LSRetail.Omni.GUIExtensions.Android.Dialog;
using LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Transactions;
using LSRetail.Omni.OfflinePrintManager;
using Presentation.Dialogs;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using Context = Android.Content.Context;

namespace Presentation.Models
{
    public class PrintModel : BaseModel
    {
        /// <summary>
        /// Selects which half of a card payment slip is printed. Merchant reads the
        /// "MerchantReceiptInfo" entry and Customer reads the "CustomerReceiptInfo" entry of the
        /// payment's ReceiptInfo.
        /// </summary>
        public enum ReceiptType
        {
            Merchant,
            Customer
        }

        /// <summary>
        /// Built over the local SQLite transaction repository, but every print call passes
        /// remoteTransactionRepository, so the server-side printing goes through the remote
        /// repository.
        /// </summary>
        TransactionService transactionService;
        IRemoteTransactionRepository remoteTransactionRepository;

        public PrintModel(Context context) : base(context)
        {
            transactionService = new TransactionService(new LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Transactions.TransactionRepository());
            remoteTransactionRepository = new LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Transactions.TransactionRepository();
        }

        /// <summary>
        /// Creates a device printer only when AppData.Printer is null, so an existing instance of
        /// another type is kept until ClearPrinter runs. Types with no branch here, such as Display
        /// or 0, leave AppData.Printer null. Several ifs are checked rather than else-ifs, but the
        /// types are distinct, so at most one branch assigns.
        /// </summary>
        private void InitPrinter(Context context, PrinterTypes selectedPrinter)
        {
            if (AppData.Printer == null)
            {
                if (selectedPrinter == PrinterTypes.BixolonSDK)
                    AppData.Printer = new Infrastructure.Devices.Printer.Bixolon.Printer();
                if (selectedPrinter == PrinterTypes.ZQ110)
                    AppData.Printer = new Infrastructure.Devices.Printer.ZQ110.Printer();
                if (selectedPrinter == PrinterTypes.ExineaPed)
                    AppData.Printer = new Infrastructure.Devices.Printer.PedPrinter.Printer(AppData.SettingsService.GetEaManagement());
                // Both LinkOS printers take the column width from the "PrinterPrintWidth"
                // preference, which defaults to 48 characters.
                if (selectedPrinter == PrinterTypes.LinkOsBluetooth)
                    AppData.Printer = new Infrastructure.Devices.Printer.LinkOS.Bluetooth.Printer(PreferenceUtils.GetInt(context, "PrinterPrintWidth", 48));
                if (selectedPrinter == PrinterTypes.LinkOsWifi)
                    AppData.Printer = new Infrastructure.Devices.Printer.LinkOS.Wifi.Printer(PreferenceUtils.GetInt(context, "PrinterPrintWidth", 48));
                if (selectedPrinter == PrinterTypes.EpsonEpos)
                {
                    // Unset model and language preferences default to 0, which is cast straight to
                    // the enum value 0.
                    var printerModel = (PrinterModels)PreferenceUtils.GetInt(Context, "PrinterModel", 0);
                    var printerLanguage = (PrinterLanguages)PreferenceUtils.GetInt(Context, "PrinterLanguage", 0);

                    AppData.Printer = new Infrastructure.Devices.Printer.EpsonEpos.Bluetooth.Printer(context.ApplicationContext, printerModel, printerLanguage);
                }

                if (selectedPrinter == PrinterTypes.EpsonEposInternet)
                {
                    var printerModel = (PrinterModels)PreferenceUtils.GetInt(Context, "PrinterModel", 0);
                    var printerLanguage = (PrinterLanguages)PreferenceUtils.GetInt(Context, "PrinterLanguage", 0);
                    AppData.Printer = new Infrastructure.Devices.Printer.EpsonEpos.Internet.Printer(context.ApplicationContext, printerModel, printerLanguage);
                }
            }
        }

        /// <summary>
        /// Picks the connection argument from the printer's ConnectionType. None and WiFi pass a
        /// font path or an empty string, and Bluetooth and IP pass the stored address. Any other
        /// connection type is never connected and yields false. AppData.Printer must already be set
        /// by InitPrinter.
        /// </summary>
        private async Task<bool> ConnectPrinter()
        {
            bool printerConnected = false;

            if (AppData.Printer.ConnectionType == PrinterConnectionTypes.None)
            {
                // With no connection type, the AltaPay font path is passed only when the selected
                // external accessory is AltaPay. For every other accessory Connect gets an empty
                // string.
                if (PreferenceUtils.GetInt(Context, "SelectedExternalAccessory", 0) == (int)LSPay.Factory.Droid.ExternalAccessoryType.AltaPay)
                {
                    string fontPath = PreferenceUtils.GetString(Context, "AltaPayFontPath", "");
                    printerConnected = await AppData.Printer.Connect(fontPath);
                }
                else
                    printerConnected = await AppData.Printer.Connect("");
            }
            else if (AppData.Printer.ConnectionType == PrinterConnectionTypes.Bluetooth)
            {
                string address = PreferenceUtils.GetString(Context, "PrinterBluetoothAddress", "");
                printerConnected = await AppData.Printer.Connect(address);
            }
            else if (AppData.Printer.ConnectionType == PrinterConnectionTypes.IP)
            {
                string address = PreferenceUtils.GetString(Context, "PrinterIpAddress", "");
                printerConnected = await AppData.Printer.Connect(address);
            }
            else if (AppData.Printer.ConnectionType == PrinterConnectionTypes.WiFi)
            {
                string fontPath = PreferenceUtils.GetString(Context, "AltaPayFontPath", "");
                printerConnected = await AppData.Printer.Connect(fontPath);
            }

            return printerConnected;
        }

        /// <summary>
        /// If AppData.Printer already exists, InitPrinter does not replace it, so that instance is
        /// queried here and is then disconnected and cleared anyway.
        /// </summary>
        public bool PrinterUsesPrintWidth(PrinterTypes type, Context context)
        {
            InitPrinter(context, type);

            if (AppData.Printer == null)
            {
                return false;
            }

            var printerUsesPrintWidth = AppData.Printer.UsesPrinterWidth;
            ClearPrinter();
            return printerUsesPrintWidth;
        }

        /// <summary>
        /// Disconnects before dropping the reference. Nulling AppData.Printer lets the next
        /// InitPrinter build a printer for whatever type is then selected.
        /// </summary>
        public void ClearPrinter()
        {
            if (AppData.Printer != null)
            {
                AppData.Printer.Disconnect();
                AppData.Printer = null;
            }
        }

        public PrinterConnectionTypes PrinterConnectionType(PrinterTypes type, Context context)
        {
            InitPrinter(context, type);

            if (AppData.Printer == null)
            {
                return PrinterConnectionTypes.None;
            }

            var connectionType = AppData.Printer.ConnectionType;
            ClearPrinter();
            return connectionType;
        }

        /// <summary>
        /// Returns null, not an empty list, for printer types with no device class, so callers must
        /// check for null.
        /// </summary>
        public List<PrinterModels> PrinterModels(PrinterTypes type, Context context)
        {
            InitPrinter(context, type);

            if (AppData.Printer == null)
            {
                return null;
            }

            var returnList = AppData.Printer.PrinterModels;
            ClearPrinter();
            return returnList;
        }

        public List<PrinterLanguages> PrinterLanguages(PrinterTypes type, Context context)
        {
            InitPrinter(context, type);

            if (AppData.Printer == null)
            {
                return null;
            }

            var returnList = AppData.Printer.PrinterLanguages;
            ClearPrinter();
            return returnList;
        }

        /// <summary>
        /// Returns the printer name reported by the server path. The mobile path, or a declined
        /// retry, returns an empty string.
        /// </summary>
        public async Task<string> PrintTenderLineReceipt(PaymentLine tenderLine, bool printAsCopy, ReceiptType receiptType)
        {
            string printerName = string.Empty;

            var progressDialog = new PosProgressDialog(Context);
            progressDialog.SetMessage(Context.GetString(Resource.String.printing_receipt));
            progressDialog.Show();

            try
            {
                if (IsMobilePrinter())
                {
                    bool printSucceeded = true;

                    // The slip text is looked up by key. If the entry is missing, FirstOrDefault
                    // yields null and the null-conditional passes null to Print.
                    if (receiptType == ReceiptType.Merchant)
                        printSucceeded = await Print(tenderLine.Payment.ReceiptInfo.FirstOrDefault(x => x.Key == "MerchantReceiptInfo")?.Value);
                    else if (receiptType == ReceiptType.Customer)
                        printSucceeded = await Print(tenderLine.Payment.ReceiptInfo.FirstOrDefault(x => x.Key == "CustomerReceiptInfo")?.Value);

                    // A failed device print is turned into an exception so the catch below offers
                    // the retry dialog.
                    if (!printSucceeded) throw new Exception();
                }
                else
                {
                    // Exactly one of these flags is true, so the server prints only the requested
                    // half of the slip.
                    bool printCustomerPart = receiptType == ReceiptType.Customer;
                    bool printMerchantPart = receiptType == ReceiptType.Merchant;
                    printerName = await transactionService.PrintTenderReceiptAsync(remoteTransactionRepository, tenderLine, printAsCopy, printCustomerPart, printMerchantPart);
                }
            }
            catch (Exception)
            {
                var dialog = new LSRetail.Omni.GUIExtensions.Android.Dialog.AsyncDialog(Context);
                dialog.SetMessage(Context.GetString(Resource.String.print_failed_try_again))
                    .SetPositiveButton(Resource.String.yes)
                    .SetNegativeButton(Resource.String.no);

                if (await dialog.Show() == LSRetail.Omni.GUIExtensions.Android.Dialog.AsyncDialog.PosDialogResult.Positive)
                {
                    // A retry is a full recursive call with its own progress dialog. The result of
                    // the last attempt the user accepts becomes this call's result.
                    printerName = await PrintTenderLineReceipt(tenderLine, printAsCopy, receiptType);
                }
                else
                    printerName = string.Empty;
            }

            progressDialog.Dismiss();
            return printerName;
        }

        /// <summary>
        /// Prints the requested half of each payment slip in list order. The first failure stops
        /// the loop. A retry restarts from the first line, so lines that already printed are
        /// printed again. On the server path, the name returned is the one from the last line
        /// printed.
        /// </summary>
        public async Task<string> PrintTenderLineReceipts(List<PaymentLine> tenderLines, bool printAsCopy, ReceiptType receiptType)
        {
            string printerName = string.Empty;
            var progressDialog = new PosProgressDialog(Context);
            progressDialog.SetMessage(Context.GetString(Resource.String.printing_receipt));
            progressDialog.Show();

            try
            {
                foreach (var tenderLine in tenderLines)
                {
                    if (IsMobilePrinter())
                    {
                        if (receiptType == ReceiptType.Merchant)
                        {
                            if (!await Print(tenderLine.Payment.ReceiptInfo.FirstOrDefault(x => x.Key == "MerchantReceiptInfo")?.Value))
                            {
                                throw new Exception();
                            }
                        }
                        if (receiptType == ReceiptType.Customer)
                        {
                            if (!await Print(tenderLine.Payment.ReceiptInfo.FirstOrDefault(x => x.Key == "CustomerReceiptInfo")?.Value))
                            {
                                throw new Exception();
                            }
                        }
                    }
                    else
                    {
                        // The two boolean arguments are the customer part and the merchant part,
                        // in that order, matching the flags built in PrintTenderLineReceipt.
                        if (receiptType == ReceiptType.Merchant)
                            printerName = await transactionService.PrintTenderReceiptAsync(remoteTransactionRepository, tenderLine, printAsCopy, false, true);
                        if (receiptType == ReceiptType.Customer)
                            printerName = await transactionService.PrintTenderReceiptAsync(remoteTransactionRepository, tenderLine, printAsCopy, true, false);
                    }
                }
            }
            catch (Exception)
            {
                var dialog = new LSRetail.Omni.GUIExtensions.Android.Dialog.AsyncDialog(Context);
                dialog.SetMessage(Context.GetString(Resource.String.print_failed_try_again));
                dialog.SetPositiveButton(Resource.String.yes);
                dialog.SetNegativeButton(Resource.String.no);

                if (await dialog.Show() == LSRetail.Omni.GUIExtensions.Android.Dialog.AsyncDialog.PosDialogResult.Positive)
                {
                    printerName = await PrintTenderLineReceipts(tenderLines, printAsCopy, receiptType);
                }
                else
                    printerName = string.Empty;
            }
            progressDialog.Dismiss();

            return printerName;
        }

        /// <summary>
        /// Print the transaction receipt
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="printOffline">Force offline transactions receipt string printing</param>
        /// <returns></returns>
        public async Task<bool> PrintTransactionReceipt(RetailTransaction transaction, bool printOffline)
        {
            // One preference drives both flags. Card payment slips are either printed in full,
            // customer and merchant, with the receipt or not at all.
            bool printReceipts;
            bool printMerchantPaymentReceiptCopy;
            if (PreferenceUtils.GetBool(Context, "PrinterPrintReceiptsWithTransactionReceipt", false))
            {
                printReceipts = true;
                printMerchantPaymentReceiptCopy = true;
            }
            else
            {
                printReceipts = false;
                printMerchantPaymentReceiptCopy = false;
            }

            var progressDialog = new PosProgressDialog(Context);
            progressDialog.SetMessage(Context.Resources.GetString(Resource.String.printing_receipt));
            progressDialog.Show();

            try
            {
                if (IsMobilePrinter())
                {
                    //First print the customer receipt(s)
                    if (printReceipts)
                    {
                        // All customer copies are printed before any merchant copy. This relies on
                        // ReceiptInfo holding the customer slip at index 0 and the merchant slip
                        // at index 1 for card tenders.
                        foreach (var tender in transaction.TenderLines)
                        {
                            if (tender.Payment.TenderType.Function == TenderTypeFunction.Card)
                            {
                                var customerReceiptXml = tender.Payment.ReceiptInfo[0].Value;

                                if (!await Print(customerReceiptXml)) throw new Exception();
                            }
                        }
                    }

                    //Then print the merchant receipt
                    if (printMerchantPaymentReceiptCopy)
                    {
                        foreach (var tender in transaction.TenderLines)
                        {
                            if (tender.Payment.TenderType.Function == TenderTypeFunction.Card)
                            {
                                var merchantReceiptXml = tender.Payment.ReceiptInfo[1].Value;

                                if (!await Print(merchantReceiptXml)) throw new Exception();
                            }
                        }
                    }

                    // The body comes from the local template when offline printing is forced or
                    // the network manager reports no connection. Otherwise the server supplies the
                    // formatted print buffer.
                    if (printOffline || !AppData.NetworkManagerGetCurrent(Context).IsConnected)
                    {
                        await PrintOfflineReceipt(transaction);
                    }
                    else
                    {
                        List<List<PrintLine>> printLines = await transactionService.PrintBufferAsync(remoteTransactionRepository, transaction.Terminal.Store.Id, transaction.Terminal.Id, transaction.TransactionNumber);
                        // Each inner list from the server is sent as a separate print job, and a
                        // failed job stops the remaining ones.
                        foreach (var printLine in printLines)
                        {
                            if (!await Print(printLine)) throw new Exception();
                        }
                    }
                }
                else
                {
                    // With no device printer, the server prints the receipt together with the
                    // payment slips, according to the same two flags.
                    await transactionService.PrintReceiptAsync(remoteTransactionRepository, transaction.Terminal.Store.Id, transaction.Terminal.Id, transaction.TransactionNumber, printReceipts, printMerchantPaymentReceiptCopy);
                }
            }
            catch (Exception x)
            {
                // This catch also receives exceptions rethrown by PrintOfflineReceipt. If the user
                // declines the retry, control falls through and the method still returns true, so
                // the result does not report failure.
                Logger.Log(LogLevel.Error, x);
                var dialog = new LSRetail.Omni.GUIExtensions.Android.Dialog.AsyncDialog(Context);
                dialog.SetMessage(Resource.String.print_failed_try_again);
                dialog.SetPositiveButton(Resource.String.yes);
                dialog.SetNegativeButton(Resource.String.no);
                if (await dialog.Show() == LSRetail.Omni.GUIExtensions.Android.Dialog.AsyncDialog.PosDialogResult.Positive)
                {
                    return await PrintTransactionReceipt(transaction, printOffline);
                }
            }
            finally
            {
                // During a retry the recursive call runs inside the catch, so this dialog stays
                // visible until the nested attempt finishes.
                progressDialog.Dismiss();
            }
            return true;
        }

        /// <summary>
        /// 0 is the unset value of "SelectedPrinter". Any non-zero type, Display included, counts
        /// as a device printer.
        /// </summary>
        private bool IsMobilePrinter()
        {
            if (PreferenceUtils.GetInt(Context, "SelectedPrinter", 0) == 0)
            {
                return false; //This means no default printer is selected
            }
            return true;
        }

        public async Task<bool> PrintXZReport(List<PrintLine> xzreport)
        {
            return await Print(xzreport);
        }

        /// <summary>
        /// Each string becomes one FontA, normal-size text line with trailing whitespace removed. A
        /// final NewLine line is appended so the printed text ends with a line feed.
        /// </summary>
        private async Task<bool> Print(List<string> textList)
        {
            var printLines = new List<PrintLine>();
            foreach (string text in textList)
                printLines.Add(new PrintLine()
                { Text = text.TrimEnd(), FontType = FontType.FontA, FontSize = FontSize.Normal });

            printLines.Add(new PrintLine { LineType = PrintLineType.NewLine });

            return await Print(printLines);
        }

        /// <summary>
        /// This is the single sink for device printing. A null or empty list counts as printed, so
        /// missing slip text never fails a job. Any exception is swallowed and reported as false. A
        /// type with no device class leaves AppData.Printer null, so the IsConnected call throws
        /// and is caught here.
        /// </summary>
        private async Task<bool> Print(List<PrintLine> printLines)
        {
            if (printLines == null || printLines.Count == 0)
            {
                return true;
            }

            bool receiptPrinted = true;

            try
            {
                var selectedPrinter = (PrinterTypes)PreferenceUtils.GetInt(Context, "SelectedPrinter", 0);
                InitPrinter(Context, selectedPrinter);
                bool print = true;

                // The Display type shows the receipt in a dialog instead of printing it. Text
                // lines are trimmed, images and barcodes become bracketed markers, and other line
                // types such as NewLine add nothing. It counts as printed once the dialog is
                // closed.
                if (selectedPrinter == PrinterTypes.Display)
                {
                    string text = "";

                    printLines.ForEach(x =>
                    {
                        if (x.LineType == PrintLineType.Text)
                            text += x.Text.TrimEnd() + System.Environment.NewLine;
                        else if (x.LineType == PrintLineType.Image)
                            text += "***IMAGE***" + System.Environment.NewLine;
                        else if (x.LineType == PrintLineType.Barcode)
                            text += "***BARCODE:" + x.Text + "***" + System.Environment.NewLine;
                    });

                    var dialog = new LSRetail.Omni.GUIExtensions.Android.Dialog.AsyncDialog(Context);
                    dialog.SetMessage(text.TrimEnd());
                    dialog.SetPositiveButton(Resource.String.ok);
                    await dialog.Show();
                    receiptPrinted = true;
                }
                else
                {
                    // The printer connects lazily on first use. If connecting fails, the receipt
                    // is not sent and the call reports false.
                    if (!await AppData.Printer.IsConnected())
                    {
                        print = await ConnectPrinter();
                    }

                    if (print)
                        receiptPrinted = await AppData.Printer.PrintReceipt(printLines);
                    else
                        receiptPrinted = false;
                }
            }
            catch (Exception)
            {
                receiptPrinted = false;
            }

            return receiptPrinted;
        }

        /// <summary>
        /// Builds a receipt without the server. It reads the StoreReceiptTemplate system setting,
        /// parses its "Receipt" section into lines, replaces placeholders with transaction values,
        /// renders each line to text and prints the whole list. A template with no lines returns
        /// true without printing. Any error, including a failed print, is logged and rethrown, so
        /// the caller's retry dialog handles it.
        /// </summary>
        public async Task<bool> PrintOfflineReceipt(RetailTransaction transaction)
        {
            List<OfflinePrintLine> printLines = new List<OfflinePrintLine>();

            try
            {
                SystemSettingsService systemSettingsService = new SystemSettingsService(new SystemSettingsRepository());
                string template = systemSettingsService.GetSystemSettingValueById(ConfigKey.StoreReceiptTemplate.ToString());
                OfflinePrintXml xmlManager = new OfflinePrintXml();
                printLines = xmlManager.FormatPrintTemplateXml(template, "Receipt");

                if (printLines.Count == 0) { return true; }

                var taxCalc = new VATTaxCalculator(new LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Transactions.TransactionRepository());

                //We are using first item VAT by default 
                string vat = string.Empty;
                if (transaction.SaleLines != null && transaction.SaleLines.Count > 0)
                {
                    // The tax percentage of the first sale line stands for the whole receipt. The
                    // "0.##" format drops trailing zeros, so 25.50 prints as "25.5" and 20 as
                    // "20". With no sale lines, [VATP] is replaced with an empty string.
                    vat = taxCalc.GetItemTaxPercentage(transaction.SaleLines[0].Item as RetailItem, transaction).ToString("0.##");
                }

                xmlManager.ReplaceText(printLines, "[RN]", transaction.ReceiptNumber);                                              //Receipt No
                xmlManager.ReplaceText(printLines, "[SN]", transaction.Terminal.Store.Description);                                 //Store Name
                xmlManager.ReplaceText(printLines, "[ST]", transaction.Terminal.Staff.FirstName);                                   //Staff Name
                xmlManager.ReplaceText(printLines, "[CC]", transaction.Terminal.Store.Currency.Id);                                 //Currency Code
                // Only the first tender's type name is used. With no tenders, [TTN] is not
                // replaced and stays in the printed text.
                if (transaction != null && transaction.TenderLines != null && transaction.TenderLines.Count > 0)
                {
                    xmlManager.ReplaceText(printLines, "[TTN]", transaction.TenderLines[0].Payment.TenderType.Name);                    //Tender Type Name
                }

                xmlManager.ReplaceText(printLines, "[TAMT]", transaction.GrossAmount.ValueFormattedForReceipt);                     //Total Amount
                xmlManager.ReplaceText(printLines, "[TPAMT]", transaction.PaymentAmount.ValueFormattedForReceipt);                  //Total Payment Amount
                xmlManager.ReplaceText(printLines, "[VATP]", vat);                                                                  //We are using first item VAT by default      
                xmlManager.ReplaceText(printLines, "[DAMT]", transaction.TotalDiscount.ValueFormattedForReceipt);                   //Total Discount            
                xmlManager.ReplaceText(printLines, "[NAMT]", transaction.NetAmount.ValueFormattedForReceipt);                       //Net Amount
                xmlManager.ReplaceText(printLines, "[VAMT]", transaction.TaxAmount.ValueFormattedForReceipt);                       //Tax Amount

                // Each template line is rendered to LineText. Item lines expand into one row per
                // non-voided sale line, all joined into a single string with newlines.
                foreach (OfflinePrintLine printLine in printLines)
                {
                    string lineText = string.Empty;

                    if (printLine.LineType == LineType.Item)
                    {
                        // The column templates are captured before the loop because each
                        // Column.Text is overwritten for every sale line. Without this, the second
                        // sale line would find no [TLD] or [TLP] to replace.
                        var column1Template = printLine.Column1.Text;
                        var column2Template = printLine.Column2.Text;
                        var column3Template = printLine.Column3.Text;

                        foreach (SaleLine saleLine in transaction.SaleLines)
                        {
                            if (!saleLine.Voided)
                            {
                                string dim2Txt = string.Empty;
                                if (saleLine.Item is RetailItem item)
                                {
                                    // The space is added even when the item has no variant. For
                                    // description "Shirt", variant dimension "M" and quantity 2,
                                    // [TLD] becomes "Shirt M(2)". Without a variant it becomes
                                    // "Shirt (2)".
                                    dim2Txt += $" {item.SelectedVariant?.Dimension1}";
                                }

                                // Column 1

                                if (column1Template.Contains("[TLD]"))    //Item Desc
                                {
                                    printLine.Column1.Text = column1Template.Replace("[TLD]", saleLine.Item.Description);
                                    printLine.Column1.Text += dim2Txt;
                                    printLine.Column1.Text += "(" + saleLine.Quantity.ToString() + ")"; //Add quantity
                                }

                                if (column1Template.Contains("[TLP]"))    //Item Price
                                {
                                    // Each replacement starts again from the template. If one
                                    // column holds both [TLD] and [TLP], the price replacement
                                    // overwrites the description result.
                                    printLine.Column1.Text = column1Template.Replace("[TLP]", saleLine.GrossAmount.ValueFormattedForReceipt);
                                }

                                // Column 2

                                if (column2Template.Contains("[TLD]"))  //Item Desc
                                {
                                    printLine.Column2.Text = column2Template.Replace("[TLD]", saleLine.Item.Description);
                                    printLine.Column2.Text += dim2Txt;
                                    printLine.Column2.Text += "(" + saleLine.Quantity.ToString() + ")"; //Add quantity
                                }

                                if (column2Template.Contains("[TLP]"))  //Item Price
                                {
                                    printLine.Column2.Text = column2Template.Replace("[TLP]", saleLine.GrossAmount.ValueFormattedForReceipt);
                                }

                                // Column 3

                                if (column3Template.Contains("[TLD]"))  //Item Desc
                                {
                                    printLine.Column3.Text = column3Template.Replace("[TLD]", saleLine.Item.Description);
                                    printLine.Column3.Text += dim2Txt;
                                    printLine.Column3.Text += "(" + saleLine.Quantity.ToString() + ")"; //Add quantity
                                }

                                if (column3Template.Contains("[TLP]"))  //Item Price
                                {
                                    printLine.Column3.Text = column3Template.Replace("[TLP]", saleLine.GrossAmount.ValueFormattedForReceipt);
                                }
                                // The three columns are formatted as they stand for this sale
                                // line, and the row is appended to the text built for this
                                // template line.
                                lineText += xmlManager.FormatTextColumns(printLine.Column1, printLine.Column2, printLine.Column3) + Environment.NewLine;
                            }
                        }
                    }
                    else
                    {
                        // A line with none of its columns in use is rendered as plain text. A line
                        // with any column in use is laid out as columns.
                        if (!printLine.Column1.InUse && !printLine.Column2.InUse && !printLine.Column3.InUse)
                            lineText = xmlManager.FormatTextLine(printLine);
                        else
                            lineText = xmlManager.FormatTextColumns(printLine.Column1, printLine.Column2, printLine.Column3);
                    }
                    printLine.LineText = lineText;
                }

                List<string> lines = new List<string>();
                foreach (OfflinePrintLine printLine in printLines)
                {
                    lines.Add(printLine.LineText);
                }

                // Print(List<string>) trims each string's end, which removes the trailing newline
                // after the last item row. A false result is turned into an exception so it
                // reaches the catch and is rethrown.
                if (!await Print(lines)) throw new Exception();
            }
            catch (Exception ex)
            {
                LogError(ex);
                throw;
            }

            return true;
        }
    }
}
