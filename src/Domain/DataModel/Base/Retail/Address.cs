/*
 * Holds a postal address. FormatAddress joins street, postcode and city, skipping blank parts:
 * Address1 "A", a blank PostCode and City "C" give "A, C", and all-blank parts give "".
 */
using System.Linq;

namespace LSRetail.Omni.Domain.DataModel.Base.Retail
{
    public class Address
    {
        public string Address1 { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string PhoneNumber { get; set; }

        public string FormatAddress
        {
            get
            {
                string cityLine = string.Join(" ", new[] { PostCode, City }.Where(x => !string.IsNullOrWhiteSpace(x)));
                return string.Join(", ", new[] { Address1, cityLine }.Where(x => !string.IsNullOrWhiteSpace(x)));
            }
        }
    }
}
