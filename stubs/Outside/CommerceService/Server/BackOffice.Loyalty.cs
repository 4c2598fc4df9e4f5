// Stands in for the back office behind the LS Commerce Service: loyalty members and customers.
using System;
using System.Collections.Generic;
using System.Linq;
using LSRetail.Omni.Domain.DataModel.Base;

namespace LSRetail.Omni.Infrastructure.Data.OmniService.Pos.Services
{
    internal static partial class BackOffice
    {
        public static bool Matches(string value, string text)
        {
            return !string.IsNullOrEmpty(value) && value.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        // searchType: All, Name, Card, Email (ContactSearchType member names); empty text finds everybody.
        public static List<DataContact> FindContacts(string searchType, string text)
        {
            CheckOnline();
            text = (text ?? string.Empty).Trim();
            lock (Sync)
            {
                return Data.Contacts.Where(c => text.Length == 0 || searchType switch
                {
                    "Name" => Matches(c.Name, text),
                    "Card" => string.Equals(c.CardId, text, StringComparison.OrdinalIgnoreCase),
                    "Email" => Matches(c.Email, text),
                    _ => Matches(c.Name, text) || Matches(c.Email, text) || Matches(c.Phone, text) || Matches(c.UserName, text)
                        || string.Equals(c.CardId, text, StringComparison.OrdinalIgnoreCase)
                }).ToList();
            }
        }

        public static DataContact ContactByCard(string cardId)
        {
            CheckOnline();
            lock (Sync)
            {
                return Data.Contacts.FirstOrDefault(c => c.CardId == cardId);
            }
        }

        public static DataContact ContactByPhone(string phone)
        {
            CheckOnline();
            string digits = new string((phone ?? string.Empty).Where(char.IsDigit).ToArray());
            lock (Sync)
            {
                return digits.Length == 0 ? null : Data.Contacts.FirstOrDefault(c => new string((c.Phone ?? string.Empty).Where(char.IsDigit).ToArray()) == digits);
            }
        }

        // A new member gets the next member id and card number, no points and every member offer.
        public static DataContact CreateContact(string userName, string password, string email, string firstName)
        {
            CheckOnline();
            if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrWhiteSpace(email) || string.IsNullOrEmpty(password))
                throw Failure(StatusCode.Error, "User name, e-mail and password are required");
            lock (Sync)
            {
                if (Data.Contacts.Any(c => string.Equals(c.UserName, userName, StringComparison.OrdinalIgnoreCase)))
                    throw Failure(StatusCode.Error, "User name " + userName + " already exists");
                if (Data.Contacts.Any(c => string.Equals(c.Email, email, StringComparison.OrdinalIgnoreCase)))
                    throw Failure(StatusCode.Error, "E-mail " + email + " already exists");

                int number = Data.Contacts.Count + 1;
                var contact = new DataContact
                {
                    Id = "MO" + number.ToString("D6"),
                    CardId = (10020 + number).ToString(),
                    UserName = userName,
                    Password = password,
                    Email = email,
                    FirstName = firstName,
                    LastName = string.Empty,
                    Scheme = "Silver",
                    Offers = Data.Offers.Where(o => o.Type == OfferMember).Select(o => o.Id).ToList()
                };
                Data.Contacts.Add(contact);
                return contact;
            }
        }

        // searchType: Name, Email, Phone, Account (CustomerSearchType member names).
        public static List<DataCustomer> FindCustomers(string searchType, string text, int maxResults)
        {
            CheckOnline();
            text = (text ?? string.Empty).Trim();
            lock (Sync)
            {
                return Data.Customers.Where(c => text.Length == 0 || searchType switch
                {
                    "Email" => Matches(c.Email, text),
                    "Phone" => Matches(c.Phone, text),
                    "Account" => Matches(c.Id, text),
                    _ => Matches(c.Name, text)
                }).Take(maxResults > 0 ? maxResults : int.MaxValue).ToList();
            }
        }

        public static DataCustomer CustomerById(string id)
        {
            CheckOnline();
            lock (Sync)
            {
                return Data.Customers.FirstOrDefault(c => c.Id == id);
            }
        }
    }
}
