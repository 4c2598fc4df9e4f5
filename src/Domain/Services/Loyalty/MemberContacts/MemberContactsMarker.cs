namespace LSRetail.Omni.Domain.Services.Loyalty.MemberContacts
{
    // Namespace imported by the app; nothing from it is used.
    internal static class MemberContactsMarker
    {
    }
}
