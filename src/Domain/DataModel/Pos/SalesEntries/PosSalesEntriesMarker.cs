namespace LSRetail.Omni.Domain.DataModel.Pos.SalesEntries
{
    // Namespace imported by the app; nothing from it is used.
    internal static class PosSalesEntriesMarker
    {
    }
}
