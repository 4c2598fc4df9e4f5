/*
 * Pairs a decimal amount with a currency and formats or rounds it. The currency's RoundOffAmount
 * sets how many decimals appear in both the receipt text and the display text. Without a currency,
 * two decimals and no prefix or postfix are used. RoundToUnit rounds a value to a multiple of a
 * given unit.
 */
using System;
using System.Globalization;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Base.Utils;

namespace LSRetail.Omni.Domain.DataModel.Base.Retail
{
    public class Money
    {
        public Money()
            : this(0m, null)
        {
        }

        public Money(decimal value, Currency currency)
        {
            Value = value;
            Currency = currency;
        }

        public decimal Value { get; set; }
        public Currency Currency { get; set; }

        public string ValueFormattedForReceipt
        {
            get
            {
                int decimals = Decimals;
                // Uses the F format with invariant culture, so the result has no group separators.
                // For example, 12.345 with two decimals gives "12.35" because midpoints round away
                // from zero.
                return Math.Round(Value, decimals, MidpointRounding.AwayFromZero).ToString("F" + decimals, CultureInfo.InvariantCulture);
            }
        }

        // Number of decimals the currency shows: the scale of its RoundOffAmount (0.01 -> 2).
        private int Decimals
        {
            get
            {
                // A missing currency or a zero or negative round-off falls back to two decimals.
                if (Currency == null || Currency.RoundOffAmount <= 0)
                {
                    return 2;
                }
                // The scale sits in bits 16 to 23 of the flags element. Trailing zeros count
                // toward it, so 0.010m gives 3 and 1m gives 0.
                return (decimal.GetBits(Currency.RoundOffAmount)[3] >> 16) & 0xFF;
            }
        }

        public string RoundForDisplay(bool showCurrency, DecimalUtils.DecimalFormat format = default)
        {
            int decimals = Decimals;
            decimal rounded = Math.Round(Value, decimals, MidpointRounding.AwayFromZero);
            CultureInfo culture = DecimalUtils.GetCultureInfo(format);
            if (!showCurrency)
            {
                return rounded.ToString("N" + decimals, culture);
            }

            // The absolute value is formatted so the minus sign can go before the prefix: -5 with
            // prefix "$" gives "-$5.00".
            string text = Math.Abs(rounded).ToString("N" + decimals, culture);
            string prefix = Currency?.Prefix ?? string.Empty;
            string postfix = Currency?.Postfix ?? string.Empty;
            return (rounded < 0 ? "-" : string.Empty) + prefix + text + postfix;
        }

        public decimal RoundToUnit(decimal roundOff, RoundingMethod method)
        {
            return RoundToUnit(Value, roundOff, method);
        }

        /// <summary>
        /// Example with value 12.37 and roundOff 0.05, where units is 247.4: Nearest gives 12.35,
        /// Up gives 12.40 and Down gives 12.35. Up moves away from zero, so -2.3 units become -3,
        /// while Down truncates toward zero.
        /// </summary>
        public decimal RoundToUnit(decimal value, decimal roundOff, RoundingMethod method)
        {
            // A zero or negative unit returns the value unchanged, which also avoids dividing by
            // zero.
            if (roundOff <= 0)
            {
                return value;
            }

            decimal units = value / roundOff;
            switch (method)
            {
                case RoundingMethod.Up:
                    units = units < 0 ? Math.Floor(units) : Math.Ceiling(units);
                    break;
                case RoundingMethod.Down:
                    units = Math.Truncate(units);
                    break;
                default:
                    units = Math.Round(units, MidpointRounding.AwayFromZero);
                    break;
            }
            return units * roundOff;
        }

        public override string ToString()
        {
            return RoundForDisplay(true);
        }
    }
}
