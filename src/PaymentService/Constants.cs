/*
 * Holds settings key names; LastEftTransactionIdKey stores the latest EFT transaction id.
 */
namespace PaymentService
{
    class Constants
    {
        public const string LastEftTransactionIdKey = "LastEftTransactionIdKey";
        public const string SelectedPaymentServiceProviderKey = "SelectedPaymentServiceProviderKey";
    }
}
