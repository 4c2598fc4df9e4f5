/*
 * A customer with an optional address. The id constructor sets only Id and leaves Name, Email and
 * Address null.
 */
namespace LSRetail.Omni.Domain.DataModel.Base.Retail
{
    public class Customer
    {
        public Customer()
        {
        }

        public Customer(string id)
        {
            Id = id;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public Address Address { get; set; }
    }

    public enum CustomerSearchType
    {
        Name,
        Email,
        Phone,
        Account
    }
}
