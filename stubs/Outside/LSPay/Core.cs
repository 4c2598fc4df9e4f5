// Stand-in for the LS Pay library (LSPay.Core): currency codes for payment requests.
using LSPay.Domain.EFT;

namespace LSPay.Core
{
    public class CurrencyCodeService
    {
        public static CurrencyCodeService Instance { get; } = new CurrencyCodeService();

        public CurrencyCode GetCurrencyCode(string currencyId)
        {
            return new CurrencyCode((currencyId ?? string.Empty).Trim().ToUpperInvariant());
        }
    }
}
