namespace LSRetail.Omni.Domain.DataModel.Pos.Items.Enums
{
    // Namespace imported by the app; nothing from it is used.
    internal static class ItemEnumsMarker
    {
    }
}
