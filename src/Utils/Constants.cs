namespace Presentation.Utils
{
    public static class Constants
    {
        public const string BroadcastTransactionUpdated = Utils.BroadcastUtils.TransactionUpdated;
        public const string BroadcastItemAddedToTransaction = Utils.BroadcastUtils.RetailItemAddedToTransaction;

        public static class Broadcast
        {
            public const string TransactionUpdated = Utils.BroadcastUtils.TransactionUpdated;
            public const string RetailItemAddedToTransaction = Utils.BroadcastUtils.RetailItemAddedToTransaction;
        }
    }
}
