// Stands in for Android.Widget: text views, buttons, check boxes, images, layouts, spinners, toasts and popup menus as plain objects.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public enum LayoutRules
    {
        AlignParentLeft = 9,
        AlignParentBottom = 12
    }

    public class TextView : View
    {
        private string text = string.Empty;
        private readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        internal IOnEditorActionListener EditorListener;

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// The style attribute is ignored here, unlike Android, which applies it as the default
        /// style.
        /// </summary>
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        public interface IOnEditorActionListener
        {
            bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e);
        }

        public virtual string Text
        {
            get
            {
                return text;
            }
            set
            {
                var old = text;
                var now = value ?? string.Empty;
                foreach (var watcher in watchers.ToArray())
                {
                    watcher.BeforeTextChanged(new Java.Lang.String(old), 0, old.Length, now.Length);
                }
                text = now;
                foreach (var watcher in watchers.ToArray())
                {
                    watcher.OnTextChanged(new Java.Lang.String(now), 0, old.Length, now.Length);
                }
                foreach (var watcher in watchers.ToArray())
                {
                    watcher.AfterTextChanged(new Editable(now));
                }
            }
        }

        public string Hint { get; set; }

        public GravityFlags Gravity { get; set; }

        public InputTypes InputType { get; set; }

        internal ImeAction ImeOptions { get; set; }

        public void SetText(int resid)
        {
            Text = Context.GetString(resid);
        }

        /// <summary>
        /// The colour is ignored in this stub, whereas Android changes the text colour.
        /// </summary>
        public void SetTextColor(Color color)
        {
        }

        public void SetTextSize(ComplexUnitType unit, float size)
        {
        }

        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Drawable start, Drawable top, Drawable end, Drawable bottom)
        {
        }

        public void SetOnEditorActionListener(IOnEditorActionListener l)
        {
            EditorListener = l;
        }

        public void AddTextChangedListener(ITextWatcher watcher)
        {
            watchers.Add(watcher);
        }

        public void RemoveTextChangedListener(ITextWatcher watcher)
        {
            watchers.Remove(watcher);
        }

        internal bool OnEditorAction(ImeAction action)
        {
            return EditorListener != null && EditorListener.OnEditorAction(this, action, null);
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        internal override bool HasInput()
        {
            return Visibility == ViewStates.Visible;
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }
    }

    public abstract class CompoundButton : Button
    {
        private bool isChecked;
        private IOnCheckedChangeListener checkedListener;

        protected CompoundButton(Context context) : base(context)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public interface IOnCheckedChangeListener
        {
            void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
        }

        public bool Checked
        {
            get
            {
                return isChecked;
            }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    checkedListener?.OnCheckedChanged(this, value);
                }
            }
        }

        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener)
        {
            checkedListener = listener;
        }

        internal void Toggle()
        {
            Checked = !Checked;
        }

        /// <summary>
        /// True is returned even when no click listener is set, whereas Android's CompoundButton
        /// returns whether a listener handled the click.
        /// </summary>
        internal override bool PerformClick()
        {
            Toggle();
            base.PerformClick();
            return true;
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Drawable Drawable { get; private set; }

        public void SetImageResource(int resId)
        {
            Drawable = resId == 0 ? null : new BlankDrawable { ResourceId = resId };
        }

        public void SetImageDrawable(Drawable drawable)
        {
            Drawable = drawable;
        }

        public void SetImageBitmap(Bitmap bm)
        {
            Drawable = bm == null ? null : new BitmapDrawable(bm);
        }

        /// <summary>
        /// The filter is ignored here, unlike Android, which tints the drawn image with it.
        /// </summary>
        public void SetColorFilter(ColorFilter cf)
        {
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public GravityFlags Gravity { get; set; }
        }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Orientation Orientation { get; set; }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            internal readonly List<LayoutRules> Rules = new List<LayoutRules>();

            public LayoutParams(int w, int h) : base(w, h)
            {
            }

            public void AddRule(LayoutRules verb)
            {
                Rules.Add(verb);
            }
        }
    }

    public class Toast : Java.Lang.Object
    {
        private readonly string text;

        private Toast(string text)
        {
            this.text = text;
        }

        public static Toast MakeText(Context context, int resId, ToastLength duration)
        {
            return new Toast(context.GetString(resId));
        }

        /// <summary>
        /// The duration is ignored and the text is handed to the host, whereas Android shows the
        /// toast for a short or long time.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(text);
        }

        public void Show()
        {
            AppHost.ShowToast(text);
        }
    }

    public interface ISpinnerAdapter
    {
        int Count { get; }
    }

    public class ArrayAdapter : Java.Lang.Object, ISpinnerAdapter
    {
        private readonly List<object> items = new List<object>();
        internal event Action Changed;

        public ArrayAdapter(Context context, int textViewResourceId)
        {
        }

        public ArrayAdapter(Context context, int textViewResourceId, IList objects)
        {
            foreach (var item in objects)
            {
                items.Add(item);
            }
        }

        public int Count => items.Count;

        public void SetDropDownViewResource(int resource)
        {
        }

        public void Add(object item)
        {
            items.Add(item);
            NotifyDataSetChanged();
        }

        public void AddAll(ICollection collection)
        {
            foreach (var item in collection)
            {
                items.Add(item);
            }
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            items.Clear();
            NotifyDataSetChanged();
        }

        public void NotifyDataSetChanged()
        {
            Changed?.Invoke();
        }

        internal string ItemText(int position)
        {
            return items[position]?.ToString();
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public interface IOnItemSelectedListener
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);

            void OnNothingSelected(AdapterView parent);
        }

        public IOnItemSelectedListener OnItemSelectedListener { get; set; }
    }

    public abstract class AbsSpinner : AdapterView
    {
        protected AbsSpinner(Context context) : base(context)
        {
        }

        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class Spinner : AbsSpinner
    {
        private ISpinnerAdapter adapter;
        private int selected = -1;
        private int reported = -1;

        public Spinner(Context context) : base(context)
        {
        }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ISpinnerAdapter Adapter
        {
            get
            {
                return adapter;
            }
            set
            {
                if (adapter is ArrayAdapter old)
                {
                    old.Changed -= AppHost.RequestLayout;
                }
                adapter = value;
                if (adapter is ArrayAdapter now)
                {
                    now.Changed += AppHost.RequestLayout;
                }
                selected = adapter != null && adapter.Count > 0 ? 0 : -1;
                AppHost.RequestLayout();
            }
        }

        public int SelectedItemPosition => selected;

        public int Count => adapter?.Count ?? 0;

        public void SetSelection(int position)
        {
            selected = position;
            AppHost.RequestLayout();
        }

        public void SetSelection(int position, bool animate)
        {
            selected = position;
            Layout();
        }

        internal string ItemText(int position)
        {
            return (adapter as ArrayAdapter)?.ItemText(position) ?? string.Empty;
        }

        internal void Pick(int position)
        {
            selected = position;
            Layout();
        }

        internal void Layout()
        {
            if (selected < 0 && Count > 0)
            {
                selected = 0;
            }
            if (selected >= Count)
            {
                selected = Count - 1;
            }
            if (selected != reported)
            {
                reported = selected;
                if (OnItemSelectedListener != null)
                {
                    if (selected >= 0)
                    {
                        // The selected view is passed as null and the id equals the position,
                        // while Android passes the view shown for the item.
                        OnItemSelectedListener.OnItemSelected(this, null, selected, selected);
                    }
                    else
                    {
                        OnItemSelectedListener.OnNothingSelected(this);
                    }
                }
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
        private IOnMenuItemClickListener listener;
        private readonly Menu menu;

        /// <summary>
        /// The anchor view and gravity are ignored in this stub, while Android places the popup
        /// next to the anchor.
        /// </summary>
        public PopupMenu(Context context, View anchor)
        {
            this.context = context;
            menu = new Menu(context);
        }

        public PopupMenu(Context context, View anchor, GravityFlags gravity) : this(context, anchor)
        {
        }

        public interface IOnMenuItemClickListener
        {
            bool OnMenuItemClick(IMenuItem item);
        }

        public IMenu Menu => menu;

        public MenuInflater MenuInflater => new MenuInflater(context);

        Menu IHostPopup.Items => menu;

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
