/*
 * Stores log entries through a repository and reads them back filtered for display, running both
 * operations on the thread pool.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LSRetail.Omni.Domain.DataModel.Pos.Log;

namespace LSRetail.Omni.Domain.Services.Pos.Log
{
    public interface ILogRepository
    {
        void Save(DataModel.Pos.Log.Log log);
        List<DataModel.Pos.Log.Log> GetAll();
    }

    public class LogService
    {
        private readonly ILogRepository repository;

        public LogService(ILogRepository repository)
        {
            this.repository = repository;
        }

        public Task SaveAsync(DataModel.Pos.Log.Log log)
        {
            return Task.Run(() => repository.Save(log));
        }

        // The entries of a viewer tab (Update: replication; Normal: all others) at or above the level, newest first.
        public Task<List<DataModel.Pos.Log.Log>> GetAsync(LogLevel minLevel, LogType type)
        {
            // Comparing the two Update tests splits entries into two groups: asking for Update
            // returns only Update entries, and asking for any other type returns every non-Update
            // entry. The filtering is done in memory after all entries are loaded.
            return Task.Run(() => repository.GetAll()
                .Where(x => x.LogLevel >= minLevel && (x.LogType == LogType.Update) == (type == LogType.Update))
                .OrderByDescending(x => x.TimeStamp)
                .ToList());
        }
    }
}
