/*
 * Converts replicated back-office rows into the domain's currency, store, staff and tender type
 * objects, turning their text fields into enums that fall back to defaults. ToStore and
 * ToTenderType read related rows themselves through SqliteHelper.Find, each lookup being a
 * separate locked call.
 */
using System;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;

namespace LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB
{
    /// <summary>
    /// Domain objects built from the replicated rows.
    /// </summary>
    internal static class RowConvert
    {
        /// <summary>
        /// Parsing ignores case, and Enum.TryParse also accepts numeric text. When the full text
        /// fails, a second try drops the first five characters, so 'roundnearest' becomes 'nearest'
        /// and parses as Nearest; anything still unmatched gives the default.
        /// </summary>
        internal static T ToEnum<T>(string value, T defaultValue) where T : struct
        {
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }
            // the back office names rounding methods RoundNearest, RoundUp, RoundDown
            if (Enum.TryParse(value, true, out T result) || (value.StartsWith("Round") && Enum.TryParse(value.Substring(5), true, out result)))
            {
                return result;
            }
            return defaultValue;
        }

        internal static Currency ToCurrency(CurrencyRow row, string id)
        {
            if (row == null)
            {
                // Without a replicated row the currency keeps only its id, and a null id becomes
                // an empty one.
                return new Currency(id ?? string.Empty);
            }
            return new Currency(row.Id)
            {
                Prefix = row.Prefix ?? string.Empty,
                Postfix = row.Postfix ?? string.Empty,
                RoundOffAmount = row.RoundOffAmount,
                RoundOffSales = row.RoundOffSales,
                SaleRoundingMethod = ToEnum(row.SaleRoundingMethod, RoundingMethod.Nearest)
            };
        }

        internal static Store ToStore(StoreRow row)
        {
            return new Store(row.Id)
            {
                Description = row.Description,
                Currency = ToCurrency(SqliteHelper.Find<CurrencyRow>(row.CurrencyId ?? string.Empty), row.CurrencyId)
            };
        }

        internal static Staff ToStaff(StaffRow row)
        {
            // A manager gets the payment, report printing, tender declaration and floating
            // declaration rights whatever the individual flags say; an empty or unknown price
            // override text gives NotAllowed.
            return new Staff(row.Id)
            {
                Password = row.Password,
                FirstName = row.FirstName,
                AddPaymentAllowed = row.AddPayment || row.IsManager,
                XYZReportsAllowed = row.PrintXZReports || row.IsManager,
                TenderDeclarationAllowed = row.TenderDeclaration || row.IsManager,
                FloatingDeclarationAllowed = row.FloatingDeclaration || row.IsManager,
                PriceOverride = ToEnum(row.PriceOverride, PriceOverridePermission.NotAllowed),
                TotalDiscountMaxAmount = row.MaxTotalDiscountAmount,
                TotalDiscountMaxPercent = row.MaxTotalDiscountPercent,
                LineDiscountMaxAmount = row.MaxDiscountToGiveAmount,
                LineDiscountMaxPercent = row.MaxDiscountToGivePercent
            };
        }

        internal static TenderType ToTenderType(TenderTypeRow row, bool withChangeTenderType = true)
        {
            // Both enum fields use ToEnum, so an unknown function gives Normal and an unknown
            // rounding type gives Nearest.
            TenderType tenderType = new TenderType
            {
                Id = row.Id,
                Name = row.Name ?? string.Empty,
                Function = ToEnum(row.Function, TenderTypeFunction.Normal),
                ValidOnMobilePOS = row.ValidOnMobilePOS,
                AllowOverTender = row.AllowOverTender,
                MaximumOverTenderAmount = row.MaximumOverTenderAmount,
                RoundOff = row.RoundOff,
                RoundOffType = ToEnum(row.RoundOffType, RoundingMethod.Nearest)
            };
            // The change tender type is resolved only one level deep: the recursive call passes
            // false, so its own change type is never read and a chain that points back cannot
            // recurse forever.
            if (withChangeTenderType && !string.IsNullOrEmpty(row.ChangeTenderTypeId))
            {
                // A tender type that names itself as change reuses its own row; otherwise the
                // lookup key joins store and tender id, e.g. store S1 and change type C give
                // 'S1|C'.
                TenderTypeRow change = row.ChangeTenderTypeId == row.Id ? row : SqliteHelper.Find<TenderTypeRow>(Tables.Key(row.StoreId, row.ChangeTenderTypeId));
                // When no such row exists the change tender type stays null.
                tenderType.ChangeTenderType = change == null ? null : ToTenderType(change, false);
            }
            return tenderType;
        }
    }
}
