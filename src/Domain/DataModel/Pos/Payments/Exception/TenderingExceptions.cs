namespace LSRetail.Omni.Domain.DataModel.Pos.Payments.Exception
{
    // The tender type does not allow paying less than the balance.
    public class UndertenderingNotAllowedException : System.Exception
    {
        public UndertenderingNotAllowedException()
            : base("The tender type does not allow paying less than the balance")
        {
        }
    }

    // The tender type does not allow paying more than the balance.
    public class OvertenderingNotAllowedException : System.Exception
    {
        public OvertenderingNotAllowedException()
            : base("The tender type does not allow paying more than the balance")
        {
        }
    }

    // The amount exceeds the balance by more than the tender type allows.
    public class OvertenderingExceedsAllowedLimitException : System.Exception
    {
        public OvertenderingExceedsAllowedLimitException()
            : base("The amount exceeds the balance by more than the tender type allows")
        {
        }
    }
}
