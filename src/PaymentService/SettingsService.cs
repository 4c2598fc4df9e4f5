/*
 * Keeps the state for one selected payment service provider: which provider it is, the device
 * manager created for it, the PED connection status and the barcode scanner that manager exposes.
 * The provider name is stored in CrossSettings. GetEaManagement builds the manager lazily from
 * that stored name and caches it. SetPaymentServiceProvider and TerminateConnection call Clear, so
 * the next call rebuilds both the manager and the scanner. Status changes from the manager go
 * through EamOnConnectionStatusChanged, which updates PedConnectionStatus, raises
 * OnConnectionChanged and releases any waiter in GetConnectionStatus. Scanner reads are stored in
 * LastScannedBarcode and LastScannedBarcodeType and forwarded through OnBarcodeScanned.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LSPay.Domain;
using LSPay.Domain.ExternalAccessoryManagement;
using LSPay.Factory.Droid;
using LSRetail.Omni.Domain.DataModel.Base;
using LSRetail.Omni.Domain.DataModel.Pos.Log;
using LSRetail.Omni.Domain.Services.Pos.Log;
using Plugin.Settings;
using Presentation.Utils;

namespace PaymentService
{
    public class SettingsService
    {
        public delegate void BarcodeScannedEventHandler(string code, BarcodeType type);
        public event BarcodeScannedEventHandler OnBarcodeScanned;
        public event EventHandler<ConnectionStatus> OnConnectionChanged;

        private IEAManagement eaManagement;
        private IBarcodeReaderService barcodeScanner;
        private ILogRepository logRepository;
        /// <summary>
        /// Set by StopBarcodeScanner during its one-second delay; StartBarcodeScanner clears it to
        /// cancel the pending power-off.
        /// </summary>
        private bool stoppingScanner;
        /// <summary>
        /// Created by each GetConnectionStatus call; completed with true the first time a Connected
        /// status arrives.
        /// </summary>
        private TaskCompletionSource<bool> connectionTaskCompletionSource;

        #region ConnectionStatus

        public ConnectionStatus PedConnectionStatus { get; set; }

        public bool ConnectionInitialized { get; private set; }

        #endregion

        #region Key Map

        // Misc
        public string LastScannedBarcode { get; set; }
        public BarcodeType LastScannedBarcodeType { get; set; }

        #endregion

        #region Constructor

        public SettingsService(ILogRepository logRepository)
        {
            this.logRepository = logRepository;
            // Stays Unknown until InitConnection or a manager status event sets it.
            PedConnectionStatus = ConnectionStatus.Unknown;
        }

        #endregion

        #region Standard methods

        public void SetPaymentServiceProvider(ExternalAccessoryType type)
        {
            // The enum member name is stored, not its number, and GetPaymentServiceProvider parses
            // it back. Clear follows so a manager built for the previous provider is not reused.
            CrossSettings.Current.AddOrUpdateValue(Constants.SelectedPaymentServiceProviderKey, Enum.GetName(typeof(ExternalAccessoryType), type));
            Clear();
        }

        /// <summary>
        /// When the stored name is missing or does not parse, the default is written back and
        /// returned. For example, an empty setting with the default UNDEFINED stores "UNDEFINED"
        /// and returns UNDEFINED.
        /// </summary>
        public ExternalAccessoryType GetPaymentServiceProvider(
            ExternalAccessoryType defaultPaymentServiceProvider = ExternalAccessoryType.UNDEFINED)
        {
            var pspName = CrossSettings.Current.GetValueOrDefault(Constants.SelectedPaymentServiceProviderKey, string.Empty);

            if (string.IsNullOrEmpty(pspName))
            {
                SetPaymentServiceProvider(defaultPaymentServiceProvider);
                return defaultPaymentServiceProvider;
            }

            ExternalAccessoryType pspEnum;
            if (!Enum.TryParse(pspName, out pspEnum))
            {
                SetPaymentServiceProvider(defaultPaymentServiceProvider);
                return defaultPaymentServiceProvider;
            }

            return pspEnum;
        }

        public IEAManagement GetEaManagement()
        {
            var selectedPsp = GetPaymentServiceProvider(ExternalAccessoryType.UNDEFINED);

            // With no provider selected there is no manager to build, so callers get null.
            if (selectedPsp == ExternalAccessoryType.UNDEFINED)
                return null;

            if (eaManagement == null)
            {
                // The manager is cached until Clear runs, so later calls return the same instance
                // with its event subscriptions.
                eaManagement = PluginFactory.GetPluginFactory().GetEAM(selectedPsp, "Android");
                eaManagement.SetLogService(new LogService(logRepository));
            }

            return eaManagement;
        }

        public List<Setting> GetPaymentProviderSettings()
        {
            if (GetPaymentServiceProvider(ExternalAccessoryType.UNDEFINED) == ExternalAccessoryType.UNDEFINED)
                return null;

            // Returns null only when no provider is selected; otherwise the list comes from the
            // manager's own settings service.
            return GetEaManagement().GetSettingsService().GetAllSettings();
        }

        public void SetPaymentProviderSetting(SettingType key, object value)
        {
            // A provider must be selected, because with UNDEFINED GetEaManagement returns null.
            GetEaManagement().GetSettingsService().UpdateValue(key, value);
        }

        #endregion


        #region Pair

        public event EventHandler<string> PairEvent;

        private void OnPairingCodeCreated(string message)
        {
            PairEvent?.Invoke(this, message);
        }

        /// <summary>
        /// Only managers that implement IPairOnTerminal are paired. Any other manager, and any
        /// exception, yields false.
        /// </summary>
        public async Task<bool> PairDeviceAsync()
        {
            var result = false;
            var eaManagement = GetEaManagement();

            if (eaManagement is IPair pair)
            {
                if (pair is IPairOnTerminal pairTID)
                {
                    try
                    {
                        // Pairing codes from the terminal are relayed through PairEvent only while
                        // this call is running. The finally block detaches the handler, so
                        // repeated calls never leave duplicate handlers.
                        pairTID.PairingCodeCreated += OnPairingCodeCreated;
                        result = await pairTID.PairDeviceAsync();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        pairTID.PairingCodeCreated -= OnPairingCodeCreated;
                    }
                }

            }

            return result;
        }

        /// <summary>
        /// Mirrors PairDeviceAsync, including the PairingCodeCreated relay, but calls
        /// UnpairDeviceAsync instead.
        /// </summary>
        public async Task<bool> UnpairDeviceAsync()
        {
            var eaManagement = GetEaManagement();
            var result = false;

            if (eaManagement is IPair pair)
            {
                if (pair is IPairOnTerminal pairTID)
                {
                    try
                    {
                        pairTID.PairingCodeCreated += OnPairingCodeCreated;
                        result = await pairTID.UnpairDeviceAsync();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        pairTID.PairingCodeCreated -= OnPairingCodeCreated;
                    }
                }

            }

            return result;
        }

        #endregion

        #region EFT+PED Functions

        /// <summary>
        /// A one-off probe. When the device is not already Connected, it initialises a connection,
        /// waits for a Connected event, reads the status and then tears the connection down again.
        /// </summary>
        public async Task<ConnectionStatus> GetConnectionStatus()
        {
            if (PedConnectionStatus == ConnectionStatus.Connected)
            {
                return PedConnectionStatus;
            }

            connectionTaskCompletionSource = new TaskCompletionSource<bool>();

            GetEaManagement();

            await InitConnection();

            try
            {
                // If the wait ends through TimeoutAfter rather than a Connected event, the
                // exception is swallowed and the current, non-Connected status is reported.
                await connectionTaskCompletionSource.Task.TimeoutAfter(5000);
            }
            catch (Exception)
            {
            }

            // The status is read before TerminateConnection, because that call resets
            // PedConnectionStatus to None.
            var connectionStatus = PedConnectionStatus;

            await TerminateConnection();

            return connectionStatus;
        }

        public async Task InitConnection()
        {
            var eam = GetEaManagement();

            if (eam == null)
                return;

            try
            {
                // First register to STATUS events, then call INIT
                eam.ConnectionStatusChanged += EamOnConnectionStatusChanged;
                // Subscribing before InitAsync makes sure status changes raised during
                // initialisation are not missed.
                await eam.InitAsync();
                var statusConnection = await eam.GetConnectionStatusAsync();

                // The polled status is passed through the event handler so that
                // PedConnectionStatus, OnConnectionChanged and a pending GetConnectionStatus wait
                // see it even if the manager raised no event.
                EamOnConnectionStatusChanged(statusConnection);

                ConnectionInitialized = true;
            }
            catch (Exception e)
            {
                // On failure the error is logged and ConnectionInitialized keeps its earlier
                // value.
                Logger.Log(LogLevel.Error, e.Message);
            }
        }

        public async Task TerminateConnection()
        {
            var eam = GetEaManagement();

            try
            {
                await eam.TerminateAsync();
                // If TerminateAsync throws, these two steps are skipped, but the flag reset and
                // Clear below still run.
                eam.ConnectionStatusChanged -= EamOnConnectionStatusChanged;
                EamOnConnectionStatusChanged(ConnectionStatus.None);
            }
            catch (Exception)
            {
                //do nothing
            }

            ConnectionInitialized = false;

            Clear();
        }

        /// <summary>
        /// TrySetResult tolerates repeated Connected events after the source has already completed.
        /// </summary>
        private void EamOnConnectionStatusChanged(ConnectionStatus connectionStatus)
        {
            PedConnectionStatus = connectionStatus;

            OnConnectionChanged?.Invoke(this, connectionStatus);

            if (connectionTaskCompletionSource != null && PedConnectionStatus == ConnectionStatus.Connected)
            {
                connectionTaskCompletionSource.TrySetResult(true);
            }

        }

        #endregion

        #region Barcode scanner

        /// <summary>
        /// Detaching BarcodeRead stops a discarded scanner from still feeding OnBarcodeScanned.
        /// </summary>
        private void Clear()
        {
            eaManagement = null;

            if (barcodeScanner != null)
            {
                barcodeScanner.BarcodeRead -= BarcodeScannerOnBarcodeRead;
                barcodeScanner = null;
            }
        }

        public IBarcodeReaderService GetBarcodeScanner()
        {
            if (barcodeScanner == null)
            {
                try
                {
                    // The scanner exists only when the manager implements IBarcodeReader.
                    // Otherwise, or on any exception, null is returned and creation is tried again
                    // on the next call.
                    if (GetEaManagement() is IBarcodeReader)
                    {
                        barcodeScanner = ((IBarcodeReader) GetEaManagement()).GetBarcodeReaderService();
                        barcodeScanner.BarcodeRead += BarcodeScannerOnBarcodeRead;
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            return barcodeScanner;
        }

        /// <summary>
        /// Works with StopBarcodeScanner as a debounce. When Start is called within Stop's
        /// one-second delay, the stop is cancelled and the scanner, still powered, is not powered
        /// on again.
        /// </summary>
        public async Task<bool> StartBarcodeScanner()
        {
            if (stoppingScanner)
            {
                stoppingScanner = false;
                return true;
            }

            var scanner = GetBarcodeScanner();

            if (scanner != null)
            {
                try
                {
                    // PowerOn runs on a worker thread so that a slow device call does not block
                    // the caller's thread. A failure is reported as false.
                    await Task.Run(() =>
                    {
                        scanner.PowerOn();
                    });
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// An async void method, so callers cannot await it. The power-off happens one second
        /// later, and only if no StartBarcodeScanner call cleared the flag in the meantime.
        /// </summary>
        public async void StopBarcodeScanner()
        {
            stoppingScanner = true;

            await Task.Delay(1000);

            if (stoppingScanner)
            {
                stoppingScanner = false;

                try
                {
                    await Task.Run(() =>
                    {
                        var scanner = GetBarcodeScanner();
                        scanner?.PowerOff();
                    });
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        private void BarcodeScannerOnBarcodeRead(string code, BarcodeType type)
        {
            LastScannedBarcode = code;
            LastScannedBarcodeType = type;

            OnBarcodeScanned?.Invoke(code, type);
        }

        #endregion
    }
}
