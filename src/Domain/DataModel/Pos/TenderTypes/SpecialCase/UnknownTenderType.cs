namespace LSRetail.Omni.Domain.DataModel.Pos.TenderTypes.SpecialCase
{
    // A tender type that is not configured: it can't be used.
    public class UnknownTenderType : TenderType
    {
        public UnknownTenderType()
        {
            ValidOnMobilePOS = false;
        }
    }
}
