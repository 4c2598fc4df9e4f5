// Stands in for the LS Commerce Service replication contract: the flat master-data rows the back office
// hands out in batches to the POS's local store (one class per replicated table).
namespace LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Replication
{
    public class ReplStore
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public string CurrencyId { get; set; }
        public string Address1 { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string Phone { get; set; }
    }

    public class ReplTerminal
    {
        public string Id { get; set; }
        public string StoreId { get; set; }
        public string Description { get; set; }
        public string TerminalType { get; set; }
    }

    // One feature flag of a terminal; Name is a FeatureFlagName member name.
    public class ReplFeatureFlag
    {
        public string TerminalId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class ReplStaff
    {
        public string Id { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string StoreId { get; set; }
        public bool IsManager { get; set; }
        public bool AddPayment { get; set; }
        public bool PrintXZReports { get; set; }
        public bool TenderDeclaration { get; set; }
        public bool FloatingDeclaration { get; set; }
        // PriceOverridePermission member name
        public string PriceOverride { get; set; }
        public decimal MaxTotalDiscountAmount { get; set; }
        public decimal MaxTotalDiscountPercent { get; set; }
        public decimal MaxDiscountToGiveAmount { get; set; }
        public decimal MaxDiscountToGivePercent { get; set; }
    }

    public class ReplCurrency
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public string Prefix { get; set; }
        public string Postfix { get; set; }
        public decimal RoundOffAmount { get; set; }
        public decimal RoundOffSales { get; set; }
        // RoundingMethod member name (Nearest, Up, Down)
        public string SaleRoundingMethod { get; set; }
    }

    // Store-currency amount / CurrencyFactor = amount in this currency.
    public class ReplCurrencyExchRate
    {
        public string CurrencyId { get; set; }
        public decimal CurrencyFactor { get; set; }
    }

    public class ReplStoreTenderTypeCurrency
    {
        public string StoreId { get; set; }
        public string CurrencyId { get; set; }
    }

    public class ReplTenderType
    {
        public string Id { get; set; }
        public string StoreId { get; set; }
        public string Name { get; set; }
        // TenderTypeName member name (Cash, Card) or another kind (Currency, Points, GiftCard)
        public string TenderTypeName { get; set; }
        public string Function { get; set; }
        public bool ValidOnMobilePOS { get; set; }
        // Paying more than the balance (change or cash back), up to MaximumOverTenderAmount (0 = no limit).
        public bool AllowOverTender { get; set; }
        public decimal MaximumOverTenderAmount { get; set; }
        public decimal RoundOff { get; set; }
        public string RoundOffType { get; set; }
        public string ChangeTenderTypeId { get; set; }
    }

    public class ReplUnitOfMeasure
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public int Decimals { get; set; }
    }

    public class ReplItem
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public string Detail { get; set; }
        public string BaseUnitOfMeasure { get; set; }
        public decimal VatPercent { get; set; }
        public bool DiscountAllowed { get; set; }
        public bool Blocked { get; set; }
        public bool CrossSellingExists { get; set; }
    }

    public class ReplItemVariant
    {
        public string ItemId { get; set; }
        public string VariantId { get; set; }
        public string FrameworkCode { get; set; }
        public string Dimension1 { get; set; }
        public string Dimension2 { get; set; }
        public string Dimension3 { get; set; }
        public string Dimension4 { get; set; }
        public string Dimension5 { get; set; }
        public string Dimension6 { get; set; }
    }

    public class ReplItemUnitOfMeasure
    {
        public string ItemId { get; set; }
        public string UnitOfMeasureId { get; set; }
        public decimal QtyPerUnit { get; set; }
    }

    // Unit price including VAT in the store currency; empty VariantId / UnitOfMeasureId = any.
    public class ReplPrice
    {
        public string ItemId { get; set; }
        public string VariantId { get; set; }
        public string UnitOfMeasureId { get; set; }
        public string CurrencyId { get; set; }
        public decimal UnitPrice { get; set; }
    }

    public class ReplBarcode
    {
        public string Code { get; set; }
        public string ItemId { get; set; }
        public string VariantId { get; set; }
        public string UnitOfMeasureId { get; set; }
    }

    public class ReplBarcodeMask
    {
        public string Id { get; set; }
        public string Mask { get; set; }
        public string Prefix { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
    }

    // Segment types: Prefix, Item, Quantity, Price, Check; in mask order (Number 1..n).
    public class ReplBarcodeMaskSegment
    {
        public string MaskId { get; set; }
        public int Number { get; set; }
        public string Type { get; set; }
        public int Length { get; set; }
        public int Decimals { get; set; }
    }

    public class ReplImage
    {
        public string Id { get; set; }
        // base64 encoded picture
        public string Image { get; set; }
    }

    // Empty VariantId = the item's own picture.
    public class ReplImageLink
    {
        public string ImageId { get; set; }
        public string ItemId { get; set; }
        public string VariantId { get; set; }
        public int DisplayOrder { get; set; }
    }

    public class ReplPlu
    {
        public int PageId { get; set; }
        public int PageIndex { get; set; }
        public string ItemId { get; set; }
    }

    // Periodic discount open to every customer (member offers and coupons are applied by the back office).
    public class ReplDiscount
    {
        public string OfferId { get; set; }
        public string Description { get; set; }
        public string ItemId { get; set; }
        public decimal DiscountPercent { get; set; }
        public decimal DiscountAmount { get; set; }
    }

    public class ReplSystemSetting
    {
        public string Id { get; set; }
        public string Value { get; set; }
    }

    // Hint.HintTypes member name and the number of times it is shown.
    public class ReplHint
    {
        public string Type { get; set; }
        public int ShowCount { get; set; }
    }
}
