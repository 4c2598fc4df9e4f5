// Stands in for AndroidX.RecyclerView, AndroidX.ViewPager and AndroidX.SwipeRefreshLayout: lists bind all their items, pagers create all their pages.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public const int Vertical = 1;
        public const int NoPosition = -1;

        private Adapter adapter;
        internal bool Dirty;
        internal readonly List<ViewHolder> Holders = new List<ViewHolder>();

        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool HasFixedSize { get; set; }

        public void SetAdapter(Adapter adapter)
        {
            if (this.adapter != null)
            {
                this.adapter.Views.Remove(this);
            }
            this.adapter = adapter;
            adapter?.Views.Add(this);
            MarkDirty();
        }

        public Adapter GetAdapter()
        {
            return adapter;
        }

        /// <summary>
        /// The layout manager is discarded; Bind adds item views whether or not one was set,
        /// whereas Android shows nothing without a layout manager.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout)
        {
        }

        /// <summary>
        /// Decorations are dropped, so GetItemOffsets is never called.
        /// </summary>
        public void AddItemDecoration(ItemDecoration decor)
        {
        }

        internal void MarkDirty()
        {
            Dirty = true;
            AppHost.RequestLayout();
        }

        /// <summary>
        /// Unlike Android, which creates holders only for visible items and recycles them, this
        /// clears every child and creates and binds a fresh holder for each of the ItemCount
        /// positions. For example, 3 items give holders at positions 0, 1 and 2.
        /// </summary>
        internal void Bind()
        {
            Dirty = false;
            RemoveAllViews();
            Holders.Clear();
            if (adapter == null)
            {
                return;
            }
            int count = adapter.ItemCount;
            for (int i = 0; i < count; i++)
            {
                var holder = adapter.OnCreateViewHolder(this, adapter.GetItemViewType(i));
                holder.Position = i;
                Holders.Add(holder);
                AddView(holder.ItemView);
                adapter.OnBindViewHolder(holder, i);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Views = new List<RecyclerView>();

            protected Adapter()
            {
            }

            public abstract int ItemCount { get; }

            public virtual int GetItemViewType(int position)
            {
                return 0;
            }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public void NotifyDataSetChanged()
            {
                foreach (var view in Views)
                {
                    view.MarkDirty();
                }
            }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            internal int Position = -1;

            protected ViewHolder(View itemView)
            {
                ItemView = itemView;
            }

            public View ItemView { get; }

            public int AdapterPosition => Position;
        }

        public class State : Java.Lang.Object
        {
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Android.Graphics.Rect outRect, View view, RecyclerView parent, State state)
            {
            }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Vertical = 1;

        public LinearLayoutManager(Context context)
        {
            Orientation = Vertical;
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
        }

        public int Orientation { get; set; }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        internal readonly List<ViewPager> Views = new List<ViewPager>();

        public abstract int Count { get; }

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return null;
        }

        public void NotifyDataSetChanged()
        {
            foreach (var view in Views)
            {
                view.MarkDirty();
            }
        }
    }

    public class ViewPager : ViewGroup
    {
        private PagerAdapter adapter;
        private int current;
        internal bool Dirty;
        internal readonly List<global::AndroidX.Fragment.App.Fragment> PageFragments = new List<global::AndroidX.Fragment.App.Fragment>();
        internal IPageTransformer Transformer;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public interface IPageTransformer
        {
            void TransformPage(View page, float position);
        }

        public PagerAdapter Adapter
        {
            get
            {
                return adapter;
            }
            set
            {
                adapter?.Views.Remove(this);
                adapter = value;
                adapter?.Views.Add(this);
                current = 0;
                MarkDirty();
            }
        }

        public int CurrentItem
        {
            get { return current; }
            set { SetCurrentItem(value, true); }
        }

        public int OffscreenPageLimit { get; set; } = 1;

        /// <summary>
        /// Android clamps the item into the adapter's range and can animate. This stores the value
        /// unclamped and ignores smoothScroll, then refreshes visibility hints and transformer
        /// offsets.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            current = item;
            UpdateHints();
        }

        public void SetPageTransformer(bool reverseDrawingOrder, IPageTransformer transformer)
        {
            Transformer = transformer;
        }

        internal void MarkDirty()
        {
            Dirty = true;
            AppHost.RequestLayout();
        }

        internal void UpdateHints()
        {
            for (int i = 0; i < PageFragments.Count; i++)
            {
                var page = PageFragments[i];
                if (page != null)
                {
                    page.UserVisibleHint = i == current;
                    page.MenuVisible = i == current;
                    if (page.View != null)
                    {
                        Transformer?.TransformPage(page.View, i - current);
                    }
                }
            }
            if (Context is global::Android.App.Activity activity)
            {
                AppHost.InvalidateMenu(activity);
            }
        }

        internal string Title(int position)
        {
            return adapter?.GetPageTitleFormatted(position)?.ToString() ?? string.Empty;
        }

        internal View CurrentPage => current >= 0 && current < PageFragments.Count ? PageFragments[current]?.View : null;
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        private IOnRefreshListener listener;

        public SwipeRefreshLayout(Context context) : base(context)
        {
        }

        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public interface IOnRefreshListener
        {
            void OnRefresh();
        }

        public bool Refreshing { get; set; }

        /// <summary>
        /// The colours are ignored.
        /// </summary>
        public void SetColorSchemeResources(params int[] colorResIds)
        {
        }

        public void SetOnRefreshListener(IOnRefreshListener listener)
        {
            this.listener = listener;
        }

        /// <summary>
        /// Android starts a refresh from a pull gesture. This stub does it on a click instead,
        /// setting Refreshing and calling the listener, and reports false when no listener is set.
        /// </summary>
        internal override bool PerformClick()
        {
            if (listener == null)
            {
                return false;
            }
            Refreshing = true;
            listener.OnRefresh();
            return true;
        }
    }
}
