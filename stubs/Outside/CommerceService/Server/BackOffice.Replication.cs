// Stands in for the back office behind the LS Commerce Service: the replication tables built from the data file.
using System;
using System.Collections.Generic;
using System.Linq;
using LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Replication;

namespace LSRetail.Omni.Infrastructure.Data.OmniService.Pos.Services
{
    internal static partial class BackOffice
    {
        private static readonly Dictionary<Type, Func<DataFile, string, string, object>> replicationTables = new Dictionary<Type, Func<DataFile, string, string, object>>
        {
            [typeof(ReplStore)] = (d, s, t) => d.Stores.Select(x => new ReplStore { Id = x.Id, Description = x.Description, CurrencyId = x.CurrencyId, Address1 = x.Address1, PostCode = x.PostCode, City = x.City, Phone = x.Phone }).ToList(),
            [typeof(ReplTerminal)] = (d, s, t) => d.Terminals.Where(x => x.Id == t).Select(x => new ReplTerminal { Id = x.Id, StoreId = x.StoreId, Description = x.Description, TerminalType = x.TerminalType }).ToList(),
            [typeof(ReplFeatureFlag)] = (d, s, t) => d.Terminals.Where(x => x.Id == t).SelectMany(x => x.Features.Select(f => new ReplFeatureFlag { TerminalId = x.Id, Name = f.Key, Value = f.Value })).ToList(),
            [typeof(ReplStaff)] = (d, s, t) => d.Staff.Where(x => x.StoreId == s).Select(x => new ReplStaff
            {
                Id = x.Id, Password = x.Password, FirstName = x.FirstName, LastName = x.LastName, StoreId = x.StoreId, IsManager = x.Manager,
                AddPayment = x.AddPayment, PrintXZReports = x.PrintXZReports, TenderDeclaration = x.TenderDeclaration, FloatingDeclaration = x.FloatingDeclaration,
                PriceOverride = x.PriceOverride, MaxTotalDiscountAmount = x.MaxTotalDiscountAmount, MaxTotalDiscountPercent = x.MaxTotalDiscountPercent,
                MaxDiscountToGiveAmount = x.MaxDiscountToGiveAmount, MaxDiscountToGivePercent = x.MaxDiscountToGivePercent
            }).ToList(),
            [typeof(ReplCurrency)] = (d, s, t) => d.Currencies.Select(x => new ReplCurrency { Id = x.Id, Description = x.Description, Prefix = x.Prefix, Postfix = x.Postfix, RoundOffAmount = x.RoundOffAmount, RoundOffSales = x.RoundOffSales, SaleRoundingMethod = x.SaleRoundingMethod }).ToList(),
            [typeof(ReplCurrencyExchRate)] = (d, s, t) => d.ExchangeRates.Select(x => new ReplCurrencyExchRate { CurrencyId = x.CurrencyId, CurrencyFactor = x.Factor }).ToList(),
            [typeof(ReplStoreTenderTypeCurrency)] = (d, s, t) => d.Stores.Where(x => x.Id == s).SelectMany(x => x.TenderCurrencies.Select(c => new ReplStoreTenderTypeCurrency { StoreId = x.Id, CurrencyId = c })).ToList(),
            [typeof(ReplTenderType)] = (d, s, t) => d.TenderTypes.Select(x => new ReplTenderType
            {
                Id = x.Id, StoreId = s, Name = x.Name, TenderTypeName = x.TenderTypeName, Function = x.Function, ValidOnMobilePOS = x.ValidOnMobilePos,
                AllowOverTender = x.AllowOverTender, MaximumOverTenderAmount = x.MaximumOverTenderAmount, RoundOff = x.RoundOff, RoundOffType = x.RoundOffType, ChangeTenderTypeId = x.ChangeTenderTypeId
            }).ToList(),
            [typeof(ReplUnitOfMeasure)] = (d, s, t) => d.UnitsOfMeasure.Select(x => new ReplUnitOfMeasure { Id = x.Id, Description = x.Description, Decimals = x.Decimals }).ToList(),
            [typeof(ReplItem)] = (d, s, t) => d.Items.Select(x => new ReplItem
            {
                Id = x.Id, Description = x.Description, Detail = x.Detail, BaseUnitOfMeasure = x.BaseUom, VatPercent = x.VatPercent,
                DiscountAllowed = x.DiscountAllowed, Blocked = x.Blocked, CrossSellingExists = x.CrossSell.Count > 0
            }).ToList(),
            [typeof(ReplItemVariant)] = (d, s, t) => d.Items.SelectMany(i => i.Variants.Select(x => new ReplItemVariant
            {
                ItemId = i.Id, VariantId = x.Id, FrameworkCode = x.FrameworkCode, Dimension1 = x.Dimension1, Dimension2 = x.Dimension2,
                Dimension3 = x.Dimension3, Dimension4 = x.Dimension4, Dimension5 = x.Dimension5, Dimension6 = x.Dimension6
            })).ToList(),
            [typeof(ReplItemUnitOfMeasure)] = (d, s, t) => d.Items.SelectMany(i => i.Units.Select(x => new ReplItemUnitOfMeasure { ItemId = i.Id, UnitOfMeasureId = x.UomId, QtyPerUnit = x.QtyPerUnit })).ToList(),
            [typeof(ReplPrice)] = (d, s, t) => d.Items.SelectMany(i => PriceRows(d, i, s)).ToList(),
            [typeof(ReplBarcode)] = (d, s, t) => d.Items.SelectMany(i => i.Barcodes.Select(x => new ReplBarcode { Code = x.Code, ItemId = i.Id, VariantId = x.VariantId ?? string.Empty, UnitOfMeasureId = x.UomId ?? string.Empty })).ToList(),
            [typeof(ReplBarcodeMask)] = (d, s, t) => d.BarcodeMasks.Select(x => new ReplBarcodeMask { Id = x.Id, Mask = x.Mask, Prefix = x.Prefix, Type = x.Type, Description = x.Description }).ToList(),
            [typeof(ReplBarcodeMaskSegment)] = (d, s, t) => d.BarcodeMasks.SelectMany(m => m.Segments.Select((x, n) => new ReplBarcodeMaskSegment { MaskId = m.Id, Number = n + 1, Type = x.Type, Length = x.Length, Decimals = x.Decimals })).ToList(),
            [typeof(ReplImage)] = (d, s, t) => d.Images.Select(x => new ReplImage { Id = x.Id, Image = x.Image }).ToList(),
            [typeof(ReplImageLink)] = (d, s, t) => d.Items.SelectMany(i => i.Variants.Where(v => v.ImageId != null).Select(v => new ReplImageLink { ImageId = v.ImageId, ItemId = i.Id, VariantId = v.Id })
                .Prepend(new ReplImageLink { ImageId = i.ImageId, ItemId = i.Id, VariantId = string.Empty })).Where(x => x.ImageId != null).ToList(),
            [typeof(ReplPlu)] = (d, s, t) => d.PluMenu.Select(x => new ReplPlu { PageId = x.PageId, PageIndex = x.PageIndex, ItemId = x.ItemId }).ToList(),
            [typeof(ReplDiscount)] = (d, s, t) => d.Offers.Where(x => x.Type == OfferDiscount).SelectMany(o => o.ItemIds.Select(i => new ReplDiscount { OfferId = o.Id, Description = o.Description, ItemId = i, DiscountPercent = o.Percent, DiscountAmount = o.Amount })).ToList(),
            [typeof(ReplSystemSetting)] = (d, s, t) => d.SystemSettings.Select(x => new ReplSystemSetting { Id = x.Id, Value = x.Value }).ToList(),
            [typeof(ReplHint)] = (d, s, t) => d.Hints.Select(x => new ReplHint { Type = x.Type, ShowCount = x.ShowCount }).ToList(),
        };

