/*
 * Checks that Features reads typed values from its flag list, falling back to a default, and that
 * Staff discount limits given only as a percent throw LSOmniException with the status codes the
 * tests name. Flags builds a Features object from name and value pairs, and each test reads it
 * back through GetFlagBool, GetFlagInt or GetFlagString.
 */
using LSRetail.Omni.Domain.DataModel.Base;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using Xunit;

namespace Presentation.Tests.Domain
{
    public class SetupAndPermissionTests
    {
        /// <summary>
        /// Adds the flags in the given order to a new Features object.
        /// </summary>
        private static Features Flags(params (FeatureFlagName, string)[] flags)
        {
            var features = new Features();
            foreach (var (name, value) in flags)
            {
                features.Flags.Add(new FeatureFlag(name, value));
            }
            return features;
        }

        [Fact]
        public void FlagsGiveTheTerminalsValue()
        {
            Features f = Flags((FeatureFlagName.EmailReceipt, "Yes"), (FeatureFlagName.PaymentsEnabled, "0"),
                (FeatureFlagName.AutologoffSeconds, "30"), (FeatureFlagName.SettingsActivityPin, "1234"));

            Assert.True(f.GetFlagBool(FeatureFlagName.EmailReceipt));
            // "0" reads as false even when the default is true, so a parsable value wins over the
            // default.
            Assert.False(f.GetFlagBool(FeatureFlagName.PaymentsEnabled, true));
            Assert.Equal(30, f.GetFlagInt(FeatureFlagName.AutologoffSeconds, defaultValue: 10));
            Assert.Equal("1234", f.GetFlagString(FeatureFlagName.SettingsActivityPin, ""));
        }

        [Fact]
        public void AbsentOrUnparsableFlagsGiveTheDefault()
        {
            Features f = Flags((FeatureFlagName.LoyaltyShow, "maybe"), (FeatureFlagName.AutologoffSeconds, "soon"));

            // "maybe" cannot be parsed, so the given default true is returned.
            Assert.True(f.GetFlagBool(FeatureFlagName.LoyaltyShow, true));
            // An absent flag with no default argument reads as false.
            Assert.False(f.GetFlagBool(FeatureFlagName.ItemLook));
            // "soon" is not an integer, so the default of 10 is used.
            Assert.Equal(10, f.GetFlagInt(FeatureFlagName.AutologoffSeconds, defaultValue: 10));
            Assert.Equal("", f.GetFlagString(FeatureFlagName.SettingsActivityPin, ""));
        }

        [Fact]
        public void PercentOnlyTotalLimitThrowsTheCodeTheSaleScreenCatches()
        {
            var staff = new Staff { TotalDiscountMaxPercent = 15m };
            // ThrowsAny also accepts derived exception types, while the line-limit test uses
            // Throws and needs exactly LSOmniException.
            LSOmniException e = Assert.ThrowsAny<LSOmniException>(() => staff.MaxTotalDiscountAmount());
            Assert.Equal(StatusCode.TotalDiscountMaximumAmount, e.StatusCode);
        }

        [Fact]
        public void PercentOnlyLineLimitThrowsTheCodeTheItemScreenCatches()
        {
            var staff = new Staff { LineDiscountMaxPercent = 20m };
            LSOmniException e = Assert.Throws<LSOmniException>(() => staff.MaxDiscountToGiveAmount());
            Assert.Equal(StatusCode.PermissionMaxDiscountPercent, e.StatusCode);
            // The percent limit stays readable even though the amount limit throws.
            Assert.Equal(20m, staff.MaxDiscountToGivePercent());
        }
    }
}
