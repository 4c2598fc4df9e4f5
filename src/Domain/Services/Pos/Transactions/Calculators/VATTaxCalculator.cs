using System.Linq;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;

namespace LSRetail.Omni.Domain.Services.Pos.Transactions.Calculators
{
    public class VATTaxCalculator
    {
        private readonly ILocalTransactionRepository repository;

        public VATTaxCalculator(ILocalTransactionRepository repository)
        {
            this.repository = repository;
        }

        // The percent charged on the item's line in the transaction; else the store's rate for the
        // item from the local store; else the item's own.
        public decimal GetItemTaxPercentage(RetailItem item, RetailTransaction transaction)
        {
            SaleLine line = transaction?.SaleLines.FirstOrDefault(x => !x.Voided && x.Item != null && x.Item.Id == item.Id);
            if (line != null)
            {
                return line.TaxPercent;
            }
            return repository.TaxPercentageGetByItemId(item.Id, transaction?.Terminal?.Store?.Id) ?? item.TaxPercent;
        }
    }
}
