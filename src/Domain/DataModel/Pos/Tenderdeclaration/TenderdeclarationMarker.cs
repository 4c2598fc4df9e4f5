namespace LSRetail.Omni.Domain.DataModel.Pos.Tenderdeclaration
{
    // Namespace imported by the app; nothing from it is used.
    internal static class TenderdeclarationMarker
    {
    }
}
