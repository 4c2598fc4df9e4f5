using System;

namespace LSRetail.Omni.Domain.DataModel.Base.SalesEntries
{
    public class SalesEntry
    {
        public string Id { get; set; }
        public DocumentIdType IdType { get; set; }
        public DateTime Date { get; set; }
    }

    public enum DocumentIdType
    {
        Receipt = 0,
        Order = 1
    }
}
