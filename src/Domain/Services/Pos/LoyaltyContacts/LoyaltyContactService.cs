/*
 * Normalizes input for back-office member contact calls: blank search text, phone numbers and card
 * ids return empty results without a repository call, other input is trimmed, and null list
 * results become empty lists. Contact creation checks the user name and password first, then
 * leaves creation to the repository. The repository is passed with each call, so the service holds
 * no state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.SalesEntries;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;
using LSRetail.Omni.Domain.DataModel.Pos.DTO;

namespace LSRetail.Omni.Domain.Services.Pos.LoyaltyContacts
{
    // Contacts on the back office; "not found" is null.
    public interface ILoyaltyContactRepository
    {
        Task<List<MemberContact>> ContactSearchAsync(ContactSearchType searchType, string search);
        Task<MemberContact> ContactGetByPhoneNumberAsync(string phoneNumber);
        Task<MemberContact> ContactGetByCardIdAsync(string cardId);
        // Returns the created contact with its card.
        Task<MemberContact> ContactCreateAsync(MemberContact contact);
        Task<List<PublishedOffer>> PublishedOffersGetAsync(string cardId, string itemId);
        Task<SalesEntry> SalesEntryGetByIdAsync(string id, DocumentIdType type);
    }

    public class LoyaltyContactService
    {
        // A blank search finds nothing; the text is trimmed.
        public async Task<List<MemberContact>> ContactSearchAsync(ILoyaltyContactRepository repository, ContactSearchType searchType, string search)
        {
            if (string.IsNullOrWhiteSpace(search))
            {
                return new List<MemberContact>();
            }
            return await repository.ContactSearchAsync(searchType, search.Trim()) ?? new List<MemberContact>();
        }

        public Task<MemberContact> GetLoyaltyContactByPhoneNumberAsync(ILoyaltyContactRepository repository, string phoneNumber)
        {
            // A blank number yields a completed task with null, the same result the repository
            // gives for a contact it cannot find.
            if (string.IsNullOrWhiteSpace(phoneNumber))
            {
                return Task.FromResult<MemberContact>(null);
            }
            return repository.ContactGetByPhoneNumberAsync(phoneNumber.Trim());
        }

        public Task<MemberContact> ContactGetByCardIdAsync(ILoyaltyContactRepository repository, string cardId)
        {
            // Like the phone lookup, a blank card id returns null without calling the back office.
            if (string.IsNullOrWhiteSpace(cardId))
            {
                return Task.FromResult<MemberContact>(null);
            }
            return repository.ContactGetByCardIdAsync(cardId.Trim());
        }

        // User name and password are required.
        public async Task<MemberContact> CreateMemberContactAsync(ILoyaltyContactRepository repository, MemberContact contact)
        {
            // A user name of only spaces is rejected, but the password check uses IsNullOrEmpty,
            // so a password made of spaces passes.
            if (string.IsNullOrWhiteSpace(contact.UserName))
            {
                throw new UIException(UIErrorMsgCode.EmptyUsername);
            }
            if (string.IsNullOrEmpty(contact.Password))
            {
                throw new UIException(UIErrorMsgCode.EmptyPassword);
            }
            // The user name and password are passed on as given, not trimmed.
            return await repository.ContactCreateAsync(contact);
        }

        public async Task<List<PublishedOffer>> GetPublishedOffersAsync(ILoyaltyContactRepository repository, string cardId, string itemId)
        {
            // A null item id is sent as empty; the card id is passed unchanged.
            return await repository.PublishedOffersGetAsync(cardId, itemId ?? string.Empty) ?? new List<PublishedOffer>();
        }

        public Task<SalesEntry> GetSalesEntryByIdAsync(ILoyaltyContactRepository repository, string id, DocumentIdType type)
        {
            // No input is normalized here; a missing entry comes back as whatever the repository
            // returns.
            return repository.SalesEntryGetByIdAsync(id, type);
        }
    }
}
