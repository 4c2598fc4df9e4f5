namespace LSRetail.Omni.Domain.DataModel.Base.Aggregate
{
    // Namespace imported by the app; nothing from it is used.
    internal static class AggregateMarker
    {
    }
}
