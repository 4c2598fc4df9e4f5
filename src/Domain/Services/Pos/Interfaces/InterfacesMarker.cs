namespace LSRetail.Omni.Domain.Services.Pos.Interfaces
{
    // Namespace imported by the app; nothing from it is used.
    internal static class InterfacesMarker
    {
    }
}
