using System;
using System.Linq;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;

namespace LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DataImport
{
    /// <summary>
    /// Per replicated table: the back office's key of the last row received (where a delta run goes on from),
    /// the rows received and a status text that the app shows while replicating.
    /// </summary>
    public class ReplicationStatusRepository
    {
        // The status of the table being written, readable while replication holds the database.
        internal static volatile string CurrentStatus;

        public string GetLastUpdatingTableStatus()
        {
            string status = CurrentStatus;
            if (status != null)
            {
                return status;
            }
            return SqliteHelper.Run(db => db.Table<ReplicationStatusRow>().OrderByDescending(x => x.LastUpdated).FirstOrDefault())?.Status;
        }

        public string GetLastKey(string table)
        {
            return SqliteHelper.Find<ReplicationStatusRow>(table)?.LastKey ?? string.Empty;
        }

        public int GetCount(string table)
        {
            return SqliteHelper.Find<ReplicationStatusRow>(table)?.Count ?? 0;
        }

        internal static ReplicationStatusRow Start(string table, bool full)
        {
            ReplicationStatusRow row = SqliteHelper.Find<ReplicationStatusRow>(table) ?? new ReplicationStatusRow { Key = table, LastKey = string.Empty };
            if (full)
            {
                row.LastKey = string.Empty;
                row.Count = 0;
            }
            row.Updating = true;
            SetStatus(row, "Replicating " + table + " (" + row.Count + ")");
            SqliteHelper.Save(row);
            return row;
        }

        internal static void SetStatus(ReplicationStatusRow row, string status)
        {
            row.Status = status;
            row.LastUpdated = DateTime.Now;
            CurrentStatus = status;
        }
    }
}
