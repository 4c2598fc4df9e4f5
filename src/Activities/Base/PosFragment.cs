/*
 * Provides a base fragment that tracks network state, receives broadcasts relayed by its
 * PosActivity host and can take scanner input. While resumed, it registers as the host's broadcast
 * observer and, when HasBarcodeScanner is set, subscribes to the scanner. OnPause undoes both
 * steps. Scans and network changes reach subclasses through empty virtual hooks, and errors can be
 * written to a lazily created log service.
 */
using Android.Content;
using Android.Graphics;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using LSRetail.Omni.Domain.DataModel.Pos.Log;
using LSRetail.Omni.Domain.Services.Pos.Log;
using PaymentService;
using Presentation.Utils;
using System;
using Log = LSRetail.Omni.Domain.DataModel.Pos.Log.Log;
using LSPay.Domain.ExternalAccessoryManagement;
using Presentation.Activities.RetailItemSearch;
using Presentation.Activities.RetailScanLookup;

namespace Presentation.Activities.Base
{
    public class PosFragment : Fragment, IBroadcastObserver
    {
        public bool HasBarcodeScanner { get; set; }
        /// <summary>
        /// Defaults to white. The master-detail activity applies this colour to its detail card in
        /// the landscape tablet layout.
        /// </summary>
        public virtual Color TabletBackgroundColor => new Color(ContextCompat.GetColor(Activity, Resource.Color.white));

        private LSRetail.Omni.Domain.Services.Pos.Log.LogService logService;

        public override void OnResume()
        {
            base.OnResume();
            // Reports the current connection state on every resume, so a subclass starts out right
            // even if a change happened while it was paused.
            NetworkChangedAsync(AppData.NetworkManagerGetCurrent(Activity).IsConnected);
            (Activity as PosActivity)?.AddObserver(this);
            if (HasBarcodeScanner)
            {
                AppData.SubscribeToScanner(HandleBarcodeScanned);

                // A RetailItemSearchFragment hosted in RetailScanLookupActivity calls
                // CheckLastBarcode with false; every other combination passes true.
                if (this is RetailItemSearchFragment && Activity is RetailScanLookupActivity)
                    AppData.CheckLastBarcode(false);
                else
                    AppData.CheckLastBarcode(true);
            }
        }

        public override void OnPause()
        {
            // Must mirror OnResume's subscription, so HasBarcodeScanner should not change between
            // resume and pause.
            if (HasBarcodeScanner)
                AppData.UnsubscribeToScanner(HandleBarcodeScanned);
            (Activity as PosActivity)?.RemoveObserver(this);
            base.OnPause();
        }

        public virtual void BroadcastReceived(Intent intent)
        {
            // Only network-status broadcasts are handled here; overriders should call base to keep
            // that behaviour.
            if (intent.Action == "Com.Lsretail.Omni.Pos.NetworkStatusChanged")
            {
                NetworkChangedAsync(AppData.NetworkManagerGetCurrent(Activity).IsConnected);
            }
        }

        public void HandleBarcodeScanned(string code, BarcodeType type)
        {
            // Scanner callbacks are moved onto the UI thread before dispatch. QR codes go to
            // QrCodeScanned and every other type to BarcodeScanned.
            Activity.RunOnUiThread(() =>
            {
                if (type == BarcodeType.QRCode)
                    QrCodeScanned(code);
                else
                    BarcodeScanned(code, type);
            });
        }

        protected virtual void BarcodeScanned(string code, BarcodeType type) { }

        protected virtual void QrCodeScanned(string qrCode) { }

        protected virtual void NetworkChangedAsync(bool isConnected) { }

        /// <summary>
        /// Declared as async void, so callers cannot await it. A failure while saving is swallowed,
        /// and the original exception is logged as a critical error at most once.
        /// </summary>
        protected async void LogError(Exception exception)
        {
            if (logService == null)
            {
                logService = new LSRetail.Omni.Domain.Services.Pos.Log.LogService(new LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Log.LogRepository());
            }
            try
            {
                await logService.SaveAsync(new LSRetail.Omni.Domain.DataModel.Pos.Log.Log { LogType = LogType.Error, LogLevel = LogLevel.Critical, Message = exception.Message, Stacktrace = exception.StackTrace });
            }
            catch (Exception)
            {

            }
        }
    }
}
