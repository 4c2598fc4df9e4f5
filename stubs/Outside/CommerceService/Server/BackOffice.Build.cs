// Stands in for the back office behind the LS Commerce Service: its records as the service hands them out
// (domain objects, each call a fresh copy).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.SalesEntries;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;
using LSRetail.Omni.Domain.DataModel.Pos.Items;
using LSRetail.Omni.Domain.DataModel.Pos.TenderTypes;

namespace LSRetail.Omni.Infrastructure.Data.OmniService.Pos.Services
{
    internal static partial class BackOffice
    {
        private static readonly JsonSerializerOptions copyOptions = new JsonSerializerOptions { ReferenceHandler = ReferenceHandler.IgnoreCycles };

        // What crosses the wire is a copy: neither side sees the other's later changes.
        public static T Copy<T>(T value)
        {
            return value == null ? default(T) : JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(value, copyOptions), copyOptions);
        }

        public static TEnum ParseEnum<TEnum>(string value, TEnum fallback) where TEnum : struct
        {
            return Enum.TryParse(value, true, out TEnum result) ? result : fallback;
        }

        public static Currency ToCurrency(string currencyId)
        {
            DataCurrency c = Data.Currencies.FirstOrDefault(x => x.Id == currencyId);
            if (c == null)
                return new Currency(currencyId ?? string.Empty);
            return new Currency(c.Id) { Prefix = c.Prefix, Postfix = c.Postfix, RoundOffAmount = c.RoundOffAmount, RoundOffSales = c.RoundOffSales, SaleRoundingMethod = ParseEnum(c.SaleRoundingMethod, RoundingMethod.Nearest) };
        }

        public static Store ToStore(DataStore s)
        {
            return new Store(s.Id) { Description = s.Description, Currency = ToCurrency(s.CurrencyId) };
        }

        public static Terminal ToTerminal(DataTerminal t)
        {
            var terminal = new Terminal(t.Id)
            {
                Store = ToStore(Data.Stores.First(x => x.Id == t.StoreId)),
                TerminalType = ParseEnum(t.TerminalType, TerminalType.Standard)
            };
            foreach (KeyValuePair<string, string> flag in t.Features)
            {
                if (Enum.TryParse(flag.Key, out FeatureFlagName name))
                    terminal.Features.Flags.Add(new FeatureFlag(name, flag.Value));
            }
            return terminal;
        }

        public static Staff ToStaff(DataStaff s)
        {
            return new Staff(s.Id)
            {
                Password = s.Password,
                FirstName = s.FirstName,
                AddPaymentAllowed = s.AddPayment,
                XYZReportsAllowed = s.PrintXZReports,
                TenderDeclarationAllowed = s.TenderDeclaration,
                FloatingDeclarationAllowed = s.FloatingDeclaration,
                PriceOverride = ParseEnum(s.PriceOverride, PriceOverridePermission.NotAllowed),
                TotalDiscountMaxAmount = s.MaxTotalDiscountAmount,
                TotalDiscountMaxPercent = s.MaxTotalDiscountPercent,
                LineDiscountMaxAmount = s.MaxDiscountToGiveAmount,
                LineDiscountMaxPercent = s.MaxDiscountToGivePercent
            };
        }

        public static TenderType ToTenderType(string id)
        {
            DataTenderType t = Data.TenderTypes.FirstOrDefault(x => x.Id == id);
            if (t == null)
                return null;
            var tenderType = new TenderType
            {
                Id = t.Id,
                Name = t.Name,
                Function = ParseEnum(t.Function, TenderTypeFunction.Normal),
                ValidOnMobilePOS = t.ValidOnMobilePos,
                RoundOff = t.RoundOff,
                RoundOffType = ParseEnum(t.RoundOffType, RoundingMethod.Nearest),
                AllowOverTender = t.AllowOverTender,
                MaximumOverTenderAmount = t.MaximumOverTenderAmount
            };
            tenderType.ChangeTenderType = t.ChangeTenderTypeId == t.Id ? Copy(tenderType) : ToTenderType(t.ChangeTenderTypeId);
            return tenderType;
        }

