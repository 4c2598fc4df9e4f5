/*
 * Loyalty member lookups and member creation for the presentation layer, all routed through one
 * LoyaltyContactService. The same LoyaltyContactRepository is passed to the service on each call.
 * Each async method shows a progress dialog, awaits the service, hands any exception to
 * HandleUIExceptionAsync and returns null on failure. CardIdGetFromQrCode stands apart: it reads a
 * card id out of an XML QR payload, with no dialog and no error reporting.
 */
using Android.Content;
using LSRetail.Omni.Domain.DataModel.Loyalty.Members;
using LSRetail.Omni.Domain.Services.Loyalty.MemberContacts;
using LSRetail.Omni.Domain.Services.Pos.LoyaltyContacts;
using LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.LoyaltyContacts;
using Presentation.Dialogs;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using LSRetail.Omni.Domain.DataModel.Pos.Utils;

namespace Presentation.Models
{
    public class LoyaltyContactModel : BaseModel
    {
        private LoyaltyContactService contactService;
        /// <summary>
        /// The repository is held here and passed into each service call rather than given to the
        /// service's constructor.
        /// </summary>
        private ILoyaltyContactRepository loyaltyContactRepository;

        public LoyaltyContactModel(Context context) : base(context)
        {
            contactService = new LoyaltyContactService();
            loyaltyContactRepository = new LoyaltyContactRepository();
        }

        /// <summary>
        /// Returns null, not an empty list, when the search fails, so callers must check for null.
        /// </summary>
        public async Task<List<MemberContact>> ContactSearch(ContactSearchType contactSearchType, string search)
        {
            List<MemberContact> contacts = null;

            PosProgressDialog dialog = new PosProgressDialog(Context);
            dialog.SetMessage(Context.Resources.GetString(Resource.String.search_contact));
            dialog.Show();

            try
            {
                contacts = await contactService.ContactSearchAsync(loyaltyContactRepository, contactSearchType, search);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            // The progress dialog is closed after the error dialog has been awaited, not in a
            // finally block, so on failure both are open at once.
            dialog.Dismiss();

            return contacts;
        }

        public async Task<MemberContact> GetLoyaltyContactByPhoneNumber(string phoneNumber)
        {
            MemberContact contact = null;

            PosProgressDialog dialog = new PosProgressDialog(Context);
            dialog.SetMessage(Context.Resources.GetString(Resource.String.get_contact));
            dialog.Show();

            try
            {
                contact = await contactService.GetLoyaltyContactByPhoneNumberAsync(loyaltyContactRepository, phoneNumber);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            dialog.Dismiss();

            return contact;
        }

        public async Task<MemberContact> GetLoyaltyContactByCardId(string cardId)
        {
            MemberContact contact = null;

            PosProgressDialog dialog = new PosProgressDialog(Context);
            dialog.SetMessage(Context.Resources.GetString(Resource.String.get_contact));
            dialog.Show();

            try
            {
                contact = await contactService.ContactGetByCardIdAsync(loyaltyContactRepository, cardId);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            dialog.Dismiss();

            return contact;
        }

        public async Task<MemberContact> GetLoyaltyContactByContactId(string cardId)
        {
            MemberContact contact = null;

            PosProgressDialog dialog = new PosProgressDialog(Context);
            dialog.SetMessage(Context.Resources.GetString(Resource.String.get_contact));
            dialog.Show();

            try
            {
                contact = await contactService.ContactGetByCardIdAsync(loyaltyContactRepository, cardId);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            dialog.Dismiss();

            return contact;
        }

        /// <summary>
        /// Unlike the lookups, this closes the progress dialog in a finally block, on both success
        /// and failure. Because the catch awaits HandleUIExceptionAsync first, on failure it closes
        /// only after the error dialog.
        /// </summary>
        public async Task<MemberContact> ContactCreate(MemberContact contact)
        {
            PosProgressDialog dialog = new PosProgressDialog(Context);
            dialog.SetMessage(Context.Resources.GetString(Resource.String.create_new_member));
            dialog.Show();

            try
            {
                return await contactService.CreateMemberContactAsync(loyaltyContactRepository, contact);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
                return null;
            }
            finally
            {
                dialog.Dismiss();
            }
        }

        /// <summary>
        /// Deserializes the scanned text as XML into a QRCodeObject and returns its CardId.
        /// Malformed or non-XML input is caught and gives string.Empty, so callers should treat an
        /// empty result as "no card id found".
        /// </summary>
        public string CardIdGetFromQrCode(string code)
        {
            try
            {
                StringReader stringReader = new StringReader(code);
                XmlReader xmlReader = XmlReader.Create(stringReader);
                XmlSerializer newSerializer = new XmlSerializer(typeof(QRCodeObject));
                return ((QRCodeObject)newSerializer.Deserialize(xmlReader)).CardId;
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }
    }
}
