/*
 * Reads typed settings from a list of name/value flags. Each getter looks the name up through
 * GetValue and returns the caller's default when no flag matches or the text does not parse.
 * GetValue copes with a null Flags list and with duplicate names.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace LSRetail.Omni.Domain.DataModel.Base.Setup
{
    // The terminal's feature flags; an absent or unparsable flag gives the caller's default.
    public class Features
    {
        public Features()
        {
            Flags = new List<FeatureFlag>();
        }

        public List<FeatureFlag> Flags { get; set; }

        public bool GetFlagBool(FeatureFlagName name, bool defaultValue = false)
        {
            string value = GetValue(name);
            if (value == null)
            {
                return defaultValue;
            }
            // Case and surrounding spaces are ignored, so " YES " gives true; any other text, such
            // as "2" or "on", gives defaultValue.
            switch (value.Trim().ToLowerInvariant())
            {
                case "true":
                case "yes":
                case "1":
                    return true;
                case "false":
                case "no":
                case "0":
                    return false;
                default:
                    return defaultValue;
            }
        }

        public int GetFlagInt(FeatureFlagName name, int defaultValue)
        {
            string value = GetValue(name);
            // With the invariant culture, "42" and " -7 " parse, while "1,000", "3.5" or a null
            // value give defaultValue.
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result) ? result : defaultValue;
        }

        public string GetFlagString(FeatureFlagName name, string defaultValue)
        {
            return GetValue(name) ?? defaultValue;
        }

        private string GetValue(FeatureFlagName name)
        {
            // For duplicate names the last entry wins, e.g. (ItemLook,"0") then (ItemLook,"1")
            // reads as "1". Returns null when Flags is null, nothing matches or the match has a
            // null Value.
            return Flags?.LastOrDefault(x => x.Name == name)?.Value;
        }
    }

    public class FeatureFlag
    {
        public FeatureFlag()
        {
        }

        public FeatureFlag(FeatureFlagName name, string value)
        {
            Name = name;
            Value = value;
        }

        public FeatureFlagName Name { get; set; }
        public string Value { get; set; }
    }

    public enum FeatureFlagName
    {
        AutologoffSeconds,
        EmailReceipt,
        LoyaltyPointsQuery,
        LoyaltyShow,
        ItemLook,
        InventoryViewPos,
        PaymentsEnabled,
        SettingsActivityInventory,
        SettingsActivityPin
    }
}
