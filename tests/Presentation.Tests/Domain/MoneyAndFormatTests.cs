/*
 * Checks how Money values are rounded and rendered as text, and how DecimalUtils maps a
 * DecimalFormat to separators and a NumberFormatInfo and parses typed amounts. Each test builds
 * its own Money or calls static helpers, so no state is shared between tests. The display tests
 * tie a currency's RoundOffAmount, Prefix and Postfix to the rendered string. The round-trip test
 * checks that RoundForDisplay output parses back with the culture that GetCultureInfo gives for
 * the same format.
 */
using System;
using System.Globalization;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Base.Utils;
using Xunit;
using Format = LSRetail.Omni.Domain.DataModel.Base.Utils.DecimalUtils.DecimalFormat;

namespace Presentation.Tests.Domain
{
    public class MoneyAndFormatTests
    {
        [Fact]
        public void DisplayRoundsToTheCurrencysDecimalsWithItsSymbolsAndTheFormatsSeparators()
        {
            // The RoundOffAmount sets the displayed decimals: 0.01 gives two places for EUR, while
            // ISK's 1 gives none, as the next asserts show.
            var eur = new Currency("EUR") { Postfix = " €", RoundOffAmount = 0.01m };
            var isk = new Currency("ISK") { Prefix = "kr ", RoundOffAmount = 1m };

            // 1234.565 must show as 1234.57, so the midpoint rounds away from zero; banker's
            // rounding would give 1234.56. The comma format groups with "." and puts the postfix
            // after the number.
            Assert.Equal("1.234,57 €", new Money(1234.565m, eur).RoundForDisplay(true, Format.Comma));
            // -1234.5 rounds to whole units as -1235, and the minus sign goes before the prefix
            // rather than between the prefix and the digits.
            Assert.Equal("-kr 1,235", new Money(-1234.5m, isk).RoundForDisplay(true, Format.Point));
            // With false no symbols are added, and with no format argument the text uses "," for
            // groups and "." for decimals.
            Assert.Equal("1,234.57", new Money(1234.565m, eur).RoundForDisplay(false));
        }

        [Fact]
        public void BareDisplayParsesBackWithTheFormatsCulture()
        {
            var money = new Money(98765.43m, new Currency());
            string text = money.RoundForDisplay(false, Format.Comma);
            // AllowThousands is needed because the comma-format text carries "." group separators,
            // as in "98.765,43".
            Assert.True(decimal.TryParse(text, NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, DecimalUtils.GetCultureInfo(Format.Comma), out decimal back));
            Assert.Equal(98765.43m, back);
        }

        [Fact]
        public void ReceiptValueIsPlainInvariantText()
        {
            // The receipt value ignores the "$" prefix and uses no group separator, but it keeps
            // two decimals with a "." point.
            Assert.Equal("1234.50", new Money(1234.5m, new Currency { Prefix = "$" }).ValueFormattedForReceipt);
        }

        [Fact]
        public void RoundToUnitRoundsToMultiplesByMethod()
        {
            var money = new Money(10.12m, null);
            // 10.12 is 202.4 units of 0.05, so Nearest gives 202 × 0.05 = 10.10, while Up gives
            // 203 units, which is 10.15.
            Assert.Equal(10.10m, money.RoundToUnit(0.05m, RoundingMethod.Nearest));
            Assert.Equal(10.15m, money.RoundToUnit(0.05m, RoundingMethod.Up));
            // This overload rounds the given 10.14 rather than the Money's own value: 202.8 units
            // round Down to 202, which is 10.10.
            Assert.Equal(10.10m, money.RoundToUnit(10.14m, 0.05m, RoundingMethod.Down));
            // Up rounds -10.12 to -10.15, away from zero, so Up works on the magnitude and the
            // sign is kept.
            Assert.Equal(-10.15m, money.RoundToUnit(-10.12m, 0.05m, RoundingMethod.Up));
        }

        [Fact]
        public void RoundToUnitWithoutAUnitKeepsTheValue()
        {
            // A zero unit returns the value unchanged instead of dividing by zero.
            Assert.Equal(10.123m, new Money(10.123m, null).RoundToUnit(0m, RoundingMethod.Up));
        }

        [Fact]
        public void FormatsAreNeverZeroAndGiveTheirSeparators()
        {
            // No DecimalFormat member is 0, so an unset Format variable never matches a real
            // format.
            Assert.DoesNotContain(0, (int[])Enum.GetValues(typeof(Format)));
            Assert.Equal(",", DecimalUtils.GetDecimalSeparator(Format.Comma));
            Assert.Equal(".", DecimalUtils.GetDecimalSeparator(Format.US));
            NumberFormatInfo comma = DecimalUtils.GetCultureInfo(Format.Comma);
            Assert.Equal(DecimalUtils.GetDecimalSeparator(Format.Comma), comma.NumberDecimalSeparator);
            Assert.Equal(".", comma.NumberGroupSeparator);
        }

        [Fact]
        public void TypedAmountsParseInEitherFormat()
        {
            Assert.Equal(1234.56m, DecimalUtils.ParseDecimal("1,234.56"));
            // ParseDecimal accepts both separator styles, and "1,234,567" shows that repeated
            // commas are read as grouping.
            Assert.Equal(1234.56m, DecimalUtils.ParseDecimal("1.234,56"));
            Assert.Equal(12.5m, DecimalUtils.ParseDecimal("12,5"));
            Assert.Equal(1234567m, DecimalUtils.ParseDecimal("1,234,567"));
        }

        [Fact]
        public void TextThatIsNoNumberIsRefused()
        {
            Assert.False(DecimalUtils.IsNumeric("12a"));
            Assert.False(DecimalUtils.IsNumeric(" "));
            // IsNumeric returns false for letters or blanks, while ParseDecimal throws
            // FormatException on the same kind of input.
            Assert.Throws<FormatException>(() => DecimalUtils.ParseDecimal("abc"));
        }
    }
}
