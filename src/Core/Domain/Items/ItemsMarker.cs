namespace LSRetail.Mobile.POS.Core.Domain.Items
{
    // Namespace imported by the app; nothing from it is used.
    internal static class ItemsMarker
    {
    }
}
