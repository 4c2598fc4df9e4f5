// Stands in for the Android system around the app: the application object, the activity stack and lifecycle, results, broadcasts, dialogs, popups, toasts and the camera.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Widget;

namespace Android.Runtime
{
    internal enum ActivityState
    {
        None,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed
    }

    internal interface IHostPopup
    {
        Menu Items { get; }

        bool Click(IMenuItem item);
    }

    internal static class AppHost
    {
        private static readonly object gate = new object();
        private static readonly List<Tuple<BroadcastReceiver, IntentFilter, Context>> receivers = new List<Tuple<BroadcastReceiver, IntentFilter, Context>>();
        private static readonly HashSet<Activity> menusToBuild = new HashSet<Activity>();
        private static readonly List<long> launching = new List<long>();
        private static int layoutPosted;

        internal static string DataFolder;
        internal static Application Application;
        internal static Assembly AppAssembly;
        internal static string PackageName = "com.lsretail.omni.pos";
        internal static string Label;
        internal static string VersionName = "1.0";
        internal static int VersionCode = 1;
        internal static readonly Resources Resources = new Resources();
        internal static volatile bool NetworkOn = true;
        internal static readonly List<Activity> Stack = new List<Activity>();
        internal static readonly List<Dialog> Dialogs = new List<Dialog>();
        internal static IHostPopup Popup;
        internal static Intent LastExternal;
        internal static readonly List<string> Output = new List<string>();
        internal static readonly List<string> Errors = new List<string>();
        internal static readonly CameraScanner Camera = new CameraScanner();

        internal static Activity Top => Stack.Count > 0 ? Stack[Stack.Count - 1] : null;

        internal static string DataPath(string name)
        {
            var root = DataFolder ?? Path.Combine(Directory.GetCurrentDirectory(), ".data");
            return Path.Combine(root, name);
        }

        internal static void ReadManifest()
        {
            var path = Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml");
            if (!File.Exists(path))
            {
                return;
            }
            var manifest = System.Xml.Linq.XDocument.Load(path).Root;
            System.Xml.Linq.XNamespace android = "http://schemas.android.com/apk/res/android";
            PackageName = (string)manifest.Attribute("package") ?? PackageName;
            VersionName = (string)manifest.Attribute(android + "versionName") ?? VersionName;
            int.TryParse((string)manifest.Attribute(android + "versionCode"), out VersionCode);
            Label = ResourceTable.Text((string)manifest.Element("application")?.Attribute(android + "label"));
        }

        internal static void Emit(string line)
        {
            lock (Output)
            {
                Output.Add(line);
            }
        }

