namespace LSRetail.Omni.Domain.DataModel.Loyalty.Members.SpecialCase
{
    // A contact known only by its card (e.g. on a transaction restored offline), or "not found".
    public class UnknownMemberContact : MemberContact
    {
        public UnknownMemberContact()
        {
        }

        public UnknownMemberContact(string cardId)
        {
            Cards.Add(new Card(cardId));
        }
    }
}
