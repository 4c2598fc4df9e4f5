/*
 * Holds the label of a variant row and forwards each click's adapter position to the adapter's
 * callback.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Presentation.Adapters
{
    public class SelectVariantViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        public TextView ItemName { get; private set; }

        private Action<int> itemClicked;

        public SelectVariantViewHolder(View itemView, Action<int> itemClicked) : base(itemView)
        {
            this.ItemName = itemView.FindViewById<TextView>(Resource.Id.name);
            this.itemClicked = itemClicked;
            itemView.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            // Passes AdapterPosition even when it is NoPosition; the adapter's callback filters
            // that case out.
            itemClicked(AdapterPosition);
        }
    }
}
