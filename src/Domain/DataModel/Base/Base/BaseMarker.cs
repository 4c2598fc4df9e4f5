namespace LSRetail.Omni.Domain.DataModel.Base.Base
{
    // Namespace imported by the app; nothing from it is used.
    internal static class BaseMarker
    {
    }
}
