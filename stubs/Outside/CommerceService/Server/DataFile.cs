// Stands in for the back office's database behind the LS Commerce Service: the records of the data file
// CommerceService/data.json shipped beside the library (master data, loyalty and past sales).
using System;
using System.Collections.Generic;

namespace LSRetail.Omni.Infrastructure.Data.OmniService.Pos
{
    internal class DataFile
    {
        public List<DataSetting> SystemSettings { get; set; } = new List<DataSetting>();
        public List<DataCurrency> Currencies { get; set; } = new List<DataCurrency>();
        public List<DataExchangeRate> ExchangeRates { get; set; } = new List<DataExchangeRate>();
        public List<DataStore> Stores { get; set; } = new List<DataStore>();
        public List<DataTenderType> TenderTypes { get; set; } = new List<DataTenderType>();
        public List<DataTerminal> Terminals { get; set; } = new List<DataTerminal>();
        public List<DataStaff> Staff { get; set; } = new List<DataStaff>();
        public List<DataUnitOfMeasure> UnitsOfMeasure { get; set; } = new List<DataUnitOfMeasure>();
        public List<DataImage> Images { get; set; } = new List<DataImage>();
        public List<DataItem> Items { get; set; } = new List<DataItem>();
        public List<DataBarcodeMask> BarcodeMasks { get; set; } = new List<DataBarcodeMask>();
        public List<DataPlu> PluMenu { get; set; } = new List<DataPlu>();
        public List<DataHint> Hints { get; set; } = new List<DataHint>();
        public List<DataOffer> Offers { get; set; } = new List<DataOffer>();
        public List<DataContact> Contacts { get; set; } = new List<DataContact>();
        public List<DataCustomer> Customers { get; set; } = new List<DataCustomer>();
        public List<DataSale> Transactions { get; set; } = new List<DataSale>();
        public List<DataSale> Suspended { get; set; } = new List<DataSale>();
    }

    internal class DataSetting
    {
        public string Id { get; set; }
        public string Value { get; set; }
    }

