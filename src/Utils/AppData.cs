/*
 * Holds process-wide state in static members: the current transaction, terminal, printer and
 * replication flags. It also lazily creates single instances of the payment settings service and
 * the network manager. The terminal is loaded on demand from the id saved in preferences and
 * cached once found. Barcode scans are fanned out to subscribed handlers, and a scan that arrives
 * with no subscriber is kept so a later CheckLastBarcode can deliver it. One lock guards the
 * subscriber list, the kept barcode and the lazy instances, while the plain properties are read
 * and written without it.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Infrastructure.Devices.Printer.Base;
using LSPay.Domain.ExternalAccessoryManagement;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Log;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Terminals;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Base.Setup.SpecialCase;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.Services.Pos.Terminals;

namespace Presentation.Utils
{
    public static class AppData
    {
        private static readonly object locker = new object();
        private static readonly List<Action<string, BarcodeType>> scannerSubscribers = new List<Action<string, BarcodeType>>();
        private static string lastBarcode;
        private static BarcodeType lastBarcodeType;
        private static NetworkManager networkManager;
        private static PaymentService.SettingsService settingsService;

        public static RetailTransaction Transaction { get; set; }
        public static Terminal Terminal { get; set; }
        public static object ActivityData { get; set; }
        public static BasePrinter Printer { get; set; }
        public static bool IsReplicating { get; set; }
        public static string LastReplicationMessage { get; set; }
        public static bool InitialReplicationDone { get; set; }

        public static PaymentService.SettingsService SettingsService
        {
            get
            {
                lock (locker)
                {
                    if (settingsService == null)
                    {
                        settingsService = new PaymentService.SettingsService(new LogRepository());
                    }
                    return settingsService;
                }
            }
        }

        public static Terminal TerminalGetCurrent(Context context)
        {
            // Only a null cache triggers a load, so a failed load is tried again on each call.
            // Once a terminal is cached, it is not reloaded here.
            if (Terminal == null)
            {
                try
                {
                    var terminalId = Utils.PreferenceUtils.GetString(context ?? Android.App.Application.Context, Utils.PreferenceUtils.TerminalId);
                    if (!string.IsNullOrEmpty(terminalId))
                    {
                        var terminal = new TerminalService().GetTerminal(new TerminalRepository(), terminalId);
                        // An UnknownTerminal is not cached, so the method returns null for it.
                        if (terminal != null && !(terminal is UnknownTerminal))
                        {
                            Terminal = terminal;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A load error is only logged, and the still-null cache is returned.
                    Utils.LogUtils.Log(ex.Message);
                }
            }
            return Terminal;
        }

        public static NetworkManager NetworkManagerGetCurrent(Context context)
        {
            lock (locker)
            {
                if (networkManager == null)
                {
                    networkManager = new NetworkManager();
                }
                return networkManager;
            }
        }

        public static void SubscribeToPedConnection(EventHandler<ConnectionStatus> handler)
        {
            SettingsService.OnConnectionChanged += handler;
        }

        public static void UnsubscribeToPedConnection(EventHandler<ConnectionStatus> handler)
        {
            SettingsService.OnConnectionChanged -= handler;
        }

        #region Barcode scanner

        public static void SubscribeToScanner(Action<string, BarcodeType> handler)
        {
            lock (locker)
            {
                scannerSubscribers.Add(handler);
            }
        }

        public static void UnsubscribeToScanner(Action<string, BarcodeType> handler)
        {
            lock (locker)
            {
                scannerSubscribers.Remove(handler);
            }
        }

        public static void ReportBarcodeScanned(string code, BarcodeType type, bool useBeep)
        {
            List<Action<string, BarcodeType>> subscribers;
            lock (locker)
            {
                // Handlers run on this copy outside the lock, so one may subscribe or unsubscribe
                // during delivery without changing the list being walked.
                subscribers = new List<Action<string, BarcodeType>>(scannerSubscribers);
                // A scan with no listener is kept. For example, a code scanned before a screen
                // subscribes reaches that screen once when it calls CheckLastBarcode(true). A scan
                // that does reach listeners does not replace a code already kept.
                if (subscribers.Count == 0)
                {
                    lastBarcode = code;
                    lastBarcodeType = type;
                }
            }
            // Here useBeep only adds a debug log line.
            if (useBeep)
            {
                Utils.LogUtils.Log("Barcode scanned: " + code);
            }
            subscribers.ForEach(x => x(code, type));
        }

        public static void CheckLastBarcode(bool clear)
        {
            string code;
            BarcodeType type;
            List<Action<string, BarcodeType>> subscribers;
            lock (locker)
            {
                code = lastBarcode;
                type = lastBarcodeType;
                if (clear)
                {
                    lastBarcode = null;
                }
                subscribers = new List<Action<string, BarcodeType>>(scannerSubscribers);
            }
            // With clear false the kept code stays, so each later call delivers it again. A null
            // or empty code delivers nothing.
            if (!string.IsNullOrEmpty(code))
            {
                subscribers.ForEach(x => x(code, type));
            }
        }

        #endregion

        /// <summary>
        /// Terminal, the lazy instances and the scanner subscribers are left as they are.
        /// </summary>
        public static void Clear()
        {
            lock (locker)
            {
                lastBarcode = null;
            }
            Transaction = null;
            ActivityData = null;
            Printer = null;
        }
    }
}