        internal static void Crash(Exception e)
        {
            var text = "error: " + e.GetType().FullName + ": " + e.Message;
            lock (Errors)
            {
                Errors.Add(text + System.Environment.NewLine + e.StackTrace);
            }
            Emit(text);
            try
            {
                AndroidEnvironment.Raise(e);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Here toast text only becomes one "toast:" output line and nothing is drawn, whereas
        /// Android shows the toast on screen for a short time.
        /// </summary>
        internal static void ShowToast(string text)
        {
            Emit("toast: " + text);
        }

        internal static void ShowHint(string text)
        {
            Emit("hint: " + text);
        }

        #region Activities

        internal static void StartActivity(Context from, Intent intent, int requestCode, object requester)
        {
            var copy = new Intent(intent);
            long handler = Looper.IsUiThread ? Looper.Message : -1;
            lock (launching)
            {
                launching.Add(handler);
            }
            Looper.Post(() =>
            {
                bool last;
                lock (launching)
                {
                    launching.Remove(handler);
                    last = handler < 0 || !launching.Contains(handler);
                }
                Launch(copy, requestCode, requester, last);
            });
        }

        /// <summary>
        /// Only this app's activity types are searched, and only the action and the data scheme are
        /// compared; Android's intent resolution also checks categories and data types and can
        /// choose an activity of another app.
        /// </summary>
        private static Type Resolve(Intent intent)
        {
            if (intent.Component != null)
            {
                return intent.Component;
            }
            var scheme = intent.Data?.Scheme;
            foreach (var type in HostTypes.Activities)
            {
                foreach (var filter in type.GetCustomAttributes<IntentFilterAttribute>())
                {
                    if (filter.Actions.Contains(intent.Action) && (filter.DataScheme == null || string.Equals(filter.DataScheme, scheme, StringComparison.OrdinalIgnoreCase)))
                    {
                        return type;
                    }
                }
            }
            return null;
        }

        // Of the activities one handler starts, only the last is resumed; one it covers is resumed when it comes back on top.
        private static void Launch(Intent intent, int requestCode, object requester, bool resume)
        {
            var type = Resolve(intent);
            if (type == null)
            {
                // An intent no activity here handles is only recorded, and a pending request gets
                // Canceled at once; on a device Android would start another app that handles it,
                // or throw ActivityNotFoundException if none does.
                Emit("external: " + intent);
                LastExternal = intent;
                if (requestCode >= 0)
                {
                    DeliverResult(requester, requestCode, Result.Canceled, null);
                }
                return;
            }
            var top = Top;
            if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                int index = Stack.FindLastIndex(x => x.GetType() == type && !x.Finishing);
                if (index >= 0)
                {
                    var target = Stack[index];
                    while (Stack.Count > index + 1)
                    {
                        Destroy(Top);
                    }
                    if ((intent.Flags & ActivityFlags.SingleTop) != 0)
                    {
                        Pause(target);
                        target.OnNewIntent(intent);
                        if (resume)
                        {
                            Resume(target);
                        }
                        return;
                    }
                    Destroy(target);
                    top = Top;
                }
            }
            else if ((intent.Flags & ActivityFlags.SingleTop) != 0 && top != null && top.GetType() == type && !top.Finishing)
            {
                Pause(top);
                top.OnNewIntent(intent);
                if (resume)
                {
                    Resume(top);
                }
                return;
            }
            if (top != null)
            {
                Pause(top);
            }
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.Requester = requester;
            activity.RequestCode = requestCode;
            var label = type.GetCustomAttribute<ActivityAttribute>()?.Label;
            activity.Title = string.IsNullOrEmpty(label) ? Label ?? type.Name : ResourceTable.Text(label);
            Stack.Add(activity);
            activity.State = ActivityState.Created;
            // No activity is ever recreated here, so OnCreate and OnPostCreate always get a null
            // bundle, whereas Android passes the saved state after a configuration change or a
            // process restart.
            activity.OnCreate(null);
            activity.MoveFragments(FragmentManagerImpl.Created);
            if (!activity.Finishing)
            {
                activity.OnStart();
                activity.MoveFragments(FragmentManagerImpl.ActivityCreated);
                activity.MoveFragments(FragmentManagerImpl.Started);
                activity.State = ActivityState.Started;
                activity.OnPostCreate(null);
                if (!activity.Finishing && resume)
                {
                    ResumeCore(activity);
                }
            }
            if (top != null && top != Top && Stack.Contains(top))
            {
                Stop(top);
            }
        }

        private static void Pause(Activity activity)
        {
            Popup = null;
            if (activity.State == ActivityState.Resumed)
            {
                activity.MoveFragments(FragmentManagerImpl.Started);
                activity.OnPause();
                activity.State = ActivityState.Paused;
            }
        }

        private static void Stop(Activity activity)
        {
            Pause(activity);
            if (activity.State == ActivityState.Paused || activity.State == ActivityState.Started)
            {
                activity.MoveFragments(FragmentManagerImpl.ActivityCreated);
                activity.OnStop();
                activity.State = ActivityState.Stopped;
            }
        }

        private static void Resume(Activity activity)
        {
            if (activity.State == ActivityState.Stopped)
            {
                activity.OnRestart();
                activity.OnStart();
                activity.MoveFragments(FragmentManagerImpl.Started);
                activity.State = ActivityState.Started;
            }
            if (activity.State == ActivityState.Started || activity.State == ActivityState.Paused)
            {
                ResumeCore(activity);
            }
        }

        private static void ResumeCore(Activity activity)
        {
            activity.OnResume();
            activity.State = ActivityState.Resumed;
            activity.OnPostResume();
            activity.MoveFragments(FragmentManagerImpl.Resumed);
            InvalidateMenu(activity);
            RequestLayout();
        }

        private static void Destroy(Activity activity)
        {
            Stop(activity);
            Stack.Remove(activity);
            if (activity.RequestCode >= 0)
            {
                var code = activity.RequestCode;
                activity.RequestCode = -1;
                DeliverResult(activity.Requester, code, Result.Canceled, null);
            }
            activity.Finishing = true;
            if (activity.State != ActivityState.Destroyed)
            {
                activity.MoveFragments(FragmentManagerImpl.Initializing);
                activity.OnDestroy();
                activity.State = ActivityState.Destroyed;
            }
            foreach (var receiver in receivers.Where(x => x.Item3 == activity).ToList())
            {
                receivers.Remove(receiver);
            }
            foreach (var dialog in Dialogs.Where(x => x.Context == activity).ToList())
            {
                dialog.Hide();
            }
        }

        internal static void Finish(Activity activity)
        {
            if (activity.Finishing)
            {
                return;
            }
            activity.Finishing = true;
            Looper.Post(() => FinishNow(activity));
        }

        private static void FinishNow(Activity activity)
        {
            if (!Stack.Contains(activity))
            {
                return;
            }
            bool wasTop = activity == Top;
            Pause(activity);
            Stack.Remove(activity);
            if (activity.RequestCode >= 0)
            {
                var code = activity.RequestCode;
                activity.RequestCode = -1;
                DeliverResult(activity.Requester, code, activity.ResultCode, activity.ResultData);
            }
            if (wasTop && Top != null)
            {
                Resume(Top);
            }
            Stack.Add(activity);
            Destroy(activity);
        }

        private static void DeliverResult(object requester, int requestCode, Result resultCode, Intent data)
        {
            if (requester is AndroidX.Fragment.App.Fragment fragment)
            {
                fragment.OnActivityResult(requestCode, (int)resultCode, data);
            }
            else if (requester is Activity activity && Stack.Contains(activity))
            {
                activity.OnActivityResult(requestCode, resultCode, data);
            }
        }

        internal static void CloseAll()
        {
            foreach (var activity in Stack)
            {
                activity.RequestCode = -1;
            }
            while (Stack.Count > 0)
            {
                Destroy(Top);
            }
            Dialogs.Clear();
            Popup = null;
            receivers.Clear();
        }

        #endregion

        #region Menus and layout

        internal static void InvalidateMenu(Activity activity)
        {
            lock (menusToBuild)
            {
                if (!menusToBuild.Add(activity))
                {
                    return;
                }
            }
            Looper.Post(() =>
            {
                lock (menusToBuild)
                {
                    menusToBuild.Remove(activity);
                }
                if (activity.State == ActivityState.Destroyed)
                {
                    return;
                }
                var menu = new Menu(activity);
                bool show = activity.CreatePanelMenu(menu);
                show &= activity.PreparePanel(menu);
                activity.OptionsMenu = show ? menu : new Menu(activity);
            });
        }

        internal static void RequestLayout()
        {
            if (Interlocked.Exchange(ref layoutPosted, 1) == 0)
            {
                Looper.Post(LayoutPass);
            }
        }

        internal static bool LayoutPending => Volatile.Read(ref layoutPosted) == 1;

        /// <summary>
        /// Layout here only binds dirty RecyclerViews and ViewPagers and lays out spinners,
        /// repeating over all activity and dialog roots for up to ten rounds until nothing changes;
        /// no view is measured or positioned as in Android's layout pass.
        /// </summary>
        private static void LayoutPass()
        {
            Interlocked.Exchange(ref layoutPosted, 0);
            var roots = new List<View>();
            foreach (var activity in Stack)
            {
                roots.Add(activity.HostWindow.Decor);
            }
            foreach (var dialog in Dialogs)
            {
                if (dialog.ContentView != null)
                {
                    roots.Add(dialog.ContentView);
                }
            }
            for (int round = 0; round < 10; round++)
            {
                bool changed = false;
                foreach (var root in roots)
                {
                    changed |= Layout(root);
                }
                if (!changed)
                {
                    break;
                }
            }
        }

        private static bool Layout(View view)
        {
            bool changed = false;
            if (view is AndroidX.RecyclerView.Widget.RecyclerView list && list.Dirty)
            {
                list.Bind();
                changed = true;
            }
            else if (view is AndroidX.ViewPager.Widget.ViewPager pager && pager.Dirty)
            {
                FragmentManagerImpl.Populate(pager);
                changed = true;
            }
            else if (view is Spinner spinner)
            {
                spinner.Layout();
            }
            if (view is ViewGroup group)
            {
                foreach (var child in group.Children.ToList())
                {
                    changed |= Layout(child);
                }
            }
            return changed;
        }

        #endregion

        #region Broadcasts

        internal static void RegisterReceiver(Context context, BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (gate)
            {
                receivers.Add(Tuple.Create(receiver, filter, context));
            }
        }

        internal static void UnregisterReceiver(BroadcastReceiver receiver)
        {
            // Removing a receiver that was never registered does nothing here, whereas Android's
            // unregisterReceiver throws an IllegalArgumentException.
            lock (gate)
            {
                receivers.RemoveAll(x => x.Item1 == receiver);
            }
        }

        internal static void SendBroadcast(Intent intent)
        {
            var copy = new Intent(intent);
            Looper.Post(() =>
            {
                List<Tuple<BroadcastReceiver, IntentFilter, Context>> targets;
                lock (gate)
                {
                    // Only receivers registered at runtime are matched; a receiver declared in the
                    // manifest never gets a broadcast here, unlike on Android.
                    targets = receivers.Where(x => x.Item2.Matches(copy)).ToList();
                }
                foreach (var target in targets)
                {
                    target.Item1.OnReceive(target.Item3, copy);
                }
            });
        }

        #endregion

        #region Dialogs and popups

        internal static void ShowDialog(Dialog dialog)
        {
            Looper.RunOnUiThread(() =>
            {
                lock (Dialogs)
                {
                    Dialogs.Remove(dialog);
                    Dialogs.Add(dialog);
                }
                RequestLayout();
            });
        }

        internal static void RemoveDialog(Dialog dialog)
        {
            Looper.RunOnUiThread(() =>
            {
                lock (Dialogs)
                {
                    Dialogs.Remove(dialog);
                }
            });
        }

        internal static void ShowPopup(IHostPopup popup)
        {
            Popup = popup;
        }

        internal static void DismissPopup(IHostPopup popup)
        {
            if (Popup == popup)
            {
                Popup = null;
            }
        }

        internal static bool WaitingForUser
        {
            get
            {
                lock (Dialogs)
                {
                    return Camera.IsOpen || Dialogs.Any(x => x.WaitsForUser);
                }
            }
        }

        #endregion
    }

