/*
 * Numeric view-type ids for RecyclerView adapters that mix kinds of rows.
 */
namespace Presentation.Adapters
{
    public enum RecyclerViewType
    {
        HeaderViewType = 0,
        DrawerItemViewType = 1,
        SaleLineRowViewType = 2,
        ContactRowViewType = 3
    }
}
