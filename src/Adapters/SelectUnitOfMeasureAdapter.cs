/*
 * Lists item units of measure, showing each unit's Id, and reports the chosen ItemUnitOfMeasure
 * object to the callback. The list is empty until SetItems supplies one, and each SetItems call
 * refreshes every row.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using static Presentation.Utils.Utils;

namespace Presentation.Adapters
{
    /// <summary>
    /// Preserve keeps all members through the Xamarin linker, including ones reached only by the
    /// Android runtime.
    /// </summary>
    [Preserve(AllMembers = true)]
    class SelectUnitOfMeasureAdapter : RecyclerView.Adapter
    {
        private Action<ItemUnitOfMeasure> itemClickedListener;
        private List<ItemUnitOfMeasure> items;

        public SelectUnitOfMeasureAdapter(Action<ItemUnitOfMeasure> itemClickedListener)
        {
            this.itemClickedListener = itemClickedListener;
        }

        public void SetItems(List<ItemUnitOfMeasure> items)
        {
            this.items = items;

            NotifyDataSetChanged();
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ItemUnitOfMeasure item = items[position];
            SelectUnitOfMeasureViewHolder viewHolder = holder as SelectUnitOfMeasureViewHolder;
            // Rows whose entry is null, or whose holder is not the expected type, are left as they
            // were.
            if (item != null && viewHolder != null)
            {
                viewHolder.ItemName.Text = item.Id;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new SelectUnitOfMeasureViewHolder(ViewUtils.Inflate(LayoutInflater.From(parent.Context), Resource.Layout.viewholder_unit_of_measure, parent, true),
                position =>
                {
                    // Clicks that arrive while the holder has no adapter position are dropped
                    // before the list is indexed.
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
