/*
 * Handles the sale in progress and its receipts: income and expense lines are added to the
 * transaction in memory, the unfinished copy is saved to or deleted from the local repository
 * through Task.Run, and printing goes to a back-office repository passed with each call. Receipt
 * printing and print buffers need a posted transaction number and throw before contacting the back
 * office when it is missing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LSRetail.Omni.Domain.DataModel.Base.Printer;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;

namespace LSRetail.Omni.Domain.Services.Pos.Transactions
{
    public class TransactionService
    {
        private readonly ILocalTransactionRepository repository;

        public TransactionService(ILocalTransactionRepository repository)
        {
            this.repository = repository;
        }

        // An extra charge (e.g. the card surcharge) belonging to the EFT transaction tenderLineReference.
        public void AddIncomeExpenseToRetailTransaction(RetailTransaction transaction, string accountNumber, decimal amount, string tenderLineReference)
        {
            if (amount == 0)
            {
                // A zero charge adds no line; negative amounts are added as given.
                return;
            }
            transaction.IncomeExpenseLines.Add(new IncomeExpenseLine { AccountNumber = accountNumber, Amount = amount, TenderLineReference = tenderLineReference });
        }

        public Task DeleteUnfinishedTransactionAsync(string transactionId)
        {
            return Task.Run(() => repository.DeleteUnfinishedTransaction(transactionId));
        }

        public Task SaveUnfinishedTransactionAsync(RetailTransaction transaction)
        {
            return Task.Run(() => repository.SaveUnfinishedTransaction(transaction));
        }

        public Task<string> PrintTenderReceiptAsync(IRemoteTransactionRepository remoteRepository, PaymentLine paymentLine, bool printAsCopy, bool printCustomerPart, bool printMerchantPart)
        {
            if (!printCustomerPart && !printMerchantPart)
            {
                // When neither part is to be printed, no printer is used, so an empty name is
                // returned without calling the back office.
                return Task.FromResult(string.Empty);
            }
            return remoteRepository.PrintTenderReceiptAsync(paymentLine, printAsCopy, printCustomerPart, printMerchantPart);
        }

        // The receipt as pages of print lines for the mobile printer.
        public async Task<List<List<PrintLine>>> PrintBufferAsync(IRemoteTransactionRepository remoteRepository, string storeId, string terminalId, string transactionNumber)
        {
            CheckTransactionNumber(transactionNumber);
            // A null buffer from the back office becomes an empty list of pages.
            return await remoteRepository.PrintBufferGetAsync(storeId, terminalId, transactionNumber) ?? new List<List<PrintLine>>();
        }

        /// <summary>
        /// This method is not async, so a missing transaction number throws at the call itself,
        /// whereas PrintBufferAsync is async and reports the same error through its task.
        /// </summary>
        public Task PrintReceiptAsync(IRemoteTransactionRepository remoteRepository, string storeId, string terminalId, string transactionNumber, bool printReceipts, bool printMerchantCopy)
        {
            CheckTransactionNumber(transactionNumber);
            return remoteRepository.PrintReceiptAsync(storeId, terminalId, transactionNumber, printReceipts, printMerchantCopy);
        }

        private static void CheckTransactionNumber(string transactionNumber)
        {
            // A null or empty number throws ArgumentException naming the parameter.
            if (string.IsNullOrEmpty(transactionNumber))
            {
                throw new ArgumentException("The transaction has not been posted", nameof(transactionNumber));
            }
        }
    }
}
