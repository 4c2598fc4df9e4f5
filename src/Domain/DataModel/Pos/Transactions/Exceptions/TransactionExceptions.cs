/*
 * Exceptions for a missing suspended transaction, a missing item and a blocked item; each message
 * is a fixed text followed by the given receipt number or id.
 */
using System;

namespace LSRetail.Omni.Domain.DataModel.Pos.Transactions.Exceptions
{
    public class SuspendedTransactionNotFoundException : Exception
    {
        public SuspendedTransactionNotFoundException(string receiptNumber)
            : base("Suspended transaction not found: " + receiptNumber)
        {
        }
    }

    public class ItemNotFoundException : Exception
    {
        public ItemNotFoundException(string itemId)
            : base("Item not found: " + itemId)
        {
        }
    }

    public class ItemBlockedException : Exception
    {
        public ItemBlockedException(string itemId)
            : base("Item blocked: " + itemId)
        {
        }
    }
}
