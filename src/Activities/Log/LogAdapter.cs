/*
 * Binds a list of log entries to RecyclerView rows. Each row shows a colour strip for the entry's
 * level, its timestamp as the title and its message as the body. A tap on a row is forwarded to
 * the callback given in the constructor, together with the entry at the row's current position.
 * The list starts out null and shows nothing until SetItems supplies one.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using static Presentation.Utils.Utils;
using LSRetail.Omni.Domain.DataModel.Pos.Log;

namespace Presentation.Activities.Log
{
    public class LogAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Callback for row taps; it may be null, and the click handler checks for that before
        /// calling it.
        /// </summary>
        private Action<LSRetail.Omni.Domain.DataModel.Pos.Log.Log> itemClickedListener;

        public LogAdapter(Action<LSRetail.Omni.Domain.DataModel.Pos.Log.Log> itemClickedListener)
        {
            this.itemClickedListener = itemClickedListener;
        }
        
        private List<LSRetail.Omni.Domain.DataModel.Pos.Log.Log> items;

        /// <summary>
        /// Keeps the caller's list reference and redraws every row; it does not watch later changes
        /// to that list, so SetItems must be called again to show them.
        /// </summary>
        public void SetItems(List<LSRetail.Omni.Domain.DataModel.Pos.Log.Log> items)
        {
            this.items = items;
            NotifyDataSetChanged();
        }

        /// <summary>
        /// A null list counts as zero rows, so the adapter is safe to attach before any logs are
        /// loaded.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                if (items == null)
                {
                    return 0;
                }

                return items.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = items[position];

            // Null entries in the list are not bound.
            if (holder is LogViewHolder logViewHolder && item != null)
            {
                logViewHolder.Type.SetBackgroundResource(GetItemTypeColor(item.LogLevel));
                // "F" is the full date/time pattern of the current culture, with long date and
                // long time.
                logViewHolder.ItemTitle.Text = item.TimeStamp.ToString("F");
                logViewHolder.ItemBody.Text = item.Message;
            }
        }

        /// <summary>
        /// Maps a level to a colour resource: Critical gives red, Error gives orange, and
        /// Information or any other level gives the neutral border colour.
        /// </summary>
        private int GetItemTypeColor(LogLevel logLevel)
        {
            switch (logLevel)
            {
                case LogLevel.Critical:
                    return Resource.Color.pos_red_accent;
                case LogLevel.Error:
                    return Resource.Color.pos_orange_accent;
                case LogLevel.Information:
                default:
                    return Resource.Color.item_border;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The click lambda looks up the entry by position when the tap happens rather than
            // when the row is bound, so it sees the list as it is at that time.
            return new LogViewHolder(Utils.Utils.ViewUtils.Inflate(LayoutInflater.From(parent.Context), Resource.Layout.info_list_item, parent, true), (int position) =>
            {
                var item = items[position];

                if (itemClickedListener != null && item != null)
                {
                    itemClickedListener(item);
                }
            });
        }

        /// <summary>
        /// Holds the three views of a row and acts as the row's click listener, passing its adapter
        /// position to the callback.
        /// </summary>
        private class LogViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
        {
            private Action<int> itemClicked;
            public View Type { get; private set; }
            public TextView ItemTitle { get; private set; }
            public TextView ItemBody { get; private set; }

            public LogViewHolder(View itemView, Action<int> itemClicked) : base(itemView)
            {
                Type = itemView.FindViewById<View>(Resource.Id.logLevelType);
                ItemTitle = itemView.FindViewById<TextView>(Resource.Id.logTitle);
                ItemBody = itemView.FindViewById<TextView>(Resource.Id.logBody);

                this.itemClicked = itemClicked;
                itemView.SetOnClickListener(this);
            }

            public void OnClick(View v)
            {
                // AdapterPosition is the row's current position in the adapter, not the position
                // it had when it was bound.
                itemClicked(AdapterPosition);
            }
        }
    }
}
