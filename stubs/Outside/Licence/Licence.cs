// Stand-in for the LS Omni licence library (LSRetail.Omni.Licence). The licence server is not
// reachable here and this stand-in always answers as it would for a device it has never activated:
// not activated, and the trial is not valid (0 days left). Nothing passes the check.
using System;
using System.Security.Cryptography;
using System.Text;

namespace LSRetail.Omni.Licence
{
    public static class ServerLicence
    {
        public enum LicenceStatus
        {
            NotActivated,
            Activated,
            Expired,
            Blocked
        }

        public static LicenceStatus IsValidLicense(string uniqueDeviceId)
        {
            return LicenceStatus.NotActivated;
        }
    }

    public static class TrialLicence
    {
        public static bool IsValidTrialLicense()
        {
            return false;
        }

        public static int TrialPeriodDaysLeft()
        {
            return 0;
        }
    }

    public static class Encryption
    {
        // Deterministic: the same text always gives the same id (registration and licence check use it).
        public static string Encrypt(string text)
        {
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(text ?? string.Empty));
            return Convert.ToBase64String(hash);
        }
    }
}
