/*
 * Base Android activity for the POS screens. It picks layout and orientation from the UseLandscape
 * preference, keeps a connection-status banner and a replication banner in step with app state,
 * and passes system broadcasts to registered observers. One BroadcastReceiver is built in
 * OnCreate, registered in OnResume and unregistered in OnPause, and the activity adds itself as an
 * observer for the same span, so BroadcastReceived runs only while it is in the foreground.
 * Barcodes arrive either through the SettingsService scan event or through scanner wedge intents,
 * and both paths end in AppData.ReportBarcodeScanned. Session timers live on PosApplication; this
 * class forwards calls to it and reports touches.
 */
using System;
using Java.Lang;
using LSRetail.Omni.Domain.DataModel.Pos.Log;
using LSPay.Domain.ExternalAccessoryManagement;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using Presentation.Dialogs;
using Presentation.Models;
using Presentation.Utils;
using static Presentation.Utils.Utils;
using Fragment = AndroidX.Fragment.App.Fragment;
using Logger = Presentation.Utils.Logger;
using Receiver = Presentation.Utils.Receiver;
using Resource = Presentation.Resource;

namespace Presentation.Activities.Base
{
    /// <summary>
    /// Subclasses opt into features through the protected flags. Keep each flag unchanged between
    /// OnResume and OnPause, because both read them to decide what to subscribe, start, undo and
    /// stop.
    /// </summary>
    public class PosActivity : AndroidX.AppCompat.App.AppCompatActivity, IBroadcastObserver
    {
        /// <summary>
        /// Created once in OnCreate around AlertObservers, so UnregisterReceiver in OnPause gets
        /// the same instance that RegisterReceiver got in OnResume.
        /// </summary>
        private BroadcastReceiver receiver;

        /// <summary>
        /// Fan-out list for received intents. The list allows duplicates, so an observer added
        /// twice is called twice and needs two removals.
        /// </summary>
        private readonly List<IBroadcastObserver> observers = new List<IBroadcastObserver>();
        /// <summary>
        /// When true, OnWindowFocusChanged pulls the task back to the front whenever the window
        /// loses focus.
        /// </summary>
        protected bool KeepAppOpen { get; set; }
        /// <summary>
        /// Read in OnResume and OnPause to hook the scan event and start or stop the scanner, and
        /// in ConnectionStatusChanged to restart scanning on reconnect.
        /// </summary>
        protected bool HasBarcodeScanner { get; set; }
        /// <summary>
        /// Only gates CheckConnectionStatus; without it no connection is opened here even when the
        /// PED is not connected.
        /// </summary>
        protected bool HasPED { get; set; }
        /// <summary>
        /// Controls both the PED connection subscription and whether the PED part of the status bar
        /// can show.
        /// </summary>
        protected bool HasConnectionBanner { get; set; }
        /// <summary>
        /// Set to false to ignore the Logoff broadcast that the auto-logoff timer sends.
        /// </summary>
        protected bool AllowAutoLogoff { get; set; } = true;
        /// <summary>
        /// Container id in both base layouts. It receives the action-bar elevation in OnCreate and
        /// the card tint in OnAttachFragment.
        /// </summary>
        protected int ContentId => Resource.Id.reg_content;
        /// <summary>
        /// A resource id for the window background. 0 means the theme background is left as is.
        /// </summary>
        protected virtual int WindowBackgroundColor => 0;

        private TextView actionBarMessage;
        private View replicationView;
        private TextView replicationTextView;

        /// <summary>
        /// Read from a boolean resource, so the value follows the resource qualifiers of the
        /// current configuration.
        /// </summary>
        public virtual bool IsTablet => Resources.GetBoolean(Resource.Boolean.TabletValue);