        public static UnitOfMeasure ToUnitOfMeasure(string uomId)
        {
            DataUnitOfMeasure u = Data.UnitsOfMeasure.FirstOrDefault(x => x.Id == uomId);
            return u == null ? null : new UnitOfMeasure { Id = u.Id, Description = u.Description, Decimals = u.Decimals };
        }

        public static VariantRegistration ToVariant(DataItem item, DataVariant v)
        {
            return new VariantRegistration
            {
                Id = v.Id, ItemId = item.Id, FrameworkCode = v.FrameworkCode, Dimension1 = v.Dimension1, Dimension2 = v.Dimension2,
                Dimension3 = v.Dimension3, Dimension4 = v.Dimension4, Dimension5 = v.Dimension5, Dimension6 = v.Dimension6
            };
        }

        public static ImageView ToImage(string imageId)
        {
            DataImage image = Data.Images.FirstOrDefault(x => x.Id == imageId);
            return image == null ? null : new ImageView { Id = image.Id, Image = image.Image };
        }

        public static RetailItem ToItem(DataItem i, string variantId = null, string uomId = null)
        {
            var item = new RetailItem(i.Id)
            {
                Description = i.Description,
                Detail = i.Detail ?? string.Empty,
                Price = i.Price,
                TaxPercent = i.VatPercent,
                Blocked = i.Blocked,
                CrossSellingExists = i.CrossSell.Count > 0,
                DiscountAllowed = i.DiscountAllowed,
                Variants = i.Variants.Select(v => ToVariant(i, v)).ToList(),
                UnitOfMeasure = ToUnitOfMeasure(string.IsNullOrEmpty(uomId) ? i.BaseUom : uomId),
                ItemUnitOfMeasures = i.Units.Count == 0 ? null : i.Units.Select(u => new ItemUnitOfMeasure { Id = u.UomId, ItemId = i.Id, QtyPerUnitOfMeasure = u.QtyPerUnit }).ToList(),
                Images = new[] { ToImage(i.ImageId) }.Where(x => x != null).ToList()
            };
            item.SelectedVariant = item.Variants.FirstOrDefault(v => v.Id == variantId);
            return item;
        }

        public static List<PublishedOffer> ToOffers(DataContact c)
        {
            return Data.Offers.Where(o => c.Offers.Contains(o.Id)).Select(o => new PublishedOffer
            {
                Description = o.Description,
                Details = o.Details,
                Type = o.Type == OfferCoupon ? OfferType.OfferCoupon : OfferType.General
            }).ToList();
        }

        public static MemberContact ToContact(DataContact c)
        {
            var contact = new MemberContact
            {
                UserName = c.UserName,
                Email = c.Email,
                FirstName = c.FirstName,
                LastName = c.LastName,
                Account = new Account { PointBalance = c.Points, Scheme = new Scheme { Description = c.Scheme } },
                Cards = new List<Card> { new Card(c.CardId) },
                Profiles = c.Profiles.Select(p => new Profile { Description = p }).ToList(),
                PublishedOffers = ToOffers(c),
                SalesEntries = Sales().Where(t => t.LoyaltyContact?.Cards.FirstOrDefault()?.Id == c.CardId)
                    .Select(t => new SalesEntry { Id = t.ReceiptNumber, IdType = DocumentIdType.Receipt, Date = t.EndDateTime ?? t.BeginDateTime }).ToList()
            };
            if (!string.IsNullOrEmpty(c.Address1) || !string.IsNullOrEmpty(c.City))
                contact.Addresses.Add(new Address { Address1 = c.Address1, PostCode = c.PostCode, City = c.City, PhoneNumber = c.Phone });
            return contact;
        }

        public static Customer ToCustomer(DataCustomer c)
        {
            return new Customer(c.Id)
            {
                Name = c.Name,
                Email = c.Email,
                Address = new Address { Address1 = c.Address1, PostCode = c.PostCode, City = c.City, PhoneNumber = c.Phone }
            };
        }
    }
}
