// Stands in for AndroidX.AppCompat (App, Content.Res, Widget), AndroidX.CardView, AndroidX.Core and AndroidX.DrawerLayout.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : global::AndroidX.Fragment.App.FragmentActivity
    {
        private readonly HostActionBar actionBar = new HostActionBar();

        public ActionBar SupportActionBar => actionBar;

        internal bool HomeAsUp => actionBar.HomeAsUp;
    }

    public abstract class AppCompatDelegate : Java.Lang.Object
    {
        public static bool CompatVectorFromResourcesEnabled { get; set; }
    }

    public abstract class ActionBar : Java.Lang.Object
    {
        public float Elevation { get; set; }

        internal bool HomeAsUp;

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
            HomeAsUp = showHomeAsUp;
        }

        /// <summary>
        /// Here the call only ever sets HomeAsUp and a false argument leaves it as it was, unlike
        /// AndroidX, where it controls whether the home button can be clicked and does not show the
        /// up arrow.
        /// </summary>
        public void SetHomeButtonEnabled(bool enabled)
        {
            HomeAsUp |= enabled;
        }

        /// <summary>
        /// Empty in this stub, unlike AndroidX, which replaces the up indicator with the given
        /// drawable.
        /// </summary>
        public void SetHomeAsUpIndicator(int resId)
        {
        }
    }

    internal class HostActionBar : ActionBar
    {
    }

    public class ActionBarDrawerToggle : Java.Lang.Object, global::AndroidX.DrawerLayout.Widget.DrawerLayout.IDrawerListener
    {
        private readonly global::AndroidX.DrawerLayout.Widget.DrawerLayout drawer;

        public ActionBarDrawerToggle(global::Android.App.Activity activity, global::AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            drawer = drawerLayout;
        }

        /// <summary>
        /// Empty in this stub, unlike AndroidX, which brings the indicator in line with the
        /// drawer's open or closed state.
        /// </summary>
        public void SyncState()
        {
        }

        public void OnConfigurationChanged(Configuration newConfig)
        {
        }

        public bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item != null && item.ItemId == global::Android.Resource.Id.Home)
            {
                if (drawer.IsDrawerOpen(GravityFlags.Start))
                {
                    drawer.CloseDrawer(GravityFlags.Start);
                }
                else
                {
                    drawer.OpenDrawer(GravityFlags.Start);
                }
                return true;
            }
            return false;
        }
    }

    public class AlertDialog : global::Android.App.Dialog
    {
        public AlertDialog(Context context) : base(context)
        {
        }

        public void SetMessage(string message)
        {
            MessageText = message;
        }

        public void SetView(View view)
        {
            ContentView = view;
        }

        internal void SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
        {
            Buttons[which] = new global::Android.App.DialogButton { Text = text, Handler = handler };
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Context context;
            private readonly AlertDialog dialog;

            public Builder(Context context)
            {
                this.context = context;
                dialog = new AlertDialog(context);
            }

            public Context Context => context;

            public Builder SetTitle(string title)
            {
                dialog.TitleText = title;
                return this;
            }

            public Builder SetTitle(int titleId)
            {
                dialog.TitleText = context.GetString(titleId);
                return this;
            }

            public Builder SetMessage(string message)
            {
                dialog.MessageText = message;
                return this;
            }

            public Builder SetMessage(int messageId)
            {
                dialog.MessageText = context.GetString(messageId);
                return this;
            }

            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                return SetPositiveButton(context.GetString(textId), handler);
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.SetButton(-1, text, handler);
                return this;
            }

            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                return SetNegativeButton(context.GetString(textId), handler);
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.SetButton(-2, text, handler);
                return this;
            }

            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                return SetNeutralButton(context.GetString(textId), handler);
            }

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.SetButton(-3, text, handler);
                return this;
            }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Items = items;
                dialog.ItemHandler = handler;
                return this;
            }

            public Builder SetView(View view)
            {
                dialog.ContentView = view;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                dialog.Cancelable = cancelable;
                return this;
            }

            /// <summary>
            /// Create and Show hand back the one dialog made in the Builder constructor, so later
            /// setter calls still change it, unlike AndroidX, which builds a new dialog on each
            /// call.
            /// </summary>
            public AlertDialog Create()
            {
                return dialog;
            }

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }
}

