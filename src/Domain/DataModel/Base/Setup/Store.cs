/*
 * Describes a store by id and description; both constructors create a Currency, so it is not null
 * unless a caller sets it so.
 */
namespace LSRetail.Omni.Domain.DataModel.Base.Setup
{
    public class Store
    {
        public Store()
        {
            Currency = new Currency();
        }

        public Store(string id)
            : this()
        {
            Id = id;
        }

        public string Id { get; set; }
        public string Description { get; set; }
        public Currency Currency { get; set; }
    }
}
