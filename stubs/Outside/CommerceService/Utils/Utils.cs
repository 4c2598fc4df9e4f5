// Stands in for the LS Commerce Service client library (web-service client of the back office):
// the client configuration. The back office is replaced by an in-process one (see Server/BackOffice.cs).
using System;
using LSRetail.Omni.Infrastructure.Data.Omniservice.Base;

namespace LSRetail.Omni.Infrastructure.Data.Omniservice.Utils
{
    public class Utils
    {
        public enum AppType
        {
            POS,
            MobilePOS,
            Inventory,
            Loyalty
        }

        public const int DefaultTimeoutSeconds = 200;

        private static readonly object configLock = new object();

        public static string DeviceId { get; private set; } = string.Empty;
        public static AppType Application { get; private set; } = AppType.POS;
        public static string Url { get; private set; } = string.Empty;
        public static string LsKey { get; private set; } = string.Empty;
        public static int TimeoutSeconds { get; private set; } = DefaultTimeoutSeconds;
        public static string LanguageCode { get; private set; } = "en";

        public static void InitWebService(string deviceId, AppType appType, string url = "", string lsKey = "", int timeOut = DefaultTimeoutSeconds, string languageCode = "en")
        {
            lock (configLock)
            {
                DeviceId = deviceId ?? string.Empty;
                Application = appType;
                Url = url ?? string.Empty;
                LsKey = lsKey ?? string.Empty;
                TimeoutSeconds = timeOut > 0 ? timeOut : DefaultTimeoutSeconds;
                LanguageCode = string.IsNullOrEmpty(languageCode) ? "en" : languageCode;
            }
        }

        public string PingServer()
        {
            new Uri(Url, UriKind.Absolute);
            return new UtilityRepository().Ping(TimeoutSeconds);
        }
    }

    public class SettingsConfig
    {
        public string Url { get; set; }
        public int Timeout { get; set; }
        public string LsKey { get; set; }
        public string StoreId { get; set; }
        public string TerminalId { get; set; }
        public int BatchSize { get; set; }
        public int UpdateFrequency { get; set; }
    }
}
