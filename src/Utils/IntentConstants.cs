namespace Presentation.Utils
{
    public static class IntentConstants
    {
        public const string NumpadDefaultAmount = Utils.BundleUtils.NumpadDefaultAmount;
        public const string NumpadMode = Utils.BundleUtils.NumpadMode;
        public const string NumpadTitle = Utils.BundleUtils.NumpadTitle;
        public const string NumpadPrompt = Utils.BundleUtils.NumpadPrompt;
        public const string NumpadResult = Utils.BundleUtils.NumpadResult;
        public const string RetailItemSearchMode = Utils.BundleUtils.SearchMode;
        public const string RetailItemSaleLineId = Utils.BundleUtils.SaleLineId;
        public const string LoyaltyContactShowCoupons = Utils.BundleUtils.ShowCoupons;
        public const string LoyaltyContactLink = Utils.BundleUtils.LoyaltyContactCardId;
    }
}
