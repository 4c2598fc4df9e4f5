namespace LSRetail.Omni.Domain.DataModel.Base.Setup.SpecialCase
{
    // A terminal that could not be loaded; it has default features and an unknown store and staff.
    public class UnknownTerminal : Terminal
    {
        public UnknownTerminal()
            : this(string.Empty)
        {
        }

        public UnknownTerminal(string terminalId)
            : base(terminalId)
        {
            Store = new UnknownStore();
            Staff = new UnknownStaff();
        }
    }

    public class UnknownStore : Store
    {
    }

    // The terminal's staff when nobody is logged in (e.g. after a failed login).
    public class UnknownStaff : Staff
    {
    }
}
