// Stands in for Android.App: activities (their lifecycle is run by the host runtime), the application, dialogs and the manifest attributes.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1
    }

    [Flags]
    public enum MoveTaskFlags
    {
        WithHome = 2
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }

        public string Theme { get; set; }

        public string Label { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }

        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }

        public string DataScheme { get; set; }

        public string[] Categories { get; set; }
    }

    public class ActionBar : Java.Lang.Object
    {
    }

    public class ActivityManager : Java.Lang.Object
    {
        /// <summary>
        /// The call does nothing in this stub, unlike Android, where it brings the given task to
        /// the foreground.
        /// </summary>
        public void MoveTaskToFront(int taskId, MoveTaskFlags flags)
        {
        }
    }

    public class Application : ContextWrapper
    {
        public Application()
        {
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        public static Context Context => AppHost.Application;

        public virtual void OnCreate()
        {
        }

        public virtual void OnTerminate()
        {
        }

        public virtual void OnTrimMemory(TrimMemory level)
        {
        }
    }

    public class Activity : ContextThemeWrapper
    {
        internal HostWindow HostWindow;
        internal ActivityState State;
        internal bool Finishing;
        internal object Requester;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal Menu OptionsMenu;
        internal View Focus;
        private string title;

        public Activity()
        {
            HostWindow = new HostWindow(this);
        }

        public Window Window => HostWindow;

        public IWindowManager WindowManager => HostWindow;

        public Application Application => AppHost.Application;

        public override Context ApplicationContext => AppHost.Application;

        public Intent Intent { get; set; }

        /// <summary>
        /// The task id is fixed at 1 in this stub, while Android returns the id of the task the
        /// activity actually runs in.
        /// </summary>
        public int TaskId => 1;

        /// <summary>
        /// The requested orientation is only stored here and nothing rotates, whereas on Android
        /// setting it can change the screen orientation and restart the activity.
        /// </summary>
        public ScreenOrientation RequestedOrientation { get; set; }

        public View CurrentFocus => Focus;

        public virtual MenuInflater MenuInflater => new MenuInflater(this);

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public void SetTitle(int titleId)
        {
            title = GetString(titleId);
        }

        public View FindViewById(int id)
        {
            return HostWindow.DecorView.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return View.Cast<T>(FindViewById(id), id);
        }

        public virtual void SetContentView(int layoutResId)
        {
            HostWindow.Content.RemoveAllViews();
            LayoutInflater.From(this).Inflate(layoutResId, HostWindow.Content, true);
        }

        public virtual void SetContentView(View view)
        {
            HostWindow.Content.RemoveAllViews();
            HostWindow.Content.AddView(view);
        }

        public override void StartActivity(Intent intent)
        {
            AppHost.StartActivity(this, intent, -1, null);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            AppHost.StartActivity(this, intent, requestCode, this);
        }

        public virtual void Finish()
        {
            AppHost.Finish(this);
        }

        public void SetResult(Result resultCode)
        {
            ResultCode = resultCode;
            ResultData = null;
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void RunOnUiThread(Action action)
        {
            Looper.RunOnUiThread(action);
        }

        public void InvalidateOptionsMenu()
        {
            AppHost.InvalidateMenu(this);
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnStart()
        {
        }

        protected internal virtual void OnRestart()
        {
        }

        protected internal virtual void OnPostCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPostResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }

        protected internal virtual void OnStop()
        {
        }

        protected internal virtual void OnDestroy()
        {
        }

        protected internal virtual void OnNewIntent(Intent intent)
        {
        }

        protected internal virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        protected internal virtual bool OnPrepareOptionsPanel(View view, IMenu menu)
        {
            return OnPrepareOptionsMenu(menu);
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            return false;
        }

        /// <summary>
        /// Touch events are neither passed to the window nor to any view and false is returned,
        /// while Android's Activity hands the event to its window and returns true when a view
        /// consumes it.
        /// </summary>
        public virtual bool DispatchTouchEvent(MotionEvent ev)
        {
            return false;
        }

        public virtual void OnWindowFocusChanged(bool hasFocus)
        {
        }

        public virtual void OnConfigurationChanged(Configuration newConfig)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        internal virtual bool CreatePanelMenu(IMenu menu)
        {
            return OnCreateOptionsMenu(menu);
        }

        internal virtual bool PreparePanel(IMenu menu)
        {
            return OnPrepareOptionsPanel(null, menu);
        }

        internal virtual bool MenuItemSelected(IMenuItem item)
        {
            return OnOptionsItemSelected(item);
        }

        internal virtual void MoveFragments(int state)
        {
        }
    }

    public class Dialog : Java.Lang.Object
    {
        internal string TitleText;
        internal string MessageText;
        internal View ContentView;
        internal readonly SortedDictionary<int, DialogButton> Buttons = new SortedDictionary<int, DialogButton>();
        internal string[] Items;
        internal EventHandler<DialogClickEventArgs> ItemHandler;
        internal bool Cancelable = true;

        public Dialog(Context context)
        {
            Context = context;
        }

        public event EventHandler DismissEvent;

        public Context Context { get; }

        internal bool IsShowing { get; private set; }

        public void SetTitle(string title)
        {
            TitleText = title;
        }

        public void SetTitle(int titleId)
        {
            TitleText = Context.GetString(titleId);
        }

        public void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }

        public void SetContentView(View view)
        {
            ContentView = view;
        }

        public virtual void Show()
        {
            if (!IsShowing)
            {
                IsShowing = true;
                AppHost.ShowDialog(this);
            }
        }

        public virtual void Hide()
        {
            if (IsShowing)
            {
                IsShowing = false;
                AppHost.RemoveDialog(this);
            }
        }

        public virtual void Dismiss()
        {
            if (IsShowing)
            {
                Hide();
                DismissEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void Cancel()
        {
            Dismiss();
        }

        internal bool WaitsForUser => Buttons.Count > 0 || Items != null || (ContentView != null && ContentView.HasInput());
    }

    internal class DialogButton
    {
        internal string Text;
        internal EventHandler<DialogClickEventArgs> Handler;
    }
}
