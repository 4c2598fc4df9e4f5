// Stands in for the LS Commerce Service client's transaction calls: calculation, posting, suspend/recall,
// receipts for returns, e-mailed receipts, shift functions and printing at the store.
using System.Collections.Generic;
using System.Threading.Tasks;
using LSRetail.Omni.Domain.DataModel.Base.Printer;
using LSRetail.Omni.Domain.DataModel.Pos.Replication;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.Services.Pos.Transactions;
using LSRetail.Omni.Infrastructure.Data.OmniService.Pos.Services;

namespace LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Transactions
{
    // Every call fails with LSOmniException(StatusCode.ErrorConnectionFailed) while the device is offline.
    public class TransactionRepository : IRemoteTransactionRepository
    {
        #region Sales

        // The sale priced by the back office (store prices, offers, member coupons, return-by-receipt prices),
        // not dirty; a copy, the argument is left as it was.
        public Task<RetailTransaction> CalculateAsync(RetailTransaction transaction)
        {
            return Task.Run(() => BackOffice.Calculate(transaction));
        }

        // Keeps the sale (a voided one too) and returns it with its receipt number, transaction number and end
        // time; posting the same transaction id again returns the first posting.
        public Task<RetailTransaction> PostAsync(RetailTransaction transaction)
        {
            return Task.Run(() => BackOffice.Post(transaction));
        }

        // The posted sale with ReturnQuantity set on each line; null when there is no such receipt.
        public Task<RetailTransaction> TransactionGetByReceiptNumberAsync(string receiptNumber)
        {
            return Task.Run(() => BackOffice.SaleByReceiptNumber(receiptNumber));
        }

        // Parks the sale on the back office and returns the receipt number it is recalled by.
        public Task<string> SuspendAsync(RetailTransaction transaction, string searchKey = null)
        {
            return Task.Run(() => BackOffice.Suspend(transaction, searchKey));
        }

        public Task<List<SuspendedTransaction>> SuspendedTransactionsGetAsync(string storeId)
        {
            return Task.Run(() => BackOffice.SuspendedList(storeId));
        }

        // Throws SuspendedTransactionNotFoundException when it is not (or no longer) there.
        public Task<RetailTransaction> SuspendedTransactionRecallAsync(string receiptNumber)
        {
            return Task.Run(() => BackOffice.Recall(receiptNumber));
        }

        // email "" = the member's or customer's address; returns the address the receipt went to.
        public Task<string> EmailReceiptAsync(string receiptNumber, string email)
        {
            return Task.Run(() => BackOffice.EmailReceipt(receiptNumber, email));
        }

        #endregion

        #region Shift

        // The report of the terminal's sales since its last Z report; a Z report closes them.
        public Task<List<PrintLine>> XZReportGetAsync(string storeId, string terminalId, string staffId, bool isX)
        {
            return Task.Run(() => BackOffice.XZReport(storeId, terminalId, staffId, isX));
        }

        // A float entry or a tender declaration (counted amount); shown on the next X/Z report.
        public Task ShiftChangeAsync(string storeId, string terminalId, string staffId, decimal amount, bool isFloatEntry, TenderTypeName tenderTypeName)
        {
            return Task.Run(() => BackOffice.ShiftChange(storeId, terminalId, staffId, amount, isFloatEntry, tenderTypeName.ToString()));
        }

        #endregion

        #region Printing

        public Task<string> PrintTenderReceiptAsync(PaymentLine paymentLine, bool printAsCopy, bool printCustomerPart, bool printMerchantPart)
        {
            return Task.Run(() =>
            {
                BackOffice.CheckOnline();
                return "Receipt printer " + (paymentLine?.Payment?.StoreId ?? string.Empty);
            });
        }

        // The sale's customer receipt as pages of print lines (one page).
        public Task<List<List<PrintLine>>> PrintBufferGetAsync(string storeId, string terminalId, string transactionNumber)
        {
            return Task.Run(() =>
            {
                BackOffice.CheckOnline();
                lock (BackOffice.Sync)
                {
                    return new List<List<PrintLine>> { BackOffice.ReceiptLines(BackOffice.SaleByNumber(storeId, terminalId, transactionNumber)) };
                }
            });
        }

        // Printed on the store's receipt printer.
        public Task PrintReceiptAsync(string storeId, string terminalId, string transactionNumber, bool printReceipts, bool printMerchantCopy)
        {
            return Task.Run(() =>
            {
                BackOffice.CheckOnline();
                BackOffice.SaleByNumber(storeId, terminalId, transactionNumber);
            });
        }

        #endregion
    }
}
