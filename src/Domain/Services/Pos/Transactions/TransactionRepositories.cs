using System.Collections.Generic;
using System.Threading.Tasks;
using LSRetail.Omni.Domain.DataModel.Base.Printer;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;

namespace LSRetail.Omni.Domain.Services.Pos.Transactions
{
    // The local store's side of transactions.
    public interface ILocalTransactionRepository
    {
        // A crash-safe copy of the sale in progress.
        void SaveUnfinishedTransaction(RetailTransaction transaction);
        void DeleteUnfinishedTransaction(string transactionId);
        // The item's tax percent in the store, null when unknown.
        decimal? TaxPercentageGetByItemId(string itemId, string storeId);
    }

    // The back office's side: printing on store printers and receipt print buffers.
    public interface IRemoteTransactionRepository
    {
        // Returns the name of the printer used.
        Task<string> PrintTenderReceiptAsync(PaymentLine paymentLine, bool printAsCopy, bool printCustomerPart, bool printMerchantPart);
        Task<List<List<PrintLine>>> PrintBufferGetAsync(string storeId, string terminalId, string transactionNumber);
        Task PrintReceiptAsync(string storeId, string terminalId, string transactionNumber, bool printReceipts, bool printMerchantCopy);
    }
}
