namespace LSRetail.Omni.Domain.DataModel.Pos.BackOffice
{
    // Namespace imported by the app; nothing from it is used.
    internal static class BackOfficeMarker
    {
    }
}
