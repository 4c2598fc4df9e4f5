/*
 * Stores log entries as rows of the Logs table and reads them back as domain logs, newest first;
 * Write builds one entry and saves it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;
using LSRetail.Omni.Domain.DataModel.Pos.Log;
using LSRetail.Omni.Domain.Services.Pos.Log;
using DomainLog = LSRetail.Omni.Domain.DataModel.Pos.Log.Log;

namespace LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Log
{
    /// <summary>
    /// The app's log: what the app and the payment glue write, and replication's own entries (LogType.Update).
    /// </summary>
    public class LogRepository : ILogRepository
    {
        public void Save(DomainLog log)
        {
            // An unset timestamp (the DateTime default) becomes the local current time; level and
            // type are stored as their integer values.
            SqliteHelper.Run(db => db.Insert(new LogRow
            {
                TimeStamp = log.TimeStamp == default(DateTime) ? DateTime.Now : log.TimeStamp,
                LogLevel = (int)log.LogLevel,
                LogType = (int)log.LogType,
                Message = log.Message,
                Stacktrace = log.Stacktrace
            }));
        }

        /// <summary>
        /// Every entry, newest first.
        /// </summary>
        public List<DomainLog> GetAll()
        {
            // Entries sharing a timestamp come out in reverse insertion order by id. The whole
            // table is read in one call, and the mapping to domain logs runs after the lock is
            // released.
            return SqliteHelper.Run(db => db.Table<LogRow>().OrderByDescending(x => x.TimeStamp).ThenByDescending(x => x.Id).ToList())
                .Select(x => new DomainLog
                {
                    TimeStamp = x.TimeStamp,
                    LogLevel = (LogLevel)x.LogLevel,
                    LogType = (LogType)x.LogType,
                    Message = x.Message,
                    Stacktrace = x.Stacktrace
                }).ToList();
        }

        internal static void Write(LogLevel level, LogType type, string message, string stacktrace = null)
        {
            // Each call creates a new repository; with no timestamp given, Save stamps the current
            // time.
            new LogRepository().Save(new DomainLog { LogLevel = level, LogType = type, Message = message, Stacktrace = stacktrace });
        }
    }
}
