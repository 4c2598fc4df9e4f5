// Stands in for the LS Commerce Service client's loyalty calls: members, their offers and coupons, past sales.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.SalesEntries;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;
using LSRetail.Omni.Domain.Services.Pos.LoyaltyContacts;
using LSRetail.Omni.Infrastructure.Data.OmniService.Pos;
using LSRetail.Omni.Infrastructure.Data.OmniService.Pos.Services;

namespace LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.LoyaltyContacts
{
    // "Not found" is null.
    public class LoyaltyContactRepository : ILoyaltyContactRepository
    {
        /// <summary>
        /// Every lookup in this class reads in-memory BackOffice records on a worker thread,
        /// whereas the service client sends each request to the Commerce Service.
        /// </summary>
        public Task<List<MemberContact>> ContactSearchAsync(ContactSearchType searchType, string search)
        {
            return Task.Run(() => BackOffice.FindContacts(searchType.ToString(), search).Select(Contact).ToList());
        }

        public Task<MemberContact> ContactGetByPhoneNumberAsync(string phoneNumber)
        {
            return Task.Run(() => Contact(BackOffice.ContactByPhone(phoneNumber)));
        }

        public Task<MemberContact> ContactGetByCardIdAsync(string cardId)
        {
            return Task.Run(() => Contact(BackOffice.ContactByCard(cardId)));
        }

        public Task<MemberContact> ContactCreateAsync(MemberContact contact)
        {
            return Task.Run(() => Contact(BackOffice.CreateContact(contact.UserName, contact.Password, contact.Email, contact.FirstName)));
        }

        // The member's offers and coupons; with an item id only those on that item.
        public Task<List<PublishedOffer>> PublishedOffersGetAsync(string cardId, string itemId)
        {
            return Task.Run(() =>
            {
                DataContact contact = BackOffice.ContactByCard(cardId);
                if (contact == null)
                    return new List<PublishedOffer>();
                lock (BackOffice.Sync)
                {
                    var onItem = BackOffice.Data.Offers.Where(o => string.IsNullOrEmpty(itemId) || o.ItemIds.Contains(itemId)).Select(o => o.Description).ToList();
                    return BackOffice.ToOffers(contact).Where(o => onItem.Contains(o.Description)).ToList();
                }
            });
        }

        public Task<SalesEntry> SalesEntryGetByIdAsync(string id, DocumentIdType type)
        {
            return Task.Run(() =>
            {
                BackOffice.CheckOnline();
                RetailTransaction sale = BackOffice.Sales().FirstOrDefault(x => x.ReceiptNumber == id);
                return sale == null ? null : new SalesEntry { Id = sale.ReceiptNumber, IdType = DocumentIdType.Receipt, Date = sale.EndDateTime ?? sale.BeginDateTime, Lines = sale.SaleLines.Where(x => !x.Voided).ToList(), TotalAmount = sale.GrossAmount };
            });
        }

        private static MemberContact Contact(DataContact contact)
        {
            if (contact == null)
                return null;
            lock (BackOffice.Sync)
            {
                return BackOffice.ToContact(contact);
            }
        }
    }
}