        protected override void OnCreate(Bundle bundle)
        {
            // The logger is initialised before anything else so the OnCreate log line below can be
            // written.
            Logger.Init(this);
            Logger.Log(LogLevel.Debug, GetType().Name + ":OnCreate");

            SetStartingOrientation();
            // Lets AppCompat inflate vector drawables from resources on API levels without native
            // vector support.
            AndroidX.AppCompat.App.AppCompatDelegate.CompatVectorFromResourcesEnabled = true;
            base.OnCreate(bundle);
            // Override only when a subclass supplies a colour; with the default of 0 the theme
            // background stays.
            if (WindowBackgroundColor != 0)
            {
                Window.SetBackgroundDrawableResource(WindowBackgroundColor);
            }
            LocaleUtils.OnCreate(this);
            // Every intent the receiver gets is handed to AlertObservers, which relays it to each
            // observer in the list.
            receiver = new Receiver(AlertObservers);
            // Must run before the FindViewById calls below, which depend on the inflated layout.
            SetContentView();

            // Either view may be missing from a layout; later code checks replicationView and
            // replicationTextView for null before use.
            replicationView = FindViewById(Resource.Id.reg_replicationlayout);
            replicationTextView = FindViewById<TextView>(Resource.Id.reg_replicationtext);

            var actionBarTopShadow = FindViewById(Resource.Id.action_bar_shadow_top);
            var actionBarBottomShadow = FindViewById(Resource.Id.action_bar_shadow_bottom);
            // When the layout has shadow views and an action bar, the bar's elevation moves onto
            // the two shadows and the content, and the bar itself is set to 0.
            if (actionBarTopShadow != null && actionBarBottomShadow != null && SupportActionBar != null)
            {
                ViewCompat.SetElevation(actionBarTopShadow, SupportActionBar.Elevation);
                ViewCompat.SetElevation(actionBarBottomShadow, SupportActionBar.Elevation);
                ViewCompat.SetElevation(FindViewById(ContentId), SupportActionBar.Elevation);
                SupportActionBar.Elevation = 0;
            }
        }

        /// <summary>
        /// The landscape layout needs both a tablet and UseLandscape. On a phone with UseLandscape
        /// set, Activity_Base is used while SetStartingOrientation still requests landscape.
        /// </summary>
        protected virtual void SetContentView()
        {
            if (IsTablet && PreferenceUtils.GetBool(this, "UseLandscape", false))
            {
                SetContentView(Resource.Layout.Activity_Base_Landscape);
            }
            else
            {
                SetContentView(Resource.Layout.Activity_Base);
            }
        }

        public override void OnAttachFragment(Fragment fragment)
        {
            base.OnAttachFragment(fragment);
            // Only in the tablet landscape layout, where the content container is a CardView, does
            // the card take the attached PosFragment's TabletBackgroundColor.
            if (IsTablet && fragment is PosFragment && PreferenceUtils.GetBool(this, "UseLandscape", false))
            {
                var container = FindViewById<AndroidX.CardView.Widget.CardView>(ContentId);
                // The null-conditional skips tinting when the content view is not a CardView or is
                // absent.
                container?.SetCardBackgroundColor((int)(fragment as PosFragment).TabletBackgroundColor);
            }
        }

        protected virtual void SetStartingOrientation()
        {
            if (PreferenceUtils.GetBool(this, "UseLandscape", false))
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
            }
            else
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
        }

        protected override void OnResume()
        {
            Logger.Log(LogLevel.Debug, GetType().Name + ":OnResume");

            base.OnResume();

            // Refreshes network state first, because connectivity broadcasts sent while the
            // activity was paused were not received.
            SetOfflineStatus();

            // The filter is built from the actions and categories listed in BroadcastUtils, so a
            // new broadcast type has to be added there before it reaches BroadcastReceived.
            var intentFilter = new IntentFilter();
            foreach (var action in BroadcastUtils.BroadcastActions)
            {
                intentFilter.AddAction(action);
            }
            foreach (var category in BroadcastUtils.BroadcastCategories)
            {
                intentFilter.AddCategory(category);
            }

            RegisterReceiver(receiver, intentFilter);
            // Without this, intents would reach the observer list but not this activity's own
            // BroadcastReceived.
            AddObserver(this);

            if (AppData.SettingsService.PedConnectionStatus != ConnectionStatus.Connected)
            {
                CheckConnectionStatus();
            }

            if (HasBarcodeScanner)
            {
                // The handler is attached before the scanner starts so the first scan is not lost.
                AppData.SettingsService.OnBarcodeScanned += PedOnBarcodeScanned;
                StartBarcodeScanner();
            }

            if (HasConnectionBanner)
            {
                SetConnectionStatusBar();
                AppData.SubscribeToPedConnection(ConnectionStatusChanged);
            }

            // Replication may have started while another activity was in front; this restores the
            // banner, the last progress message and keep-screen-on.
            if (replicationView != null && AppData.IsReplicating)
            {
                replicationView.Visibility = ViewStates.Visible;
                Window.AddFlags(WindowManagerFlags.KeepScreenOn);
                replicationTextView.Text = AppData.LastReplicationMessage;
            }
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();
        }