namespace AndroidX.AppCompat.Content.Res
{
    public class AppCompatResources
    {
        /// <summary>
        /// Loads nothing and never fails on an unknown id, unlike AndroidX, which inflates the
        /// resource and throws if it is missing.
        /// </summary>
        public static Drawable GetDrawable(Context context, int resId)
        {
            return new BlankDrawable { ResourceId = resId };
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class AppCompatImageButton : ImageButton
    {
        public AppCompatImageButton(Context context) : base(context)
        {
        }

        public AppCompatImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context context) : base(context)
        {
        }

        public AppCompatEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class SearchView : LinearLayout
    {
        private IOnQueryTextListener queryListener;
        private IOnCloseListener closeListener;
        private View.IOnClickListener searchClickListener;

        public SearchView(Context context) : base(context)
        {
        }

        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public interface IOnQueryTextListener
        {
            bool OnQueryTextChange(string newText);

            bool OnQueryTextSubmit(string query);
        }

        public interface IOnCloseListener
        {
            bool OnClose();
        }

        internal string Query { get; private set; } = string.Empty;

        internal string QueryHint { get; set; }

        /// <summary>
        /// Empty in this stub, unlike AndroidX, which sets whether the search view starts collapsed
        /// to an icon.
        /// </summary>
        public void SetIconifiedByDefault(bool iconified)
        {
        }

        public void SetOnQueryTextListener(IOnQueryTextListener listener)
        {
            queryListener = listener;
        }

        public void SetOnSearchClickListener(View.IOnClickListener listener)
        {
            searchClickListener = listener;
        }

        public void SetOnCloseListener(IOnCloseListener listener)
        {
            closeListener = listener;
        }

        internal void SetQuery(string query, bool submit)
        {
            Query = query ?? string.Empty;
            queryListener?.OnQueryTextChange(Query);
            if (submit)
            {
                queryListener?.OnQueryTextSubmit(Query);
            }
        }

        internal override bool PerformClick()
        {
            searchClickListener?.OnClick(this);
            return true;
        }

        internal void Close()
        {
            if (closeListener == null || !closeListener.OnClose())
            {
                SetQuery(string.Empty, false);
            }
        }

        internal override bool HasInput()
        {
            return true;
        }
    }

    public class PopupMenu : Java.Lang.Object, IHostPopup
    {
        private readonly Context context;
        private readonly global::Android.Views.Menu menu;
        private IOnMenuItemClickListener listener;

        /// <summary>
        /// The anchor and gravity arguments are ignored in this stub.
        /// </summary>
        public PopupMenu(Context context, View anchor, int gravity)
        {
            this.context = context;
            menu = new global::Android.Views.Menu(context);
        }

        public interface IOnMenuItemClickListener
        {
            bool OnMenuItemClick(IMenuItem item);
        }

        public IMenu Menu => menu;

        public MenuInflater MenuInflater => new MenuInflater(context);

        global::Android.Views.Menu IHostPopup.Items => menu;

        public void Inflate(int menuRes)
        {
            MenuInflater.Inflate(menuRes, menu);
        }

        public void SetOnMenuItemClickListener(IOnMenuItemClickListener listener)
        {
            this.listener = listener;
        }

        public void Show()
        {
            AppHost.ShowPopup(this);
        }

        public void Dismiss()
        {
            AppHost.DismissPopup(this);
        }

        bool IHostPopup.Click(IMenuItem item)
        {
            return listener != null && listener.OnMenuItemClick(item);
        }
    }
}

namespace AndroidX.CardView.Widget
{
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context)
        {
        }

        public CardView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Empty in this stub, unlike AndroidX, which sets the card's background color.
        /// </summary>
        public void SetCardBackgroundColor(int color)
        {
        }
    }
}

namespace AndroidX.Core.App
{
    public class ActivityCompat : AndroidX.Core.Content.ContextCompat
    {
        /// <summary>
        /// The user is never asked here: every entry in results keeps the default Permission value
        /// and the callback is posted to the looper, unlike Android, which shows the system prompt
        /// and reports the user's answers.
        /// </summary>
        public static void RequestPermissions(global::Android.App.Activity activity, string[] permissions, int requestCode)
        {
            var results = new Permission[permissions.Length];
            Looper.Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, results));
        }

        public static bool ShouldShowRequestPermissionRationale(global::Android.App.Activity activity, string permission)
        {
            // Fixed false in this stub, unlike AndroidX, where the answer depends on earlier
            // denials.
            return false;
        }
    }
}

namespace AndroidX.Core.Content
{
    public class ContextCompat
    {
        public static int GetColor(Context context, int id)
        {
            return ResourceTable.GetColor(id);
        }

        public static Permission CheckSelfPermission(Context context, string permission)
        {
            // Fixed Granted in this stub, unlike AndroidX, which checks what the app actually
            // holds.
            return Permission.Granted;
        }
    }

    public class FileProvider
    {
        public static global::Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            return global::Android.Net.Uri.Parse("file://" + file.AbsolutePath);
        }
    }
}

namespace AndroidX.Core.Graphics.Drawable
{
    public class DrawableCompat
    {
        public static global::Android.Graphics.Drawables.Drawable Wrap(global::Android.Graphics.Drawables.Drawable drawable)
        {
            return drawable;
        }

        public static void SetTint(global::Android.Graphics.Drawables.Drawable drawable, int tint)
        {
            // Drawables other than BlankDrawable are left untinted, unlike AndroidX, which tints
            // any drawable.
            if (drawable is BlankDrawable blank)
            {
                blank.Tint = tint;
            }
        }
    }
}

namespace AndroidX.Core.View
{
    public static class ViewCompat
    {
        public static void SetElevation(global::Android.Views.View view, float elevation)
        {
            if (view != null)
            {
                view.Elevation = elevation;
            }
        }
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    public class DrawerLayout : ViewGroup
    {
        private readonly List<IDrawerListener> listeners = new List<IDrawerListener>();
        internal bool Open;

        public DrawerLayout(Context context) : base(context)
        {
        }

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Declares no callbacks in this stub, unlike AndroidX, whose listener gets slide, open,
        /// close and state-change events.
        /// </summary>
        public interface IDrawerListener
        {
        }

        public void AddDrawerListener(IDrawerListener listener)
        {
            listeners.Add(listener);
        }

        public void RemoveDrawerListener(IDrawerListener listener)
        {
            listeners.Remove(listener);
        }

        /// <summary>
        /// Gravity is ignored, one flag stands for every drawer, and listeners are not told, unlike
        /// AndroidX.
        /// </summary>
        public void OpenDrawer(GravityFlags gravity)
        {
            Open = true;
        }

        public void CloseDrawer(GravityFlags gravity)
        {
            Open = false;
        }

        internal bool IsDrawerOpen(GravityFlags gravity)
        {
            return Open;
        }

        internal bool IsDrawer(View child)
        {
            child.Attributes.TryGetValue("layout_gravity", out var gravity);
            return gravity == "start" || gravity == "left" || (gravity == null && Children.IndexOf(child) > 0);
        }
    }
}
