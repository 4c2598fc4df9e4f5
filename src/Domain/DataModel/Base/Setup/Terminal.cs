/*
 * Holds a terminal's id, store, staff, type and features; both constructors create an empty
 * Features, while Store and Staff stay null until set.
 */
namespace LSRetail.Omni.Domain.DataModel.Base.Setup
{
    public class Terminal
    {
        public Terminal()
        {
            Features = new Features();
        }

        public Terminal(string id)
            : this()
        {
            Id = id;
        }

        public string Id { get; set; }
        public Store Store { get; set; }
        // The logged-in staff member.
        public Staff Staff { get; set; }
        public Features Features { get; set; }
        public TerminalType TerminalType { get; set; }
    }

    public enum TerminalType
    {
        Standard = 0,
        AssistedKitchen = 1
    }
}
