namespace LSRetail.Omni.Domain.DataModel.Loyalty.Baskets
{
    // Namespace imported by the app; nothing from it is used.
    internal static class BasketsMarker
    {
    }
}