        public static List<T> ReplicationTable<T>(string storeId, string terminalId)
        {
            if (!replicationTables.TryGetValue(typeof(T), out var build))
                throw new ArgumentException(typeof(T).Name + " is not a replicated table");

            CheckOnline();
            DataTerminal terminal = FindTerminal(storeId, terminalId);
            if (string.IsNullOrEmpty(storeId))
                storeId = terminal.StoreId;
            // Always returns the whole table in one call, unlike the LS Commerce Service, which
            // replicates in batches that resume from a last key.
            return (List<T>)build(Data, storeId, terminalId);
        }

        private static IEnumerable<ReplPrice> PriceRows(DataFile data, DataItem item, string storeId)
        {
            string currency = data.Stores.FirstOrDefault(x => x.Id == storeId)?.CurrencyId;
            yield return new ReplPrice { ItemId = item.Id, VariantId = string.Empty, UnitOfMeasureId = string.Empty, CurrencyId = currency, UnitPrice = item.Price };
            foreach (DataVariant variant in item.Variants.Where(x => x.Price.HasValue))
                yield return new ReplPrice { ItemId = item.Id, VariantId = variant.Id, UnitOfMeasureId = string.Empty, CurrencyId = currency, UnitPrice = variant.Price.Value };
            foreach (DataItemUnit unit in item.Units.Where(x => x.Price.HasValue))
                yield return new ReplPrice { ItemId = item.Id, VariantId = string.Empty, UnitOfMeasureId = unit.UomId, CurrencyId = currency, UnitPrice = unit.Price.Value };
        }
    }
}
