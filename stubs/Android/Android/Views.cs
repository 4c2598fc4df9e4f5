// Stands in for Android.Views and Android.Views.InputMethods: views as plain objects (ids, visibility, enabled, tags, listeners), view groups, windows, menus and inflaters.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum WindowManagerFlags
    {
        NotFocusable = 8,
        KeepScreenOn = 128
    }

    public enum WindowManagerTypes
    {
        ApplicationPanel = 1000
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Center = 17,
        Top = 48,
        Bottom = 80,
        Start = 8388611,
        End = 8388613
    }

    public enum Keycode
    {
        VolumeUp = 24,
        VolumeDown = 25
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1
    }

    public class KeyEvent : Java.Lang.Object
    {
        internal KeyEvent(KeyEventActions action)
        {
            Action = action;
        }

        public KeyEventActions Action { get; }
    }

    public class MotionEvent : Java.Lang.Object
    {
        internal MotionEvent(MotionEventActions action)
        {
            Action = action;
        }

        public MotionEventActions Action { get; }
    }

    public class ContextThemeWrapper : ContextWrapper
    {
    }

    public interface IViewParent
    {
        IViewParent Parent { get; }
    }

    public interface IViewManager
    {
        void AddView(View view, ViewGroup.LayoutParams @params);
    }

    public interface IWindowManager : IViewManager
    {
        Display DefaultDisplay { get; }

        void RemoveViewImmediate(View view);
    }

    public class Display : Java.Lang.Object
    {
        /// <summary>
        /// Only width, height, density and scaled density are copied; Android also fills fields
        /// such as dpi values, which stay unset here.
        /// </summary>
        public void GetMetrics(DisplayMetrics outMetrics)
        {
            var metrics = AppHost.Resources.DisplayMetrics;
            outMetrics.WidthPixels = metrics.WidthPixels;
            outMetrics.HeightPixels = metrics.HeightPixels;
            outMetrics.Density = metrics.Density;
            outMetrics.ScaledDensity = metrics.ScaledDensity;
        }
    }

    public abstract class Window : Java.Lang.Object
    {
        internal WindowManagerFlags Flags;

        internal Window()
        {
        }

        public abstract View DecorView { get; }

        /// <summary>
        /// The resource is ignored here, unlike Android, which sets it as the window background.
        /// </summary>
        public void SetBackgroundDrawableResource(int resId)
        {
        }

        public void AddFlags(WindowManagerFlags flags)
        {
            Flags |= flags;
        }

        public void ClearFlags(WindowManagerFlags flags)
        {
            Flags &= ~flags;
        }
    }

    internal class HostWindow : Window, IWindowManager
    {
        internal readonly FrameLayout Decor;
        internal readonly FrameLayout Content;
        internal readonly List<View> Overlays = new List<View>();

        internal HostWindow(Context context)
        {
            Decor = new FrameLayout(context);
            Content = new FrameLayout(context) { Id = Android.Resource.Id.Content };
            Decor.AddView(Content);
            Decor.OwnWindow = this;
        }

        public override View DecorView => Decor;

        public Display DefaultDisplay { get; } = new Display();

        public void AddView(View view, ViewGroup.LayoutParams @params)
        {
            view.LayoutParameters = @params;
            view.Overlay = this;
            Overlays.Add(view);
        }

        public void RemoveViewImmediate(View view)
        {
            view.Overlay = null;
            Overlays.Remove(view);
        }
    }

    internal class WindowToken : Java.Lang.Object, IBinder
    {
    }

    public class View : Java.Lang.Object
    {
        private static readonly WindowToken token = new WindowToken();
        private ViewStates visibility;
        private bool enabled = true;
        internal IOnClickListener ClickListener;
        internal ViewGroup ParentGroup;
        internal HostWindow Overlay;
        internal Dictionary<string, string> Attributes = new Dictionary<string, string>();

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
            if (attrs is XmlAttributes xml)
            {
                Attributes = xml.Values;
            }
        }

        public interface IOnClickListener
        {
            void OnClick(View v);
        }

        public Context Context { get; }

        public int Id { get; set; }

        public virtual ViewStates Visibility
        {
            get { return visibility; }
            set { visibility = value; }
        }

        public virtual bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public Java.Lang.Object Tag { get; set; }

        public IViewParent Parent => ParentGroup;

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public float Alpha { get; set; } = 1;

        public float TranslationX { get; set; }

        public float ScaleX { get; set; } = 1;

        public float ScaleY { get; set; } = 1;

        public float Elevation { get; set; }

        /// <summary>
        /// Width is always the full screen width in pixels, not the laid-out width Android reports,
        /// which is 0 before layout.
        /// </summary>
        public int Width => AppHost.Resources.DisplayMetrics.WidthPixels;

        /// <summary>
        /// Height is always half the screen height in pixels, whatever the view's layout, unlike
        /// Android, which reports the measured height.
        /// </summary>
        public int Height => AppHost.Resources.DisplayMetrics.HeightPixels / 2;

        /// <summary>
        /// Any view that can reach a window shares one token here, whereas on Android each window
        /// has its own token.
        /// </summary>
        public IBinder WindowToken => Window != null ? token : null;

        internal HostWindow OwnWindow;

        internal HostWindow Window => OwnWindow ?? Overlay ?? ParentGroup?.Window;

        public void SetOnClickListener(IOnClickListener l)
        {
            ClickListener = l;
        }

        internal virtual bool PerformClick()
        {
            if (ClickListener == null)
            {
                return false;
            }
            ClickListener.OnClick(this);
            return true;
        }

        /// <summary>
        /// The resource is ignored here, unlike Android, which loads it as the view's background.
        /// </summary>
        public void SetBackgroundResource(int resId)
        {
        }

        public void Invalidate()
        {
        }

        public void InvalidateDrawable(Drawable drawable)
        {
        }

        /// <summary>
        /// Focus is only recorded on the owning activity and true is always returned, whereas
        /// Android returns false for a view that is not focusable or not visible.
        /// </summary>
        public bool RequestFocus()
        {
            if (Context is Android.App.Activity activity)
            {
                activity.Focus = this;
            }
            return true;
        }

        public void ClearFocus()
        {
            if (Context is Android.App.Activity activity && activity.Focus == this)
            {
                activity.Focus = null;
            }
        }

        public void GetWindowVisibleDisplayFrame(Rect outRect)
        {
            var metrics = AppHost.Resources.DisplayMetrics;
            outRect.Left = 0;
            // The frame is fixed to the whole screen less a top strip of 24 dp (at density 2 the
            // top is 48), whereas Android reports the window's actual visible area, shrinking for
            // system bars and the soft keyboard.
            outRect.Top = (int)(24 * metrics.Density);
            outRect.Right = metrics.WidthPixels;
            outRect.Bottom = metrics.HeightPixels;
        }

        public virtual View FindViewById(int id)
        {
            return Id == id ? this : null;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return Cast<T>(FindViewById(id), id);
        }

        internal static T Cast<T>(View view, int id) where T : View
        {
            if (view == null || view is T)
            {
                return (T)view;
            }
            throw new InvalidCastException("View '" + ResourceTable.Name(id) + "' is " + view.GetType().FullName + ", not " + typeof(T).FullName);
        }

        internal virtual bool HasInput()
        {
            return false;
        }
    }

    public class ViewGroup : View, IViewParent, IViewManager
    {
        internal readonly List<View> Children = new List<View>();
        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public virtual void AddView(View child)
        {
            AddView(child, -1);
        }

        internal virtual void AddView(View child, int index)
        {
            // A child that already has a parent is silently moved here, while Android throws an
            // IllegalStateException until it is removed from its old parent.
            child.ParentGroup?.RemoveView(child);
            child.ParentGroup = this;
            if (index < 0 || index > Children.Count)
            {
                Children.Add(child);
            }
            else
            {
                Children.Insert(index, child);
            }
            AppHost.RequestLayout();
        }

        public void AddView(View child, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child);
        }

        internal void RemoveView(View view)
        {
            if (Children.Remove(view))
            {
                view.ParentGroup = null;
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in Children)
            {
                child.ParentGroup = null;
            }
            Children.Clear();
        }

        public override View FindViewById(int id)
        {
            if (Id == id)
            {
                return this;
            }
            foreach (var child in Children)
            {
                var found = child.FindViewById(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal override bool HasInput()
        {
            foreach (var child in Children)
            {
                if (child.HasInput())
                {
                    return true;
                }
            }
            return false;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            /// <summary>
            /// Margins are discarded in this stub, unlike Android, which stores them for layout.
            /// </summary>
            public void SetMargins(int left, int top, int right, int bottom)
            {
            }
        }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        /// <summary>
        /// Type, flags and format are dropped; only width and height are kept, while Android stores
        /// all of them.
        /// </summary>
        public WindowManagerLayoutParams(int w, int h, WindowManagerTypes type, WindowManagerFlags flags, Format format) : base(w, h)
        {
        }

        public GravityFlags Gravity { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public int WindowAnimations { get; set; }
    }

    public interface IMenuItem
    {
        int ItemId { get; }

        Drawable Icon { get; }

        IMenuItem SetIcon(int iconRes);

        IMenuItem SetEnabled(bool enabled);

        IMenuItem SetTitle(string title);
    }

    public interface IMenu
    {
        IMenuItem FindItem(int id);

        void RemoveItem(int id);

        IMenuItem Add(string title);

        IMenuItem Add(int titleRes);
    }

    internal class MenuItem : Java.Lang.Object, IMenuItem
    {
        private readonly Context context;
        private Drawable icon;

        internal MenuItem(Context context, int id, string title)
        {
            this.context = context;
            ItemId = id;
            Title = title;
        }

        internal string Title;
        internal bool Enabled = true;
        internal bool Visible = true;

        public int ItemId { get; }

        public Drawable Icon => icon ?? (icon = new BlankDrawable());

        public IMenuItem SetIcon(int iconRes)
        {
            icon = new BlankDrawable { ResourceId = iconRes };
            return this;
        }

        public IMenuItem SetEnabled(bool enabled)
        {
            Enabled = enabled;
            return this;
        }

        public IMenuItem SetTitle(string title)
        {
            Title = title;
            return this;
        }

        public override string ToString()
        {
            return Title;
        }
    }

    internal class Menu : Java.Lang.Object, IMenu
    {
        private readonly Context context;
        internal readonly List<MenuItem> Items = new List<MenuItem>();

        internal Menu(Context context)
        {
            this.context = context;
        }

        public IMenuItem FindItem(int id)
        {
            return Items.Find(x => x.ItemId == id);
        }

        public void RemoveItem(int id)
        {
            Items.RemoveAll(x => x.ItemId == id);
        }

        public IMenuItem Add(string title)
        {
            var item = new MenuItem(context, 0, title);
            Items.Add(item);
            return item;
        }

        public IMenuItem Add(int titleRes)
        {
            return Add(context.GetString(titleRes));
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        private readonly Context context;

        internal MenuInflater(Context context)
        {
            this.context = context;
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            // Only menus created by this stub can be inflated; any other IMenu makes the cast
            // throw InvalidCastException, while Android accepts any menu.
            LayoutInflaterImpl.InflateMenu(context, menuRes, (Menu)menu);
        }
    }

    public abstract class LayoutInflater : Java.Lang.Object
    {
        internal LayoutInflater()
        {
        }

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflaterImpl(context);
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        public abstract View Inflate(int resource, ViewGroup root, bool attachToRoot);
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        Unspecified = 0,
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6
    }
}
