/*
 * Models a loyalty member: login and name fields, an account with its point balance and scheme,
 * cards, addresses, profiles, offers and past sales. The constructor creates every list except
 * PublishedOffers, which stays null until set. Name falls back to the first and last name.
 * TransactionOrderedByDate sorts the sales newest first, and FormatPoints renders the point
 * balance in a chosen number format.
 */
using System.Collections.Generic;
using System.Linq;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Base.SalesEntries;
using LSRetail.Omni.Domain.DataModel.Base.Utils;

namespace LSRetail.Omni.Domain.DataModel.Loyalty.Members
{
    public class MemberContact
    {
        private string name;

        public MemberContact()
        {
            Account = new Account();
            Cards = new List<Card>();
            Addresses = new List<Address>();
            Profiles = new List<Profile>();
            SalesEntries = new List<SalesEntry>();
        }

        public string UserName { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }

        // The full name; made of the first and last name when not given.
        public string Name
        {
            // Empty parts are skipped so no stray space appears: FirstName "Ann" with LastName
            // null gives "Ann", and both empty gives "". Setting Name to null or "" brings the
            // derived name back.
            get { return string.IsNullOrEmpty(name) ? string.Join(" ", new[] { FirstName, LastName }.Where(x => !string.IsNullOrEmpty(x))) : name; }
            set { name = value; }
        }

        public Account Account { get; set; }
        public List<Card> Cards { get; set; }
        public List<Address> Addresses { get; set; }
        public List<Profile> Profiles { get; set; }
        public List<PublishedOffer> PublishedOffers { get; set; }
        public List<SalesEntry> SalesEntries { get; set; }

        public IEnumerable<SalesEntry> TransactionOrderedByDate
        {
            // A null SalesEntries gives an empty sequence. The sort is lazy and runs again each
            // time the result is enumerated, and entries with equal dates keep their list order.
            get { return (SalesEntries ?? new List<SalesEntry>()).OrderByDescending(x => x.Date); }
        }

        public string FormatPoints(DecimalUtils.DecimalFormat format)
        {
            // The pattern groups thousands and shows at most two decimals, e.g. 1234.5 prints as
            // "1,234.5" in a culture with comma grouping and a point decimal; a null Account shows
            // 0.
            return (Account?.PointBalance ?? 0m).ToString("#,##0.##", DecimalUtils.GetCultureInfo(format));
        }
    }

    public class Account
    {
        public Account()
        {
            Scheme = new Scheme();
        }

        public decimal PointBalance { get; set; }
        public Scheme Scheme { get; set; }
    }

    public class Scheme
    {
        public string Description { get; set; }
    }

    public class Card
    {
        public Card()
        {
        }

        public Card(string id)
        {
            Id = id;
        }

        public string Id { get; set; }
    }

    public class Profile
    {
        public string Description { get; set; }
    }

    public enum ContactSearchType
    {
        All,
        Name,
        Card,
        Email
    }
}
