namespace LSRetail.Omni.Domain.DataModel.Base.Retail.SpecialCase
{
    // A customer known only by id (e.g. a transaction restored without server data).
    public class UnknownCustomer : Customer
    {
        public UnknownCustomer()
        {
        }

        public UnknownCustomer(string id)
            : base(id)
        {
        }
    }
}
