using System;
using System.Globalization;

namespace LSRetail.Omni.Domain.DataModel.Base.Utils
{
    /// <summary>
    /// Helpers that read and write decimals with either a point or a comma as the decimal
    /// separator.
    /// </summary>
    public static class DecimalUtils
    {
        // 0 is "not set" for the app and is treated as US, which is the decimal point format.
        public enum DecimalFormat
        {
            US = 1,
            Comma = 2,
            /// <summary>
            /// Point is an alias of US and has the same value, so a comparison with either one
            /// matches both. Any value other than Comma, 0 included, formats with a point.
            /// </summary>
            Point = US
        }

        public static DecimalCultureInfo GetCultureInfo(DecimalFormat format)
        {
            return new DecimalCultureInfo(format);
        }

        public static string GetDecimalSeparator(DecimalFormat format)
        {
            return format == DecimalFormat.Comma ? "," : ".";
        }

        public static bool IsNumeric(string text)
        {
            return TryParse(text, out _);
        }

        public static decimal ParseDecimal(string text)
        {
            if (!TryParse(text, out decimal value))
            {
                throw new FormatException("Not a number: " + text);
            }
            return value;
        }

        // Typed amounts: when both separators occur the later one is the decimal separator; a lone
        // comma is a decimal comma unless it occurs more than once.
        private static bool TryParse(string text, out decimal value)
        {
            value = 0;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            text = text.Trim();
            int lastPoint = text.LastIndexOf('.');
            int lastComma = text.LastIndexOf(',');
            // If a point is present, comma mode applies only when the last comma comes after it.
            // Otherwise a comma counts as decimal only if it is the only one.
            bool comma = lastPoint >= 0 ? lastComma > lastPoint : lastComma >= 0 && lastComma == text.IndexOf(',');
            // NumberStyles.Number accepts a sign, surrounding whitespace and group separators. It
            // rejects currency symbols and exponents.
            return decimal.TryParse(text, NumberStyles.Number, GetCultureInfo(comma ? DecimalFormat.Comma : DecimalFormat.Point), out value);
        }
    }

    // A culture with the separators of a DecimalFormat; usable as CultureInfo, NumberFormatInfo and IFormatProvider.
    public sealed class DecimalCultureInfo : CultureInfo
    {
        public DecimalCultureInfo(DecimalUtils.DecimalFormat format)
            : base(string.Empty)
        {
            Format = format;
            string decimalSeparator = DecimalUtils.GetDecimalSeparator(format);
            // The group separator is always the other character, so the two separators never
            // match.
            string groupSeparator = decimalSeparator == "," ? "." : ",";
            NumberFormat.NumberDecimalSeparator = decimalSeparator;
            NumberFormat.NumberGroupSeparator = groupSeparator;
            NumberFormat.CurrencyDecimalSeparator = decimalSeparator;
            NumberFormat.CurrencyGroupSeparator = groupSeparator;
            NumberFormat.PercentDecimalSeparator = decimalSeparator;
            NumberFormat.PercentGroupSeparator = groupSeparator;
        }

        public DecimalUtils.DecimalFormat Format { get; private set; }

        public static implicit operator NumberFormatInfo(DecimalCultureInfo culture)
        {
            return culture.NumberFormat;
        }
    }
}
