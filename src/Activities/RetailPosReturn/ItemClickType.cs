/*
 * Lists the kinds of tap on a return item line.
 */
namespace Presentation.Activities.RetailPosReturn
{
    public enum ItemClickType
    {
        Normal,
        DecreaseQuantity,
        IncreaseQuantity
    }
}
