using LSRetail.Omni.Domain.DataModel.Base.Retail;

namespace LSRetail.Omni.Domain.DataModel.Pos.TenderTypes
{
    public class TenderType
    {
        public TenderType()
        {
            Name = string.Empty;
            ValidOnMobilePOS = true;
            AllowUnderTender = true;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public TenderTypeFunction Function { get; set; }
        public bool ValidOnMobilePOS { get; set; }
        // Cash amounts are multiples of RoundOff when it is not 0.
        public decimal RoundOff { get; set; }
        public RoundingMethod RoundOffType { get; set; }
        // The tender change is given in: what a card pays over the balance comes back in it.
        public TenderType ChangeTenderType { get; set; }

        #region Tendering rules

        public bool AllowUnderTender { get; set; }
        public bool AllowOverTender { get; set; }
        // How much more than the balance may be paid when over-tendering is allowed (0 = no limit).
        public decimal MaximumOverTenderAmount { get; set; }

        #endregion
    }

    public enum TenderTypeFunction
    {
        Normal = 0,
        Card = 1,
        CreditCard = Card,
        Payment = Card
    }

    public enum TenderTypeName
    {
        Cash,
        Card
    }
}