        protected override void OnPause()
        {
            Logger.Log(LogLevel.Debug, GetType().Name + ":OnPause");

            // Undoes the keep-screen-on that OnResume or the ReplicationStarted broadcast set
            // during a replication run.
            if (AppData.IsReplicating)
            {
                Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            }
            if (HasConnectionBanner)
            {
                AppData.UnsubscribeToPedConnection(ConnectionStatusChanged);
            }
            if (HasBarcodeScanner)
            {
                StopBarcodeScanner();
                AppData.SettingsService.OnBarcodeScanned -= PedOnBarcodeScanned;
            }

            // Removes the observer and the receiver registered in OnResume, so the next OnResume
            // does not register them twice.
            RemoveObserver(this);
            UnregisterReceiver(receiver);

            // Detaches any loading message still attached through WindowManager before the
            // activity is paused.
            RemoveLoadingMessage();

            base.OnPause();
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // A key-down from either volume key triggers a scan and is consumed, so the volume
            // does not change. This happens whether or not HasBarcodeScanner is set.
            if (e.Action == KeyEventActions.Down)
            {
                switch (keyCode)
                {
                    case Keycode.VolumeDown:
                    case Keycode.VolumeUp:
                        StartBarcodeScanner(true);
                        return true;
                }
            }

            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// Calls only the base implementation, skipping the card tint applied in OnAttachFragment
        /// above.
        /// </summary>
        public void OnAttachFragmentSkipContent(Fragment fragment)
        {
            base.OnAttachFragment(fragment);
        }

        private async void CheckConnectionStatus()
        {
            // Opens the PED connection once, showing a progress dialog while InitConnection is
            // awaited and dismissing it afterwards.
            if (HasPED && !AppData.SettingsService.ConnectionInitialized)
            {
                PosProgressDialog progressDialog = new PosProgressDialog(this);
                progressDialog.SetMessage(Resources.GetString(LSRetail.Omni.GUIExtensions.Android.Resources.Resource.String.opening_ped_connection));
                progressDialog.Show();

                await AppData.SettingsService.InitConnection();

                progressDialog.Dismiss();
            }
        }

        private async void StartBarcodeScanner(bool calledFromVolumeButton = false)
        {
            // Does nothing when SettingsService has no scanner.
            Logger.Log(LogLevel.Debug, GetType().Name + ":StartBarcodeScanner");

            if (AppData.SettingsService.GetBarcodeScanner() != null)
            {
                // The lifecycle path respects OverrideScanEvent, while the volume-key path starts
                // the scanner regardless.
                if (!calledFromVolumeButton)
                {
                    if (!AppData.SettingsService.GetBarcodeScanner().OverrideScanEvent())
                    {
                        //since the override only suppresses the software trigger scan event, there is no need to start barcode scanner when its active.
                        await AppData.SettingsService.StartBarcodeScanner();
                    }
                }
                else
                {
                    await AppData.SettingsService.StartBarcodeScanner();
                }
            }
        }

        private void StopBarcodeScanner()
        {
            Logger.Log(LogLevel.Debug, GetType().Name + ":StopBarcodeScanner");

            AppData.SettingsService.StopBarcodeScanner();
        }

        private void PedOnBarcodeScanned(string code, BarcodeType type)
        {
            // Scans from the SettingsService event are reported with a beep, the same as the wedge
            // intents in BroadcastReceived.
            AppData.ReportBarcodeScanned(code, type, useBeep: true);
        }

        public void AddObserver(IBroadcastObserver observer)
        {
            observers.Add(observer);
        }

        public void RemoveObserver(IBroadcastObserver observer)
        {
            observers.Remove(observer);
        }

        private void AlertObservers(Intent intent)
        {
            // Runs on the thread that delivers the broadcast, in the order the observers were
            // added.
            observers.ForEach(x => { x.BroadcastReceived(intent); });
        }

        /// <summary>
        /// Virtual so subclasses can handle extra actions; an override has to call the base to keep
        /// scanning, banners and logoff working.
        /// </summary>
        public virtual async void BroadcastReceived(Intent intent)
        {
            switch (intent.Action)
            {
                case BroadcastUtils.Motorola_TC55_Scanner:
                    if (intent.Extras != null)
                    {
                        // The type defaults to EAN13 and changes only when the label type matches
                        // one of the two MotorolaUtils constants. For example, a QR label gives
                        // QRcode, and any other non-empty label type stays EAN13.
                        var barcodeType = BarcodeType.EAN13;
                        var barcodeCode = intent.Extras.GetString("com.motorolasolutions.emdk.datawedge.data_string", string.Empty);
                        var barcodeLabelType = intent.Extras.GetString("com.motorolasolutions.emdk.datawedge.label_type", string.Empty);
                        if (!string.IsNullOrEmpty(barcodeLabelType))
                        {
                            if (barcodeLabelType == MotorolaUtils.BarcodeTypeQrCode)
                                barcodeType = BarcodeType.QRcode;
                            else if (barcodeLabelType == MotorolaUtils.BarcodeTypeEan13)
                                barcodeType = BarcodeType.EAN13;
                        }
                        // A missing or empty data string is dropped without reporting a scan.
                        if (!string.IsNullOrEmpty(barcodeCode))
                        {
                            AppData.ReportBarcodeScanned(barcodeCode, barcodeType, useBeep: true);
                        }
                    }
                    break;
                case BroadcastUtils.HoneyWell:
                    if (intent.Extras != null)
                    {
                        // This wedge sends no label type, so every scan is reported as EAN13.
                        var barcodeType = BarcodeType.EAN13;
                        var barcodeCode = intent.Extras.GetString("data", string.Empty);
                        if (!string.IsNullOrEmpty(barcodeCode))
                        {
                            AppData.ReportBarcodeScanned(barcodeCode, barcodeType, useBeep: true);
                        }
                    }
                    break;
                case BroadcastUtils.DataLogic:
                    if (intent.Extras != null)
                    {
                        var barcodeCode = intent.Extras.GetString("com.datalogic.decode.intentwedge.barcode_string", string.Empty);
                        if (!string.IsNullOrEmpty(barcodeCode))
                        {
                            //Newline is now not appended thru the intent wedge output options
                            AppData.ReportBarcodeScanned(barcodeCode.Trim(), BarcodeType.EAN13, useBeep: true);
                        }
                    }
                    break;
                case ConnectivityManager.ConnectivityAction:
                    // Recomputes online state from the active network and redraws the banner.
                    SetOfflineStatus();
                    break;
                case BroadcastUtils.NetworkStatusChanged:
                    // Redraws the banner before calling the NetworkChanged hook with the network
                    // manager's current state.
                    SetConnectionStatusBar();
                    var networkManager = AppData.NetworkManagerGetCurrent(this);
                    NetworkChanged(networkManager.IsConnected);
                    break;
                case BroadcastUtils.Logoff:
                    if (AllowAutoLogoff)
                    {
                        Logoff();
                    }
                    break;
                case BroadcastUtils.ReplicationStarted:
                    // The screen is kept on during replication even if this layout has no
                    // replication banner.
                    Window.AddFlags(WindowManagerFlags.KeepScreenOn);
                    if (replicationView != null)
                    {
                        replicationView.Visibility = ViewStates.Visible;
                    }
                    break;
                case BroadcastUtils.ReplicationStatusUpdated:
                    if (replicationTextView != null)
                    {
                        // Progress text comes from the MessageExtra extra that PosApplication adds
                        // to status broadcasts.
                        replicationTextView.Text = intent.GetStringExtra("MessageExtra");
                    }
                    break;
                case BroadcastUtils.ReplicationEnded:
                    if (replicationView != null)
                    {
                        replicationView.Visibility = ViewStates.Gone;
                    }
                    Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                    break;
                case BroadcastUtils.ReplicationError:
                    var errorMessage = intent.GetStringExtra("MessageExtra");
                    var dlg = new LSRetail.Omni.GUIExtensions.Android.Dialog.AsyncDialog(this);
                    dlg.SetMessage(errorMessage);
                    dlg.SetPositiveButton(Resource.String.ok);
                    // The dialog is awaited, so the method resumes only after the user dismisses
                    // it.
                    await dlg.Show();
                    break;
            }
        }

        protected void SetOfflineStatus()
        {
            var activeNetworkInfo = ((ConnectivityManager)GetSystemService(ConnectivityService)).ActiveNetworkInfo;
            // No active network counts as offline, while a network that is still connecting
            // already counts as online.
            bool isOnline = activeNetworkInfo != null && activeNetworkInfo.IsConnectedOrConnecting;
            // Pushes the state into the network manager tagged as a network-connection change,
            // then redraws the banner.
            AppData.NetworkManagerGetCurrent(this).SetConnectionStatus(isOnline, NetworkChangeSource.NetworkConnection);
            SetConnectionStatusBar();
        }

        /// <summary>
        /// Returns to RetailHomeActivity with a Logoff extra. ClearTop plus SingleTop reuses an
        /// existing instance in the back stack, which then gets the intent through OnNewIntent, and
        /// Finish closes this activity.
        /// </summary>
        protected virtual void Logoff()
        {
            var intent = new Intent();
            intent.SetClass(this, typeof(Activities.RetailHome.RetailHomeActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            intent.AddFlags(ActivityFlags.SingleTop);
            intent.PutExtra("Logoff", true);
            StartActivity(intent);
            Finish();
        }

        /// <summary>
        /// Places an overlay the height of actionBarSize, or 0 if the attribute is missing, at the
        /// top of the screen just below the status bar. The status bar height is taken from the top
        /// of the visible display frame. The overlay is not focusable and animates like a toast.
        /// </summary>
        private WindowManagerLayoutParams ActionBarLayoutParams
        {
            get
            {
                Rect rect = new Rect();
                Window.DecorView.GetWindowVisibleDisplayFrame(rect);
                int statusBarHeight = rect.Top;
                var styledAttributes = ObtainStyledAttributes(new int[] { Resource.Attribute.actionBarSize });
                int actionBarHeight = styledAttributes.GetDimensionPixelSize(0, 0);
                // The TypedArray is recycled right after its single value is read, as the Android
                // API requires.
                styledAttributes.Recycle();

                return new WindowManagerLayoutParams(
                    ViewGroup.LayoutParams.MatchParent,
                    actionBarHeight,
                    WindowManagerTypes.ApplicationPanel,
                    WindowManagerFlags.NotFocusable,
                    Format.Translucent)
                {
                    Gravity = GravityFlags.Top,
                    X = 0,
                    Y = statusBarHeight,
                    WindowAnimations = Android.Resource.Style.AnimationToast,
                };
            }
        }

        public async void ShowLoadingMessage(string message)
        {
            // Removing first also nulls the field when the old view was attached, so a fresh
            // TextView is built below with the new text.
            RemoveLoadingMessage();

            if (actionBarMessage == null)
            {
                actionBarMessage = new TextView(this, null, Resource.Style.TextInfoTitle);
                actionBarMessage.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                actionBarMessage.Gravity = GravityFlags.Center;
                actionBarMessage.SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.editsales_background)));
                actionBarMessage.SetBackgroundResource(Resource.Color.editsales_scanner);
                actionBarMessage.Text = message;
            }

            // Added as its own window through WindowManager rather than into the layout, so it
            // shows over the action bar area.
            WindowManager.AddView(actionBarMessage, ActionBarLayoutParams);

            // The message stays visible for 2000 ms and is then removed.
            await System.Threading.Tasks.Task.Delay(2000);
            RemoveLoadingMessage();
        }

