using System;
using System.Collections.Generic;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Domain.DataModel.Pos.Transactions;

namespace LSRetail.Omni.Domain.DataModel.Base.SalesEntries
{
    public class SalesEntry
    {
        public string Id { get; set; }
        public DocumentIdType IdType { get; set; }
        public DateTime Date { get; set; }
        // The sale's lines and total (filled when one entry is fetched by id).
        public List<SaleLine> Lines { get; set; }
        public Money TotalAmount { get; set; }
    }

    public enum DocumentIdType
    {
        Receipt = 0,
        Order = 1
    }
}
