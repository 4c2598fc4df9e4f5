/*
 * Adds a fixed gap below every RecyclerView row, sized by the spacing passed in; only the bottom
 * offset is set.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Presentation.Adapters
{
    public class DefaultItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly int spacing;

        public DefaultItemDecoration(int spacing)
        {
            this.spacing = spacing;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            outRect.Bottom = spacing;
        }
    }
}