        public void RemoveLoadingMessage()
        {
            // WindowToken is set only while the view is attached, so this guard keeps
            // RemoveViewImmediate from running on a detached view.
            if (actionBarMessage != null && actionBarMessage.WindowToken != null)
            {
                WindowManager.RemoveViewImmediate(actionBarMessage);
                actionBarMessage = null;
            }
        }

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // Each touch-down restarts the auto-logoff countdown; the event is still dispatched
            // normally afterwards.
            if (ev.Action == MotionEventActions.Down)
            {
                PosApplication posApplication = this.Application as PosApplication;
                posApplication?.ScreenTouched();
            }
            return base.DispatchTouchEvent(ev);
        }

        public void LoggedIn()
        {
            if (AppData.TerminalGetCurrent(this) != null)
            {
                var posApplication = this.Application as PosApplication;
                // The AutologoffSeconds flag, default 10, is passed to Login, which multiplies it
                // by 60000. For example, 10 gives a 600000 ms interval. With no current terminal,
                // no timer starts.
                posApplication?.Login(AppData.TerminalGetCurrent(this).Features.GetFlagInt(LSRetail.Omni.Domain.DataModel.Base.Setup.FeatureFlagName.AutologoffSeconds, defaultValue: 10));
            }
        }

        public void LoggedOff()
        {
            var posApplication = this.Application as PosApplication;
            posApplication?.Logoff();
        }

        public void StartOfflineTimer()
        {
            var posApplication = this.Application as PosApplication;
            posApplication?.StartOfflineTimer();
        }

        public void StopOfflineTimer()
        {
            var posApplication = this.Application as PosApplication;
            posApplication?.StopOfflineTimer();
        }

        public void StartReplicationTimer()
        {
            var posApplication = this.Application as PosApplication;
            posApplication?.StartReplicationTimer();
        }

        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);
            // When the window loses focus, the task is moved back to the front together with the
            // home stack.
            if (KeepAppOpen && !hasFocus)
            {
                var activityManager = (ActivityManager)this.GetSystemService(ActivityService);
                activityManager.MoveTaskToFront(TaskId, MoveTaskFlags.WithHome);
                // The broadcast that closes system dialogs is sent only on API levels below 30.
                if((int)(Android.OS.Build.VERSION.SdkInt) < 30)
                {
                    Intent closeDialogsIntent = new Intent("android.intent.action.CLOSE_SYSTEM_DIALOGS");
                    SendBroadcast(closeDialogsIntent);
                }
            }
        }

        private void ConnectionStatusChanged(object sender, ConnectionStatus connectionStatus)
        {
            SetConnectionStatusBar();
            // A fresh PED connection also restarts scanning when this screen uses the scanner.
            if (HasBarcodeScanner && connectionStatus == ConnectionStatus.Connected)
            {
                //when ped connects then barcodescanner is started too
                StartBarcodeScanner();
            }
        }

        /// <summary>
        /// Empty hook that subclasses override. BroadcastReceived calls it after a
        /// NetworkStatusChanged broadcast.
        /// </summary>
        protected virtual void NetworkChanged(bool isConnected)
        {
        }

        protected virtual void SetConnectionStatusBar()
        {
            Logger.Log(LogLevel.Debug, GetType().Name + $":SetConnectionStatusBar - Ped connection status:{AppData.SettingsService.PedConnectionStatus}, Network connected:{AppData.NetworkManagerGetCurrent(this).IsConnected}");

            var statusContainer = FindViewById(Resource.Id.reg_connectionstatuscontainer);

            // Does nothing in layouts without a status container.
            if (statusContainer != null)
            {
                var pedStatusBar = FindViewById(Resource.Id.com_connectionstatus_ped);
                var serverStatusBar = FindViewById(Resource.Id.com_connectionstatus_server);

                if (AppData.NetworkManagerGetCurrent(this).IsConnected)
                {
                    // When the network is up and either this screen shows no PED status or the PED
                    // is connected, the whole container is hidden.
                    if (!HasConnectionBanner || AppData.SettingsService.PedConnectionStatus == ConnectionStatus.Connected)
                    {
                        statusContainer.Visibility = ViewStates.Gone;
                        return;
                    }
                }
                // From here the network is down or the PED is down on a banner screen. For
                // example, offline with HasConnectionBanner false shows the container with the PED
                // bar gone and the server bar visible.
                statusContainer.Visibility = ViewStates.Visible;

                if (!HasConnectionBanner || AppData.SettingsService.PedConnectionStatus == ConnectionStatus.Connected)
                {
                    pedStatusBar.Visibility = ViewStates.Gone;
                }
                else
                {
                    pedStatusBar.Visibility = ViewStates.Visible;
                }

                if (AppData.NetworkManagerGetCurrent(this).IsConnected)
                {
                    serverStatusBar.Visibility = ViewStates.Gone;
                }
                else
                {
                    serverStatusBar.Visibility = ViewStates.Visible;
                }
            }
        }
    }
}
