// Stand-in for the LS Pay library (LSPay.Domain.ExternalAccessoryManagement): the external accessory
// (payment terminal) the app connects to, its settings, pairing, barcode reader and printer capability.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LSPay.Domain.EFT;

namespace LSPay.Domain.ExternalAccessoryManagement
{
    public interface IEAManagement
    {
        event Action<ConnectionStatus> ConnectionStatusChanged;

        void SetLogService(ILogService logService);
        IEASettingsService GetSettingsService();
        IEFT GetEFT();
        Task InitAsync();
        Task<ConnectionStatus> GetConnectionStatusAsync();
        Task TerminateAsync();
    }

    public interface IEASettingsService
    {
        List<Setting> GetAllSettings();
        void UpdateValue(SettingType key, object value);
    }

    public interface IBarcodeReader
    {
        IBarcodeReaderService GetBarcodeReaderService();
    }

    public interface IBarcodeReaderService
    {
        event Action<string, BarcodeType> BarcodeRead;

        void PowerOn();
        void PowerOff();
        bool OverrideScanEvent();
    }

    public interface IPair
    {
    }

    public interface IPairOnTerminal : IPair
    {
        event Action<string> PairingCodeCreated;

        Task<bool> PairDeviceAsync();
        Task<bool> UnpairDeviceAsync();
    }

    /// Marker: the accessory can print (the app then offers the terminal's printer).
    public interface IPrinter
    {
    }

    public class Setting
    {
        public SettingType Key { get; set; }
        public string Description { get; set; }
        public DataType Type { get; set; }
        public object Value { get; set; }
        public bool IsReadOnly { get; set; }
        public bool SensitiveData { get; set; }
    }

    public enum SettingType
    {
        TerminalId = 1,
        IpAddress = 2,
        Port = 3,
        Password = 4,
        PrintOnTerminal = 5,
        SoftwareVersion = 6
    }

    public enum DataType
    {
        String,
        Int,
        Float,
        Bool,
        DateTime
    }

    public enum ConnectionStatus
    {
        Unknown,
        None,
        Connected
    }

    public enum BarcodeType
    {
        Standard = 0,
        QRCode = 1,
        QRcode = 1,
        EAN13 = 2,
        Manual = 3
    }

    public class EAException : Exception
    {
        public enum EAErrorCode
        {
            EA_EXCEPTION,
            UNKNOWN,
            LostConnection,
            NotSpecified,
            D_BROKEN_PIPE,
            Error_DevicePowerOff,
            Error_DeviceTimeout,
            Error_CardBlocked,
            Error_HardwareIntegrationFailure,
            ErrorConnectionFailed,
            Error_Could_Not_Connect,
            Error_InvalidServerResponse,
            Error_ManualCardNotSupported,
            Error_CardTypeNotSupported,
            Error_EMVDeniedByIssuerOrCard,
            Error_WrongPINOrCardRemoved,
            Error_EMVRemoveAppAndReTap,
            Error_WrongCredentials
        }

        public EAException(EAErrorCode errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public EAErrorCode ErrorCode { get; }
    }
}
