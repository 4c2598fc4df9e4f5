namespace LSRetail.Omni.Domain.DataModel.Base.Replication
{
    // Namespace imported by the app; nothing from it is used.
    internal static class ReplicationMarker
    {
    }
}
