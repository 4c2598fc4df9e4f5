// Stands in for a person at the device: the driver API used by the device program and by tests.
// Boot(dataFolder) creates the [Application] and calls OnCreate (a second Boot closes everything and starts over);
// StartLauncher() starts the MainLauncher activity; StartActivity(type or intent) starts any activity (tests, behind the licence check).
// Gestures, each followed by WaitIdle(): Tap(id, index) (a list/spinner/pager with an index picks that item), Type(id, text),
// ImeDone(id), Menu(id or title; "home" is the up button), Back(), DialogButton("positive"|"negative"|"neutral"|"N"),
// PickListItem(id, index), Scan(code) (Zebra DataWedge broadcast), Camera(code) (ZXing camera), Network(on), Wait(ms).
// WaitIdle() waits until the UI queue is empty and no async-void operation is pending (or a dialog or the camera waits for the user).
// Screen() returns the screen as text (and clears the toasts/printer/e-mail lines it shows); Print(line) is the printer output hook;
// Run(action) runs code on the UI thread (an async action until it ends); Find(id) returns a visible view; Errors lists exceptions the UI thread caught;
// LastExternal is the last intent started outside the app.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Runtime
{
    internal class GestureException : InvalidOperationException
    {
        internal GestureException(string message) : base(message)
        {
        }
    }

    public static class Driver
    {
        public static string DataFolder => AppHost.DataFolder;

        public static bool NetworkOn => AppHost.NetworkOn;

        public static Activity CurrentActivity => Looper.Invoke(() => AppHost.Top);

        // The last intent the app started that no activity of its own handles (a chooser, the mail app...).
        public static Intent LastExternal => Looper.Invoke(() => AppHost.LastExternal);

        public static IReadOnlyList<string> Errors
        {
            get
            {
                lock (AppHost.Errors)
                {
                    return AppHost.Errors.ToList();
                }
            }
        }

        public static int IdleTimeout { get; set; } = 30000;

        private static bool printerHooked;

        public static void Boot(string dataFolder)
        {
            Looper.Start();
            Looper.NewContext();
            HostTypes.LoadAssemblies();
            ResourceTable.Reset();
            LayoutInflaterImpl.Reset();
            ResourceTable.Load();
            HookPrinter();
            Looper.Invoke(() =>
            {
                AppHost.CloseAll();
                AppHost.Application?.OnTerminate();
                AppHost.DataFolder = Path.GetFullPath(dataFolder);
                Directory.CreateDirectory(AppHost.DataFolder);
                SharedPreferences.Reset();
                AppHost.Camera.Reset();
                AppHost.NetworkOn = true;
                lock (AppHost.Output)
                {
                    AppHost.Output.Clear();
                }
                var type = HostTypes.All.FirstOrDefault(x => typeof(Application).IsAssignableFrom(x) && x.GetCustomAttribute<ApplicationAttribute>() != null);
                AppHost.AppAssembly = type?.Assembly;
                AppHost.ReadManifest();
                var application = type != null ? (Application)Activator.CreateInstance(type) : new Application();
                AppHost.Application = application;
                application.OnCreate();
            });
            WaitIdle();
        }

        public static void StartLauncher()
        {
            var launcher = HostTypes.Activities.FirstOrDefault(x => x.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            if (launcher == null)
            {
                throw new GestureException("No activity with MainLauncher = true");
            }
            StartActivity(launcher);
        }

        public static void StartActivity(Type activityType)
        {
            StartActivity(new Intent().SetClass(AppHost.Application, activityType));
        }

        public static void StartActivity(Intent intent)
        {
            AppHost.StartActivity(AppHost.Application, intent, -1, null);
            WaitIdle();
        }

        public static void Run(Action action)
        {
            Looper.Invoke(action);
            WaitIdle();
        }

        // An async action runs as the app's async handlers do: WaitIdle() waits until it has ended.
        public static void Run(Func<Task> action)
        {
            Run(new Action(async () => await action()));
        }

        public static T Run<T>(Func<T> func)
        {
            var result = Looper.Invoke(func);
            WaitIdle();
            return result;
        }

        public static View Find(string id, int index = 0)
        {
            return Looper.Invoke(() =>
            {
                var found = Matches(id);
                return index < found.Count ? found[index] : null;
            });
        }

        public static void Print(string line)
        {
            AppHost.Emit("printer: " + line);
        }

        private static void HookPrinter()
        {
            var output = HostTypes.All.FirstOrDefault(x => x.Name == "PrinterOutput" && x.GetEvent("LinePrinted") != null);
            if (output != null && !printerHooked)
            {
                printerHooked = true;
                output.GetEvent("LinePrinted").AddEventHandler(null, new Action<string>(Print));
                output.GetEvent("LineEmailed").AddEventHandler(null, new Action<string>(line => AppHost.Emit("email: " + line)));
            }
        }

        #region Gestures

        public static void Tap(string id, int? index = null)
        {
            Gesture(() =>
            {
                var found = Matches(id);
                if (found.Count == 0)
                {
                    throw new GestureException("No visible view '" + id + "'");
                }
                if (index.HasValue && found.Count == 1 && PickItem(found[0], index.Value))
                {
                    return;
                }
                if (!index.HasValue && found[0] is Spinner)
                {
                    throw new GestureException("Spinner '" + id + "': tap " + id + " N picks item N");
                }
                int at = index ?? 0;
                if (at >= found.Count)
                {
                    throw new GestureException("Only " + found.Count + " views '" + id + "'");
                }
                var view = found[at];
                if (!view.Enabled)
                {
                    throw new GestureException("View '" + id + "' is disabled");
                }
                Touch();
                if (view is EditText || view is AndroidX.AppCompat.Widget.SearchView)
                {
                    view.RequestFocus();
                }
                if (!view.PerformClick() && !(view is EditText) && !(view is AndroidX.AppCompat.Widget.SearchView))
                {
                    throw new GestureException("View '" + id + "' does not react to taps");
                }
            });
        }

        public static void PickListItem(string id, int index)
        {
            Gesture(() =>
            {
                var found = Matches(id);
                if (found.Count == 0 || !PickItem(found[0], index))
                {
                    throw new GestureException("No list '" + id + "' with item " + index);
                }
            });
        }

        public static void Type(string id, string text)
        {
            Gesture(() =>
            {
                var view = Matches(id).FirstOrDefault(x => x is TextView || x is AndroidX.AppCompat.Widget.SearchView);
                if (view == null)
                {
                    throw new GestureException("No visible text field '" + id + "'");
                }
                if (!view.Enabled)
                {
                    throw new GestureException("Text field '" + id + "' is disabled");
                }
                Touch();
                view.RequestFocus();
                // The text replaces the field's content in one step rather than being typed key by
                // key as on a device, so no key events are sent.
                if (view is AndroidX.AppCompat.Widget.SearchView search)
                {
                    search.SetQuery(text, false);
                }
                else
                {
                    ((TextView)view).Text = text;
                }
            });
        }

        public static void ImeDone(string id)
        {
            Gesture(() =>
            {
                var view = Matches(id).FirstOrDefault(x => x is TextView || x is AndroidX.AppCompat.Widget.SearchView);
                if (view == null)
                {
                    throw new GestureException("No visible text field '" + id + "'");
                }
                if (view is AndroidX.AppCompat.Widget.SearchView search)
                {
                    search.SetQuery(search.Query, true);
                }
                else
                {
                    ((TextView)view).OnEditorAction(Android.Views.InputMethods.ImeAction.Done);
                }
            });
        }

        public static void Menu(string id)
        {
            Gesture(() =>
            {
                Touch();
                var popup = AppHost.Popup;
                if (popup != null)
                {
                    var item = FindItem(popup.Items, id);
                    if (item == null)
                    {
                        throw new GestureException("No popup menu item '" + id + "'");
                    }
                    AppHost.Popup = null;
                    popup.Click(item);
                    return;
                }
                var top = AppHost.Top;
                if (top == null)
                {
                    throw new GestureException("No activity");
                }
                if (string.Equals(id, "home", StringComparison.OrdinalIgnoreCase) || string.Equals(id, "up", StringComparison.OrdinalIgnoreCase))
                {
                    top.MenuItemSelected(new MenuItem(top, Android.Resource.Id.Home, "home"));
                    return;
                }
                var found = top.OptionsMenu != null ? FindItem(top.OptionsMenu, id) : null;
                if (found == null)
                {
                    throw new GestureException("No menu item '" + id + "'");
                }
                if (!found.Enabled)
                {
                    throw new GestureException("Menu item '" + id + "' is disabled");
                }
                top.MenuItemSelected(found);
            }, true);
        }

        public static void Back()
        {
            Gesture(() =>
            {
                if (AppHost.Popup != null)
                {
                    AppHost.Popup = null;
                    return;
                }
                var dialog = AppHost.Dialogs.LastOrDefault();
                if (dialog != null)
                {
                    if (dialog.Cancelable)
                    {
                        dialog.Cancel();
                    }
                    return;
                }
                if (AppHost.Camera.IsOpen)
                {
                    AppHost.Camera.Give(null);
                    return;
                }
                var top = AppHost.Top;
                var drawer = top != null ? Views(top.HostWindow.Decor).OfType<AndroidX.DrawerLayout.Widget.DrawerLayout>().FirstOrDefault(x => x.Open) : null;
                if (drawer != null)
                {
                    drawer.Open = false;
                    return;
                }
                top?.OnBackPressed();
            }, true);
        }

        public static void DialogButton(string which)
        {
            Gesture(() =>
            {
                var dialog = AppHost.Dialogs.LastOrDefault();
                if (dialog == null)
                {
                    throw new GestureException("No dialog");
                }
                if (int.TryParse(which, out var item))
                {
                    if (dialog.Items == null || item < 0 || item >= dialog.Items.Length)
                    {
                        throw new GestureException("Dialog has no item " + item);
                    }
                    dialog.ItemHandler?.Invoke(dialog, new DialogClickEventArgs(item));
                    dialog.Dismiss();
                    return;
                }
                int code = which == "positive" ? -1 : which == "negative" ? -2 : which == "neutral" ? -3 : 0;
                if (code == 0)
                {
                    var match = dialog.Buttons.FirstOrDefault(x => string.Equals(x.Value.Text, which, StringComparison.OrdinalIgnoreCase));
                    code = match.Value != null ? match.Key : 0;
                }
                if (!dialog.Buttons.TryGetValue(code, out var button))
                {
                    throw new GestureException("Dialog has no button '" + which + "'");
                }
                button.Handler?.Invoke(dialog, new DialogClickEventArgs(code));
                dialog.Dismiss();
            });
        }

        public static void Scan(string code)
        {
            var action = Constant("Motorola_TC55_Scanner") ?? "LSRetail.Moto.TC55";
            bool digits = code.Length > 0 && code.All(char.IsDigit);
            bool qr = !digits && (code.StartsWith("<") || code.Contains("\n"));
            // Any all-digit code is labelled EAN13 whatever its length, and QR only when the text
            // starts with "<" or holds a line break; real DataWedge reports the symbology it
            // actually decoded.
            var label = digits ? "LABEL-TYPE-EAN13" : qr ? "LABEL-TYPE-QRCODE" : "LABEL-TYPE-CODE128";
            var intent = new Intent(action);
            intent.AddCategory(Intent.CategoryDefault);
            intent.PutExtra("com.motorolasolutions.emdk.datawedge.source", "scanner");
            intent.PutExtra("com.motorolasolutions.emdk.datawedge.data_string", code);
            intent.PutExtra("com.motorolasolutions.emdk.datawedge.label_type", label);
            AppHost.SendBroadcast(intent);
            WaitIdle();
        }

        public static void Camera(string code)
        {
            AppHost.Camera.Give(code);
            WaitIdle();
        }

        public static void Network(bool on)
        {
            AppHost.NetworkOn = on;
            AppHost.SendBroadcast(new Intent(Android.Net.ConnectivityManager.ConnectivityAction));
            WaitIdle();
        }

        public static void Wait(int ms)
        {
            Thread.Sleep(ms);
            WaitIdle();
        }

        public static bool WaitIdle()
        {
            return WaitIdle(IdleTimeout);
        }

        public static bool WaitIdle(int timeoutMs)
        {
            if (Looper.IsUiThread)
            {
                return false;
            }
            var watch = System.Diagnostics.Stopwatch.StartNew();
            long seen = -1;
            while (watch.ElapsedMilliseconds < timeoutMs)
            {
                if (Looper.Quiet(out var at) && !AppHost.LayoutPending && (Looper.PendingOperations <= 0 || AppHost.WaitingForUser))
                {
                    if (at == seen)
                    {
                        return true;
                    }
                    seen = at;
                }
                else
                {
                    seen = -1;
                }
                Thread.Sleep(15);
            }
            return false;
        }

        private static void Gesture(Action action, bool keepPopup = false)
        {
            Exception error = null;
            Looper.Invoke(() =>
            {
                try
                {
                    if (!keepPopup)
                    {
                        AppHost.Popup = null;
                    }
                    action();
                }
                catch (GestureException e)
                {
                    error = e;
                }
                catch (Exception e)
                {
                    AppHost.Crash(e);
                }
            });
            if (error != null)
            {
                throw error;
            }
            WaitIdle();
        }

        /// <summary>
        /// A touch here is just a Down and an Up event with no position, sent to the top activity.
        /// The gesture then clicks or focuses the view directly instead of hit-testing a point on
        /// the screen as a device does.
        /// </summary>
        private static void Touch()
        {
            var top = AppHost.Top;
            if (top != null)
            {
                top.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down));
                top.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up));
            }
        }

        private static string Constant(string name)
        {
            foreach (var type in HostTypes.All.Where(x => x.Name == "BroadcastUtils"))
            {
                var field = type.GetField(name, BindingFlags.Public | BindingFlags.Static);
                if (field != null)
                {
                    return (field.IsLiteral ? field.GetRawConstantValue() : field.GetValue(null)) as string;
                }
            }
            return null;
        }

        private static bool PickItem(View view, int index)
        {
            switch (view)
            {
                case AndroidX.RecyclerView.Widget.RecyclerView list:
                    if (index >= list.Holders.Count)
                    {
                        throw new GestureException("List has only " + list.Holders.Count + " items");
                    }
                    Touch();
                    var item = list.Holders[index].ItemView;
                    var target = Views(item).FirstOrDefault(x => x.ClickListener != null && x.Enabled);
                    if (target == null)
                    {
                        throw new GestureException("List item " + index + " does not react to taps");
                    }
                    target.PerformClick();
                    return true;
                case Spinner spinner:
                    if (index >= spinner.Count)
                    {
                        throw new GestureException("Spinner has only " + spinner.Count + " items");
                    }
                    Touch();
                    spinner.Pick(index);
                    return true;
                case Google.Android.Material.Tabs.TabLayout tabs when tabs.Pager != null:
                    Touch();
                    tabs.Pager.SetCurrentItem(index, true);
                    return true;
                case AndroidX.ViewPager.Widget.ViewPager pager when pager.Adapter != null:
                    if (index >= pager.Adapter.Count)
                    {
                        throw new GestureException("Pager has only " + pager.Adapter.Count + " pages");
                    }
                    Touch();
                    pager.SetCurrentItem(index, true);
                    return true;
                default:
                    return false;
            }
        }

        private static MenuItem FindItem(Menu menu, string id)
        {
            var items = menu.Items.Where(x => x.Visible).ToList();
            int wanted = ResourceTable.IdOf(id);
            return items.FirstOrDefault(x => x.ItemId != 0 && (x.ItemId == wanted || string.Equals(ResourceTable.IdName(x.ItemId), id, StringComparison.OrdinalIgnoreCase)))
                ?? items.FirstOrDefault(x => string.Equals(x.Title, id, StringComparison.OrdinalIgnoreCase))
                ?? (int.TryParse(id, out var n) && n >= 0 && n < items.Count ? items[n] : null);
        }

        #endregion

        #region Screen

        private static IEnumerable<View> Roots()
        {
            var dialog = AppHost.Dialogs.LastOrDefault();
            if (dialog != null)
            {
                if (dialog.ContentView != null)
                {
                    yield return dialog.ContentView;
                }
                yield break;
            }
            var top = AppHost.Top;
            if (top != null)
            {
                yield return top.HostWindow.Decor;
                foreach (var overlay in top.HostWindow.Overlays)
                {
                    yield return overlay;
                }
            }
        }

        internal static IEnumerable<View> Views(View view)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                yield break;
            }
            yield return view;
            foreach (var child in Children(view))
            {
                foreach (var descendant in Views(child))
                {
                    yield return descendant;
                }
            }
        }

        private static IEnumerable<View> Children(View view)
        {
            switch (view)
            {
                case AndroidX.ViewPager.Widget.ViewPager pager:
                    var page = pager.CurrentPage;
                    return page != null ? new[] { page } : new View[0];
                case AndroidX.DrawerLayout.Widget.DrawerLayout drawer:
                    return drawer.Children.Where(x => drawer.Open || !drawer.IsDrawer(x)).ToList();
                case ViewGroup group:
                    return group.Children.ToList();
                default:
                    return new View[0];
            }
        }

        private static List<View> Matches(string id)
        {
            var views = Roots().SelectMany(Views).ToList();
            int wanted = ResourceTable.IdOf(id);
            var byId = views.Where(x => x.Id != 0 && (x.Id == wanted || string.Equals(ResourceTable.IdName(x.Id), id, StringComparison.OrdinalIgnoreCase))).ToList();
            if (byId.Count > 0)
            {
                return byId;
            }
            var byText = views.Where(x => x is TextView t && string.Equals(t.Text, id, StringComparison.OrdinalIgnoreCase)).ToList();
            if (byText.Count > 0)
            {
                return byText;
            }
            return views.Where(x => x.Id == 0 && string.Equals(x.GetType().Name, id, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        public static string Screen()
        {
            return Looper.Invoke(() =>
            {
                var text = new StringBuilder();
                var top = AppHost.Top;
                if (top == null)
                {
                    text.AppendLine("(no activity)");
                }
                else
                {
                    bool up = top is AndroidX.AppCompat.App.AppCompatActivity compat && compat.HomeAsUp;
                    text.AppendLine("activity: " + top.GetType().Name + " \"" + top.Title + "\"" + (up ? " [home]" : string.Empty));
                    Render(top.HostWindow.Decor, 1, text);
                    foreach (var overlay in top.HostWindow.Overlays)
                    {
                        Render(overlay, 1, text);
                    }
                    var items = top.OptionsMenu?.Items.Where(x => x.Visible).ToList();
                    if (items != null && items.Count > 0)
                    {
                        text.AppendLine("menu: " + string.Join(", ", items.Select(Describe)));
                    }
                }
                if (AppHost.Popup != null)
                {
                    text.AppendLine("popup: " + string.Join(", ", AppHost.Popup.Items.Items.Where(x => x.Visible).Select(Describe)));
                }
                foreach (var dialog in AppHost.Dialogs)
                {
                    var parts = new[] { dialog.TitleText, dialog.MessageText }.Where(x => !string.IsNullOrEmpty(x)).Select(x => "\"" + x + "\"");
                    text.AppendLine(("dialog: " + string.Join(" ", parts)).TrimEnd());
                    if (dialog.ContentView != null)
                    {
                        Render(dialog.ContentView, 1, text);
                    }
                    if (dialog.Items != null)
                    {
                        for (int i = 0; i < dialog.Items.Length; i++)
                        {
                            text.AppendLine("  [" + i + "] " + dialog.Items[i]);
                        }
                    }
                    if (dialog.Buttons.Count > 0)
                    {
                        text.AppendLine("  buttons: " + string.Join(", ", dialog.Buttons.Reverse().Select(x => (x.Key == -1 ? "positive" : x.Key == -2 ? "negative" : "neutral") + " \"" + x.Value.Text + "\"")));
                    }
                }
                if (AppHost.Camera.IsOpen)
                {
                    text.AppendLine("camera: scanning");
                }
                lock (AppHost.Output)
                {
                    foreach (var line in AppHost.Output)
                    {
                        text.AppendLine(line);
                    }
                    AppHost.Output.Clear();
                }
                return text.ToString();
            });
        }

        private static string Describe(MenuItem item)
        {
            var name = ResourceTable.IdName(item.ItemId);
            return (name ?? "-") + " \"" + item.Title + "\"" + (item.Enabled ? string.Empty : " [disabled]");
        }

        private static void Render(View view, int depth, StringBuilder text)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }
            var line = Line(view)?.Replace("\r", string.Empty).Replace("\n", "\\n");
            if (line != null)
            {
                text.Append(' ', depth * 2).AppendLine(line);
            }
            if (view is AndroidX.RecyclerView.Widget.RecyclerView list)
            {
                for (int i = 0; i < list.Holders.Count; i++)
                {
                    var parts = Views(list.Holders[i].ItemView).Select(Brief).Where(x => x != null).Select(x => x.Replace("\r", string.Empty).Replace("\n", "\\n"));
                    text.Append(' ', depth * 2 + 2).AppendLine("[" + i + "] " + string.Join(" | ", parts));
                }
                return;
            }
            if (view is Spinner)
            {
                return;
            }
            foreach (var child in Children(view))
            {
                Render(child, line != null ? depth + 1 : depth, text);
            }
        }

        private static string Flags(View view)
        {
            var flags = string.Empty;
            if (view is CompoundButton compound)
            {
                flags += compound.Checked ? " [x]" : " [ ]";
            }
            if (!view.Enabled)
            {
                flags += " [disabled]";
            }
            return flags;
        }

        private static string Error(View view)
        {
            for (var parent = view.ParentGroup; parent != null; parent = parent.ParentGroup)
            {
                if (parent is Google.Android.Material.TextField.TextInputLayout layout)
                {
                    return layout.ErrorEnabled && !string.IsNullOrEmpty(layout.Error) ? " error=\"" + layout.Error + "\"" : string.Empty;
                }
            }
            return string.Empty;
        }

        private static string Hint(View view)
        {
            if (view is TextView text && !string.IsNullOrEmpty(text.Hint))
            {
                return text.Hint;
            }
            for (var parent = view.ParentGroup; parent != null; parent = parent.ParentGroup)
            {
                if (parent is Google.Android.Material.TextField.TextInputLayout layout)
                {
                    return layout.Hint;
                }
            }
            return null;
        }

        private static string Line(View view)
        {
            var id = ResourceTable.IdName(view.Id);
            var head = (id ?? "-") + " " + view.GetType().Name;
            switch (view)
            {
                case EditText edit:
                    var hint = Hint(edit);
                    return head + " \"" + edit.Text + "\"" + (string.IsNullOrEmpty(edit.Text) && hint != null ? " hint=\"" + hint + "\"" : string.Empty) + Error(edit) + Flags(view);
                case TextView label:
                    if (id == null && string.IsNullOrEmpty(label.Text) && label.ClickListener == null)
                    {
                        return null;
                    }
                    return head + " \"" + label.Text + "\"" + Flags(view);
                case Spinner spinner:
                    var options = Enumerable.Range(0, spinner.Count).Select(i => (i == spinner.SelectedItemPosition ? "*" : string.Empty) + spinner.ItemText(i));
                    return head + " [" + string.Join(" | ", options) + "]" + Flags(view);
                case AndroidX.RecyclerView.Widget.RecyclerView list:
                    return head + " (" + list.Holders.Count + " items)";
                case Google.Android.Material.Tabs.TabLayout tabs when tabs.Pager?.Adapter != null:
                    var titles = Enumerable.Range(0, tabs.Pager.Adapter.Count).Select(i => (i == tabs.Pager.CurrentItem ? "*" : string.Empty) + tabs.Pager.Title(i));
                    return head + " [" + string.Join(" | ", titles) + "]";
                case AndroidX.ViewPager.Widget.ViewPager pager when pager.Adapter != null:
                    var pages = Enumerable.Range(0, pager.Adapter.Count).Select(i => (i == pager.CurrentItem ? "*" : string.Empty) + pager.Title(i));
                    return head + " [" + string.Join(" | ", pages) + "]";
                case AndroidX.AppCompat.Widget.SearchView search:
                    return head + " \"" + search.Query + "\"" + (string.IsNullOrEmpty(search.Query) && search.QueryHint != null ? " hint=\"" + search.QueryHint + "\"" : string.Empty);
                case AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout swipe:
                    return swipe.Refreshing ? head + " [refreshing]" : null;
                default:
                    return id != null && view.ClickListener != null ? head + Flags(view) : null;
            }
        }

        private static string Brief(View view)
        {
            var id = ResourceTable.IdName(view.Id);
            switch (view)
            {
                case TextView text when !string.IsNullOrEmpty(text.Text) || text is EditText:
                    return (id != null ? id + " " : string.Empty) + "\"" + text.Text + "\"" + Flags(view);
                case CompoundButton check:
                    return (id ?? "check") + Flags(view);
                default:
                    return null;
            }
        }

        #endregion
    }
}
