/*
 * Looks up currencies, exchange rates and the current store's tender-type currencies in the local
 * SQLite transaction repository for the UI. Each lookup catches repository exceptions and falls
 * back to a default object or an empty list, so callers never receive null. Currency and rate
 * failures are only logged, while a failure reading tender currencies goes through the UI
 * exception handler.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Pos.Currencies;
using Presentation.Utils;
using LocalTransactionRepository = LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Transactions.TransactionRepository;

namespace Presentation.Models
{
    public class CurrencyModel : BaseModel
    {
        /// <summary>
        /// Created once in the constructor and shared by all three lookups.
        /// </summary>
        private readonly LocalTransactionRepository repository;

        public CurrencyModel(Context context) : base(context)
        {
            repository = new LocalTransactionRepository();
        }

        // Never null: an unknown code gives an empty currency.
        public Currency GetCurrency(string currencyCode)
        {
            try
            {
                var currency = repository.CurrencyGetById(currencyCode);
                if (currency != null)
                {
                    return currency;
                }
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
            // Also reached after a logged exception; a null code becomes an empty string, so the
            // returned currency always carries a code.
            return new Currency(currencyCode ?? string.Empty);
        }

        // Never null: the store currency and unknown codes have factor 1.
        public CurrencyExchRate GetCurrencyExchRate(string currencyCode)
        {
            try
            {
                var rate = repository.CurrencyExchRateGetById(currencyCode);
                // A rate whose factor is 0 counts as missing, since multiplying a foreign amount
                // by it would give 0.
                if (rate != null && rate.CurrencyFactor != 0)
                {
                    return rate;
                }
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
            // Returned both for a missing rate and after a logged repository exception.
            return new CurrencyExchRate { CurrencyCode = currencyCode };
        }

        public List<StoreTenderTypeCurrency> GetStoreTenderTypeCurrencies()
        {
            try
            {
                // With no current terminal or store, a null store id is passed on; a null result
                // from the repository becomes an empty list.
                return repository.StoreTenderTypeCurrenciesGet(AppData.TerminalGetCurrent(Context)?.Store?.Id) ?? new List<StoreTenderTypeCurrency>();
            }
            catch (Exception ex)
            {
                // Unlike the other two lookups, this failure is reported through the UI handler
                // and not only logged.
                HandleUIException(ex);
                return new List<StoreTenderTypeCurrency>();
            }
        }
    }
}
