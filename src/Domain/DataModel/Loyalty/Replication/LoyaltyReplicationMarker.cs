namespace LSRetail.Omni.Domain.DataModel.Loyalty.Replication
{
    // Namespace imported by the app; nothing from it is used.
    internal static class LoyaltyReplicationMarker
    {
    }
}
