// Stands in for the LS Commerce Service replication operations (the "Repl..." web methods): hands out the
// back office's master data table by table in batches, for the POS's local store.
using System;
using System.Collections.Generic;
using System.Linq;
using LSRetail.Omni.Infrastructure.Data.OmniService.Pos.Services;

namespace LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Replication
{
    public class ReplRequest
    {
        public string AppId { get; set; }
        public string StoreId { get; set; }
        public string TerminalId { get; set; }
        public int BatchSize { get; set; }
        public bool FullReplication { get; set; }
        // Key of the last row received so far ("" or "0": from the start).
        public string LastKey { get; set; }
    }

    public class ReplResponse<T>
    {
        public List<T> Items { get; set; } = new List<T>();
        // Give it back as ReplRequest.LastKey to get the next batch.
        public string LastKey { get; set; }
        public string MaxKey { get; set; }
        public int RecordsRemaining { get; set; }
    }

    public class ReplicationRepository
    {
        public const int DefaultBatchSize = 1000;

        // T is one of the Repl* row classes of this namespace. Rows are keyed by position: a delta run that
        // passes the previous LastKey gets only what the back office added since.
        public ReplResponse<T> Replicate<T>(ReplRequest request) where T : class
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            List<T> table = BackOffice.ReplicationTable<T>(request.StoreId, request.TerminalId);
            int.TryParse(request.LastKey, out int last);
            last = Math.Clamp(last, 0, table.Count);
            int batch = request.BatchSize > 0 ? request.BatchSize : DefaultBatchSize;
            List<T> rows = table.Skip(last).Take(batch).ToList();
            int newLast = last + rows.Count;

            return new ReplResponse<T>
            {
                Items = rows,
                LastKey = newLast.ToString(),
                MaxKey = table.Count.ToString(),
                RecordsRemaining = table.Count - newLast
            };
        }
    }
}
