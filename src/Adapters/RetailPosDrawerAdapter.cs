/*
 * Drives a navigation drawer list built from DrawerMenuItem entries, mixing header rows and
 * selectable item rows. SetItems replaces the whole list and refreshes every row. A click on an
 * item row hands the item's ActionType to the callback, not its position, so callers act on the
 * action id.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Presentation.Utils;
using static Presentation.Utils.Utils;

namespace Presentation.Adapters
{
    public class RetailPosDrawerAdapter : RecyclerView.Adapter
    {
        private readonly Action<int> itemSelected;
        /// <summary>
        /// Starts empty so ItemCount is 0 before SetItems is called.
        /// </summary>
        private List<DrawerMenuItem> items = new List<DrawerMenuItem>();

        public RetailPosDrawerAdapter(Action<int> itemSelected)
        {
            this.itemSelected = itemSelected;
          

        }

        /// <summary>
        /// Keeps the caller's list itself rather than a copy. Later changes to that list are only
        /// shown after another refresh.
        /// </summary>
        public void SetItems(List<DrawerMenuItem> items)
        {
            this.items = items;

            NotifyDataSetChanged();
        }

        /// <summary>
        /// The IsHeader flag alone picks the layout, and OnCreateViewHolder builds the matching
        /// holder.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (items[position].IsHeader)
            {
                return (int)RecyclerViewType.HeaderViewType;
            }
            return (int)RecyclerViewType.DrawerItemViewType;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            DrawerMenuItem item = items[position];
            if (item == null)
            {
                return;
            }
            if (holder is RetailPosHeaderViewHolder)
            {
                (holder as RetailPosHeaderViewHolder).Title.Text = item.Title;
            }
            else if (holder is RetailPosDrawerViewHolder)
            {
                RetailPosDrawerViewHolder retailPosHolder = holder as RetailPosDrawerViewHolder;
                retailPosHolder.Title.Text = item.Title;
                retailPosHolder.Image.SetImageResource(item.Image);
                // When the subtitle is empty, the text is also cleared and the view hidden, so a
                // recycled holder does not show a stale subtitle.
                if (String.IsNullOrEmpty(item.Subtitle))
                {
                    retailPosHolder.Subtitle.Visibility = ViewStates.Gone;
                    retailPosHolder.Subtitle.Text = String.Empty;
                }
                else
                {
                    retailPosHolder.Subtitle.Visibility = ViewStates.Visible;
                    retailPosHolder.Subtitle.Text = item.Subtitle;
                }

                // Disabled items get the hint colour and a disabled row view; enabled ones are
                // reset to grey because holders are reused.
                if (item.IsEnabled)
                {
                    retailPosHolder.Title.SetTextColor(new Color(ContextCompat.GetColor(retailPosHolder.Title.Context, Resource.Color.grey)));
                    retailPosHolder.ItemView.Enabled = true;
                }
                else
                {
                    retailPosHolder.Title.SetTextColor(new Color(ContextCompat.GetColor(retailPosHolder.Title.Context, Resource.Color.hint)));
                    retailPosHolder.ItemView.Enabled = false;
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
           RecyclerView.ViewHolder rowViewHolder = null;
            if (viewType == (int)RecyclerViewType.HeaderViewType)
            {
                rowViewHolder = new RetailPosHeaderViewHolder(ViewUtils.Inflate(LayoutInflater.From(parent.Context), Resource.Layout.viewholder_drawer_header, parent, true));
            }
            else if (viewType == (int)RecyclerViewType.DrawerItemViewType)
            {
                rowViewHolder = new RetailPosDrawerViewHolder(ViewUtils.Inflate(LayoutInflater.From(parent.Context), Resource.Layout.viewholder_drawer, parent, true),
                position =>
                {
                    // Looks up the item at click time, so it reports the ActionType of the list
                    // current when the click happens.
                    itemSelected(items[position].ActionType);
                });
            }
            return rowViewHolder;
        }

        public override int ItemCount
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Header row that only shows the title text and does not react to clicks.
        /// </summary>
        public class RetailPosHeaderViewHolder : RecyclerView.ViewHolder
        {
            public TextView Title { get; private set; }

            public RetailPosHeaderViewHolder(View itemView) : base(itemView)
            {
                this.Title = itemView.FindViewById<TextView>(Resource.Id.title);
            }
        }

        public class RetailPosDrawerViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
        {
            public ImageView Image { get; private set; }

            public TextView Title { get; private set; }

            public TextView Subtitle { get; private set; }

            private Action<int> itemClicked;
            public RetailPosDrawerViewHolder(View itemView, Action<int> itemClicked) : base(itemView)
            {
                this.Image = itemView.FindViewById<ImageView>(Resource.Id.image);
                this.Title = itemView.FindViewById<TextView>(Resource.Id.title);
                this.Subtitle = itemView.FindViewById<TextView>(Resource.Id.subtitle);
                // The icon is tinted with the primary colour once, when the holder is created, and
                // the tint carries over to every item bound into it.
                Image.SetColorFilter(ImageUtils.GetColorFilter(new Color(ContextCompat.GetColor(itemView.Context, Resource.Color.colorPrimary))));
                this.itemClicked = itemClicked;
                itemView.SetOnClickListener(this);
            }

            public void OnClick(View v)
            {
                // Clicks are ignored while the holder has no adapter position, for example during
                // a layout change.
                if (AdapterPosition != RecyclerView.NoPosition)
                    itemClicked(AdapterPosition);
            }
        }

        public class DrawerMenuItem
        {
            public string Title { get; set; }

            /// <summary>
            /// Optional subtitle text
            /// </summary>
            public string Subtitle { get; set; }

            /// <summary>
            /// Image resource id
            /// </summary>
            public int Image { get; set; }

            /// <summary>
            /// Action type passed on when item is pressed
            /// </summary>
            public int ActionType { get; set; }

            /// <summary>
            /// Means drawer item is enabled
            /// </summary>
            public bool IsEnabled { get; set; }

            /// <summary>
            /// Means drawer item is header
            /// </summary>
            public bool IsHeader { get; set; }

            /// <summary>
            /// Titles and subtitles default to empty strings rather than null. Image and ActionType
            /// start at 0, and both flags start false.
            /// </summary>
            public DrawerMenuItem()
            {
                Title = string.Empty;
                Subtitle = string.Empty;
            }
        }
    }
}
