using Android.Content;
using LSRetail.Omni.Domain.DataModel.Base.SalesEntries;

namespace Presentation.Adapters
{
    public class LoyaltyContactTransactionDetailAdapter : ListItemAdapter<SalesEntry>
    {
        public LoyaltyContactTransactionDetailAdapter(Context context) : base(null)
        {
        }

        public void SetItems(SalesEntry salesEntry)
        {
            SetListItems(salesEntry == null ? null : new[] { salesEntry });
        }

        protected override string GetTitle(SalesEntry item)
        {
            return item.Id;
        }

        protected override string GetDetail(SalesEntry item)
        {
            return item.IdType + " - " + item.Date.ToString("f");
        }
    }
}
