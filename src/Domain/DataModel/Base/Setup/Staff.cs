/*
 * Holds a staff member's identity and permissions, and the Can and Max methods return the
 * permission fields. PriceOverride defaults to Allowed, while the other flags start false and the
 * discount limits start at 0. The two discount-amount methods throw an LSOmniException when a
 * limit is set only as a percent, so callers must catch that and ask for the percent instead.
 */
using LSRetail.Omni.Domain.DataModel.Base;

namespace LSRetail.Omni.Domain.DataModel.Base.Setup
{
    public class Staff
    {
        public Staff()
        {
            PriceOverride = PriceOverridePermission.Allowed;
        }

        /// <summary>
        /// Chains to the parameterless constructor so that PriceOverride gets its Allowed default
        /// here too.
        /// </summary>
        public Staff(string id)
            : this()
        {
            Id = id;
        }

        public string Id { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }

        #region Permissions

        public bool AddPaymentAllowed { get; set; }
        public bool XYZReportsAllowed { get; set; }
        public bool TenderDeclarationAllowed { get; set; }
        public bool FloatingDeclarationAllowed { get; set; }
        public PriceOverridePermission PriceOverride { get; set; }
        // Discount limits: an amount of 0 with a percent above 0 means the limit is given as a percent.
        public decimal TotalDiscountMaxAmount { get; set; }
        public decimal TotalDiscountMaxPercent { get; set; }
        public decimal LineDiscountMaxAmount { get; set; }
        public decimal LineDiscountMaxPercent { get; set; }

        #endregion

        public bool CanAddPayment()
        {
            return AddPaymentAllowed;
        }

        public bool CanPrintXYZReports()
        {
            return XYZReportsAllowed;
        }

        public bool CanTenderDeclaration()
        {
            return TenderDeclarationAllowed;
        }

        public bool CanFloatingDeclaration()
        {
            return FloatingDeclarationAllowed;
        }

        public PriceOverridePermission CanPriceOverride()
        {
            return PriceOverride;
        }

        public decimal MaxTotalDiscountAmount()
        {
            // For example, amount 0 and percent 10 throws, amount 0 and percent 0 returns 0, and
            // amount 50 returns 50 whatever the percent is.
            if (TotalDiscountMaxAmount <= 0 && TotalDiscountMaxPercent > 0)
            {
                throw new LSOmniException(StatusCode.TotalDiscountMaximumAmount, "The total discount limit is a percent");
            }
            return TotalDiscountMaxAmount;
        }

        public decimal MaxTotalDiscountPercent()
        {
            return TotalDiscountMaxPercent;
        }

        public decimal MaxDiscountToGiveAmount()
        {
            // Applies the same percent-only rule to the line discount limit, but with its own
            // status code.
            if (LineDiscountMaxAmount <= 0 && LineDiscountMaxPercent > 0)
            {
                throw new LSOmniException(StatusCode.PermissionMaxDiscountPercent, "The line discount limit is a percent");
            }
            return LineDiscountMaxAmount;
        }

        /// <summary>
        /// Returns the percent even when an amount limit is also set; choosing between the two is
        /// left to the caller.
        /// </summary>
        public decimal MaxDiscountToGivePercent()
        {
            return LineDiscountMaxPercent;
        }
    }

    public enum PriceOverridePermission
    {
        Allowed = 0,
        NotAllowed = 1,
        UpOnly = 2,
        DownOnly = 3
    }

    public enum PermissionEntry
    {
        PostSale,
        DiscountOverMaximum,
        DiscountPercentage,
        OverrideDiscountLine,
        MaximumDiscountAmountPerLine,
        OverridePrice,
        XZReportPos,
        TendelDecl,
        FloatEntry
    }
}
