/*
 * Lists variant registrations and reports the chosen VariantRegistration to the callback. Each
 * row's label joins the variant's dimension values, and the list stays empty until SetItems
 * supplies one.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using static Presentation.Utils.Utils;
using static Android.Resource;

namespace Presentation.Adapters
{
    [Preserve(AllMembers = true)]
    class SelectVariantAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Receives the variant object itself, looked up from the current list at click time.
        /// </summary>
        private Action<VariantRegistration> itemClickedListener;
        private List<VariantRegistration> items;

        public SelectVariantAdapter(Action<VariantRegistration> itemClickedListener)
        {
            this.itemClickedListener = itemClickedListener;
        }

        public void SetItems(List<VariantRegistration> items)
        {
            this.items = items;

            NotifyDataSetChanged();
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            VariantRegistration item = items[position];
            SelectVariantViewHolder viewHolder = holder as SelectVariantViewHolder;
            if (item != null && viewHolder != null)
            {
                // Dimension1 is always used as the start of the label. Dimensions 2 to 6 are
                // appended with " - " only when they are non-empty, so gaps do not leave empty
                // separators. For example, "Red", "", "L" becomes "Red - L".
                viewHolder.ItemName.Text = item.Dimension1;
                if (!String.IsNullOrEmpty(item.Dimension2))
                {
                    viewHolder.ItemName.Text += " - " + item.Dimension2;
                }
                if (!String.IsNullOrEmpty(item.Dimension3))
                {
                    viewHolder.ItemName.Text += " - " + item.Dimension3;
                }
                if (!String.IsNullOrEmpty(item.Dimension4))
                {
                    viewHolder.ItemName.Text += " - " + item.Dimension4;
                }
                if (!String.IsNullOrEmpty(item.Dimension5))
                {
                    viewHolder.ItemName.Text += " - " + item.Dimension5;
                }
                if (!String.IsNullOrEmpty(item.Dimension6))
                {
                    viewHolder.ItemName.Text += " - " + item.Dimension6;
                }
            }
         }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new SelectVariantViewHolder(ViewUtils.Inflate(LayoutInflater.From(parent.Context), Resource.Layout.viewholder_variant, parent, true),
                position =>
                {
                    // Drops clicks that arrive while the holder has no adapter position, before
                    // the list is indexed.
                    if (position != RecyclerView.NoPosition)
                        itemClickedListener(items[position]);
                });
        }

        public override int ItemCount
        {
            get
            {
                // Returns 0 until SetItems has supplied a list.
                if (items == null)
                {
                    return 0;
                }
                return items.Count;
            }
        }
    }
}
