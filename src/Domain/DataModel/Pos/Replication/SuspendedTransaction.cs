using System;

namespace LSRetail.Omni.Domain.DataModel.Pos.Replication
{
    // A sale parked on the back office, recalled by its receipt number.
    public class SuspendedTransaction
    {
        public string SearchKey { get; set; }
        public DateTime Date { get; set; }
        public string ReceiptNumber { get; set; }
    }
}