    internal class DataCurrency
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public string Prefix { get; set; } = string.Empty;
        public string Postfix { get; set; } = string.Empty;
        public decimal RoundOffAmount { get; set; }
        public decimal RoundOffSales { get; set; }
        public string SaleRoundingMethod { get; set; }
    }

    internal class DataExchangeRate
    {
        public string CurrencyId { get; set; }
        public decimal Factor { get; set; }
    }

    internal class DataStore
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public string CurrencyId { get; set; }
        public string Address1 { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string Phone { get; set; }
        public List<string> TenderCurrencies { get; set; } = new List<string>();
    }

    internal class DataTenderType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string TenderTypeName { get; set; }
        public string Function { get; set; }
        public bool ValidOnMobilePos { get; set; }
        public bool AllowOverTender { get; set; }
        public decimal MaximumOverTenderAmount { get; set; }
        public decimal RoundOff { get; set; }
        public string RoundOffType { get; set; }
        public string ChangeTenderTypeId { get; set; }
    }

    internal class DataTerminal
    {
        public string Id { get; set; }
        public string StoreId { get; set; }
        public string Description { get; set; }
        public string TerminalType { get; set; }
        public Dictionary<string, string> Features { get; set; } = new Dictionary<string, string>();
    }

    internal class DataStaff
    {
        public string Id { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string StoreId { get; set; }
        public bool Manager { get; set; }
        public bool AddPayment { get; set; }
        public bool PrintXZReports { get; set; }
        public bool TenderDeclaration { get; set; }
        public bool FloatingDeclaration { get; set; }
        public string PriceOverride { get; set; }
        public decimal MaxTotalDiscountAmount { get; set; }
        public decimal MaxTotalDiscountPercent { get; set; }
        public decimal MaxDiscountToGiveAmount { get; set; }
        public decimal MaxDiscountToGivePercent { get; set; }
    }

    internal class DataUnitOfMeasure
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public int Decimals { get; set; }
    }

    internal class DataImage
    {
        public string Id { get; set; }
        public string Image { get; set; }
    }

    internal class DataItem
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public string Detail { get; set; } = string.Empty;
        public string BaseUom { get; set; }
        public decimal VatPercent { get; set; }
        public decimal Price { get; set; }
        public string ImageId { get; set; }
        public bool DiscountAllowed { get; set; } = true;
        public bool Blocked { get; set; }
        public List<string> CrossSell { get; set; } = new List<string>();
        public List<DataVariant> Variants { get; set; } = new List<DataVariant>();
        public List<DataItemUnit> Units { get; set; } = new List<DataItemUnit>();
        public List<DataBarcode> Barcodes { get; set; } = new List<DataBarcode>();
        public List<DataStock> Stock { get; set; } = new List<DataStock>();
    }

    internal class DataVariant
    {
        public string Id { get; set; }
        public string FrameworkCode { get; set; }
        public string Dimension1 { get; set; }
        public string Dimension2 { get; set; }
        public string Dimension3 { get; set; }
        public string Dimension4 { get; set; }
        public string Dimension5 { get; set; }
        public string Dimension6 { get; set; }
        public string ImageId { get; set; }
        public decimal? Price { get; set; }
    }

    internal class DataItemUnit
    {
        public string UomId { get; set; }
        public decimal QtyPerUnit { get; set; }
        public decimal? Price { get; set; }
    }

    internal class DataBarcode
    {
        public string Code { get; set; }
        public string VariantId { get; set; }
        public string UomId { get; set; }
    }

    internal class DataStock
    {
        public string StoreId { get; set; }
        public string VariantId { get; set; }
        public decimal Qty { get; set; }
    }

    internal class DataBarcodeMask
    {
        public string Id { get; set; }
        public string Mask { get; set; }
        public string Prefix { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public List<DataMaskSegment> Segments { get; set; } = new List<DataMaskSegment>();
    }

    internal class DataMaskSegment
    {
        public string Type { get; set; }
        public int Length { get; set; }
        public int Decimals { get; set; }
    }

    internal class DataPlu
    {
        public int PageId { get; set; }
        public int PageIndex { get; set; }
        public string ItemId { get; set; }
    }

    internal class DataHint
    {
        public string Type { get; set; }
        public int ShowCount { get; set; }
    }

    internal class DataOffer
    {
        public string Id { get; set; }
        // Discount (everybody), Member (loyalty members), Coupon (when the member selects it)
        public string Type { get; set; }
        public string Description { get; set; }
        public string Details { get; set; }
        public List<string> ItemIds { get; set; } = new List<string>();
        public decimal Percent { get; set; }
        public decimal Amount { get; set; }
    }

    internal class DataContact
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string CardId { get; set; }
        public decimal Points { get; set; }
        public string Scheme { get; set; }
        public List<string> Profiles { get; set; } = new List<string>();
        public string Address1 { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public List<string> Offers { get; set; } = new List<string>();

        public string Name => string.Join(" ", new[] { FirstName, LastName }).Trim();
    }

    internal class DataCustomer
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Address1 { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
    }

    internal class DataSale
    {
        public string ReceiptNumber { get; set; }
        public string SearchKey { get; set; }
        public string StoreId { get; set; }
        public string TerminalId { get; set; }
        public string StaffId { get; set; }
        public DateTime Date { get; set; }
        public string CardId { get; set; }
        public string CustomerId { get; set; }
        public List<DataSaleLine> Lines { get; set; } = new List<DataSaleLine>();
        public List<DataPayment> Payments { get; set; } = new List<DataPayment>();
    }

    internal class DataSaleLine
    {
        public string ItemId { get; set; }
        public string VariantId { get; set; }
        public string UomId { get; set; }
        public decimal Qty { get; set; }
    }

    internal class DataPayment
    {
        public string TenderTypeId { get; set; }
    }
}
