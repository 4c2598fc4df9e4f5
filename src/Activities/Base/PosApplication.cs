/*
 * Application-wide state for the POS app. Four System.Timers timers drive auto-logoff, periodic
 * replication, server pings and retrying offline transactions, and global handlers log exceptions
 * nothing else catches. Activities start and stop the timers through the public methods. Timer
 * callbacks run on thread-pool threads and reach the UI only through broadcasts such as Logoff and
 * the Replication actions, which PosActivity handles. Replicate uses a lock around
 * AppData.IsReplicating so runs do not overlap, runs the replicator off the UI thread while
 * polling its status, and reloads the terminal afterwards.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DataImport;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Terminals;
using LSRetail.Omni.Domain.DataModel.Base;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Pos.Log;
using LSRetail.Omni.Infrastructure.Data.Omniservice.Base;
using Presentation.Models;
using Presentation.Utils;
using Infrastructure.Replication;
using static Presentation.Utils.Utils;
using Logger = Presentation.Utils.Logger;
using System.Timers;
using LSRetail.Omni.Infrastructure.Data.OmniService.Pos.Services;
using Android.Runtime;

namespace Presentation.Activities.Base
{
    [Application]
    public class PosApplication : Android.App.Application
    {
        /// <summary>
        /// Its countdown is restarted by ScreenTouched and stopped by Logoff.
        /// </summary>
        private Timer autoLogoffTimer;
        private Timer replicationTimer;
        private Timer pingTimer;
        private Timer offlineTimer;
        /// <summary>
        /// Keeps StartOfflineTimer from attaching OfflineTimerOnElapsed a second time before
        /// StopOfflineTimer has run.
        /// </summary>
        private bool offlineTimerSet;
        private readonly object replicationLock = new object();
        private UtilityRepository utilityRepository;
        private TransactionModel transactionModel;

        /// <summary>
        /// Constructor the runtime uses when wrapping an existing Java object. Both constructors
        /// call Init, so the timers exist before any method is used.
        /// </summary>
        protected PosApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init();
        }
        public PosApplication() 
        {
            Init();
        }

        private void Init()
        {
            autoLogoffTimer = new Timer();
            replicationTimer = new Timer();
            pingTimer = new Timer();
            offlineTimer = new Timer();
            utilityRepository = new UtilityRepository();
            transactionModel = new TransactionModel(this);
        }

        public void Login(int autologoffTimeout)
        {
            // A timeout of 0 disables auto-logoff. Otherwise the value is treated as minutes, so 5
            // gives a 300000 ms interval.
            if (autologoffTimeout == 0)
            {
                return;
            }
            autoLogoffTimer.Interval = autologoffTimeout * 1000 * 60;
            autoLogoffTimer.Elapsed += AutoLogoffTimerOnElapsed;
            autoLogoffTimer.Start();
        }

        public void Logoff()
        {
            autoLogoffTimer.Elapsed -= AutoLogoffTimerOnElapsed;
            autoLogoffTimer.Stop();
        }

        public void StartReplicationTimer()
        {
            // UpdateFrequency is in minutes, and 0 or an unset value disables periodic
            // replication. For example, 15 gives a 900000 ms interval.
            int timeout = PreferenceUtils.GetInt(this, "UpdateFrequency", 0);
            if (timeout == 0)
            {
                return;
            }
            replicationTimer.Interval = timeout * 1000 * 60;
            replicationTimer.Elapsed += ReplicationTimerOnElapsed;
            replicationTimer.Start();
        }

        public void StartPingTimer()
        {
            // Pings the server every 8 seconds until StopPingTimer is called.
            pingTimer.Interval = 8 * 1000;
            pingTimer.Elapsed += PingTimerOnElapsed;
            pingTimer.Start();
        }

        public void StopPingTimer()
        {
            pingTimer.Elapsed -= PingTimerOnElapsed;
            pingTimer.Stop();
        }

        public void StartOfflineTimer()
        {
            if (offlineTimerSet)
            {
                return;
            }
            offlineTimerSet = true;
            offlineTimer.Interval = 60 * 1000;
            offlineTimer.Elapsed += OfflineTimerOnElapsed;
            offlineTimer.Start();
        }

        public void StopOfflineTimer()
        {
            // Clearing offlineTimerSet lets the next StartOfflineTimer attach the handler again.
            offlineTimer.Elapsed -= OfflineTimerOnElapsed;
            offlineTimer.Stop();
            offlineTimerSet = false;
        }

        private async void ReplicationTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // Runs a full replication until a run has succeeded once, and incremental runs after
            // that.
            await Replicate(!PreferenceUtils.GetBool(Android.App.Application.Context, "FullReplicationDone", false));
        }

        public async void StartReplication(bool fullReplication)
        {
            await Replicate(fullReplication);
        }

        public async Task Replicate(bool fullReplication)
        {
            // Checking and setting the flag under one lock means that of two concurrent callers,
            // only one proceeds and the other returns at once.
            lock (replicationLock)
            {
                if (AppData.IsReplicating)
                {
                    return;
                }

                AppData.IsReplicating = true;
            }
            BroadcastUtils.SendBroadcast(Android.App.Application.Context, BroadcastUtils.ReplicationStarted);

            // Not awaited, so the status polling runs alongside the replication below.
            CheckDBStatus();

            var replicator = new Main("");
            var storeId = PreferenceUtils.GetString(this, "StoreId", "");
            var terminalId = PreferenceUtils.GetString(this, "TerminalId", "");
            var batchSize = PreferenceUtils.GetInt(this, "BatchSize", 0);
            var appId = PreferenceUtils.GetString(this, "ReplicationGuid", "");
            Exception replicationError = null;

            await Task.Run(() =>
            {
                try
                {
                    replicator.ReplicateAll(appId, storeId, terminalId, fullReplication, batchSize, null);
                    AppData.Terminal = new TerminalRepository().GetTerminal(terminalId);
                    // Set only after ReplicateAll returns without throwing, which switches later
                    // timer runs to incremental.
                    PreferenceUtils.SetBool(Android.App.Application.Context, "FullReplicationDone", true);
                }
                catch (Exception ex)
                {
                    // The exception is captured instead of thrown, so the end broadcast, the flag
                    // reset and the terminal reload below still happen.
                    replicationError = ex;
                }
            });
            LoadTerminal();

            BroadcastUtils.SendBroadcast(Android.App.Application.Context, BroadcastUtils.ReplicationEnded);
            // Clearing the flag also ends the CheckDBStatus polling loop and lets the next
            // Replicate call run.
            AppData.IsReplicating = false;
            if (replicationError != null)
            {
                // The innermost exception is logged and shown. A timeout status code from the
                // service selects the timeout message instead of the general one.
                replicationError = BaseModel.GetInnerException(replicationError);

                BaseModel.LogException(replicationError);

                string message = GetString(Resource.String.replication_failed_general);
                if ((replicationError is LSOmniException) && ((replicationError as LSOmniException).StatusCode == StatusCode.Timeout))
                {
                    message = GetString(Resource.String.replication_failed_timout);
                }
                SendBroadcast(BroadcastUtils.ReplicationError, message);
            }
        }
        private void LoadTerminal()
        {
            var terminal = PreferenceUtils.GetString(Android.App.Application.Context, "TerminalId", "");
            var model = new TerminalModel(this);
            AppData.Terminal = model.GetTerminal(terminal);
        }

        /// <summary>
        /// Every 500 ms while a replication runs, it reads the last updating table status and
        /// broadcasts it. The status is also stored in LastReplicationMessage so an activity
        /// resumed later can show it.
        /// </summary>
        private async void CheckDBStatus()
        {
            await Task.Run(async () =>
            {
                var lastTableStatus = new ReplicationStatusRepository().GetLastUpdatingTableStatus();
                if (!string.IsNullOrEmpty(lastTableStatus))
                {
                    AppData.LastReplicationMessage = lastTableStatus;
                    SendBroadcast(BroadcastUtils.ReplicationStatusUpdated, lastTableStatus);
                }
                await Task.Delay(500);
                if (AppData.IsReplicating)
                {
                    CheckDBStatus();
                }
            });
        }

        private void SendBroadcast(string action, string message)
        {
            // Logs the message and then broadcasts it as the extra that PosActivity reads.
            LogUtils.Log(message);
            BroadcastUtils.SendBroadcast(Android.App.Application.Context, action, message);
        }

        private async void AutoLogoffTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // An open transaction is saved locally and cleared before the Logoff broadcast, so it
            // survives the switch to the home screen.
            if (AppData.Transaction != null)
            {
                await transactionModel.SaveLocalRetailTransaction();
                AppData.Transaction = null;
            }
            BroadcastUtils.SendBroadcast(this, BroadcastUtils.Logoff);
        }

        private void PingTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            try
            {
                var response = utilityRepository.Ping(3);
                // Only a non-empty reply marks the server connection as up; failures are ignored,
                // so this timer never marks the app offline.
                if (!string.IsNullOrEmpty(response))
                {
                    AppData.NetworkManagerGetCurrent(Android.App.Application.Context)
                        .SetConnectionStatus(true, NetworkChangeSource.ServerConnection);
                }
            }
            catch (Exception)
            {
            }
        }

        protected async void OfflineTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first means a slow post is not overlapped by the next tick. The finally
            // block restarts the timer, so retries continue after a failure.
            StopOfflineTimer();
            try
            {
                await transactionModel.PostOfflineTransactionsRemotely(true);
            }
            catch (Exception ex)
            {
                transactionModel.LogError(ex, "");
            }
            finally
            {
                StartOfflineTimer();
            }
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // Registered once for the process lifetime and removed in OnTerminate; each handler
            // only logs.
            AndroidEnvironment.UnhandledExceptionRaiser += Android_UnhandledExceptionHandler;
            AppDomain.CurrentDomain.UnhandledException += HandleExceptions;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
        }

        public override void OnTerminate()
        {
            AndroidEnvironment.UnhandledExceptionRaiser -= Android_UnhandledExceptionHandler;
            AppDomain.CurrentDomain.UnhandledException -= HandleExceptions;
            TaskScheduler.UnobservedTaskException -= TaskScheduler_UnobservedTaskException;
            base.OnTerminate();
        }

        public override async void OnTrimMemory(TrimMemory level)
        {
            try
            {
                if (AppData.Transaction != null)
                {
                    // The transaction is saved only at the UiHidden level, when the app's UI has
                    // gone to the background. Errors are logged, and the base call in finally runs
                    // in every case.
                    if (level == TrimMemory.UiHidden)
                    {
                        await transactionModel.SaveLocalRetailTransaction();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, ex);
            }
            finally
            {
                base.OnTrimMemory(level);
            }
        }

        public void ScreenTouched()
        {
            // Stop followed by Start resets the countdown. Before Login, or after Logoff, the
            // timer is disabled and touches do nothing.
            if (autoLogoffTimer.Enabled)
            {
                autoLogoffTimer.Stop();
                autoLogoffTimer.Start();
            }
        }

        private void Android_UnhandledExceptionHandler(object sender, RaiseThrowableEventArgs e)
        {
            Logger.Log(LogLevel.Error, e.Exception);
        }

        private void HandleExceptions(object sender, UnhandledExceptionEventArgs e)
        {
            Logger.Log(LogLevel.Error, (Exception)e.ExceptionObject);
        }

        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            Logger.Log(LogLevel.Error, e.Exception);
        }
    }
}