    internal class CameraScanner
    {
        private readonly object gate = new object();
        private string code;
        private TaskCompletionSource<ZXing.Result> open;
        private List<ZXing.BarcodeFormat> formats;

        internal bool IsOpen
        {
            get
            {
                lock (gate)
                {
                    return open != null;
                }
            }
        }

        internal Task<ZXing.Result> Scan(List<ZXing.BarcodeFormat> possibleFormats)
        {
            lock (gate)
            {
                formats = possibleFormats;
                if (code != null)
                {
                    var given = code;
                    code = null;
                    return Task.FromResult(MakeResult(given));
                }
                open = new TaskCompletionSource<ZXing.Result>(TaskCreationOptions.RunContinuationsAsynchronously);
                return open.Task;
            }
        }

        internal void Give(string value)
        {
            TaskCompletionSource<ZXing.Result> waiting;
            lock (gate)
            {
                waiting = open;
                open = null;
                if (waiting == null)
                {
                    code = value;
                    return;
                }
            }
            waiting.SetResult(value == null ? null : MakeResult(value));
        }

        internal void Reset()
        {
            lock (gate)
            {
                code = null;
                open = null;
            }
        }

        /// <summary>
        /// The format is inferred from the text alone, not decoded from an image as ZXing does: 13
        /// digits give EAN_13 and 8 digits EAN_8. Text that is not all digits and starts with
        /// "&lt;", holds a line break or is longer than 40 characters gives QR_CODE, and anything
        /// else gives CODE_128. When the caller asked for QR_CODE but not the inferred format, any
        /// text that is not all digits becomes QR_CODE.
        /// </summary>
        private ZXing.Result MakeResult(string value)
        {
            var format = ZXing.BarcodeFormat.CODE_128;
            bool digits = value.Length > 0 && value.All(char.IsDigit);
            if (digits && value.Length == 13)
            {
                format = ZXing.BarcodeFormat.EAN_13;
            }
            else if (digits && value.Length == 8)
            {
                format = ZXing.BarcodeFormat.EAN_8;
            }
            else if (!digits && (value.StartsWith("<") || value.Contains("\n") || value.Length > 40))
            {
                format = ZXing.BarcodeFormat.QR_CODE;
            }
            if (formats != null && formats.Count > 0 && !formats.Contains(format) && formats.Contains(ZXing.BarcodeFormat.QR_CODE) && !digits)
            {
                format = ZXing.BarcodeFormat.QR_CODE;
            }
            return new ZXing.Result(value, null, null, format);
        }
    }
}
