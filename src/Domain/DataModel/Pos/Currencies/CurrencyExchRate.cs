namespace LSRetail.Omni.Domain.DataModel.Pos.Currencies
{
    // Amount in the currency = amount in the store currency / CurrencyFactor.
    public class CurrencyExchRate
    {
        public CurrencyExchRate()
        {
            CurrencyFactor = 1m;
        }

        public string CurrencyCode { get; set; }
        public decimal CurrencyFactor { get; set; }
    }

    // A currency the store takes as foreign cash.
    public class StoreTenderTypeCurrency
    {
        public string Id { get; set; }
    }
}
