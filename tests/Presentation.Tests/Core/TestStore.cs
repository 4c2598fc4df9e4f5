using System;
using System.IO;
using Infrastructure.Replication;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Terminals;
using LSRetail.Omni.Domain.DataModel.Base.Setup;

namespace Presentation.Tests.Core
{
    // A local store in a fresh temp folder, filled from the back office stand-in (store S0001, terminal P0032).
    internal sealed class TestStore : IDisposable
    {
        public const string StoreId = "S0001";
        public const string TerminalId = "P0032";

        /// <summary>
        /// Each instance gets its own GUID-named folder, so no two stores share database files.
        /// </summary>
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "pos-core-" + Guid.NewGuid().ToString("N"));

        public TestStore(bool replicate = true, int batchSize = 0)
        {
            // The tables must exist before replication writes into them.
            DB.CreateTables(Folder);
            if (replicate)
            {
                // Every store replicates under a new GUID, and no progress callback is passed.
                new Main("").ReplicateAll(Guid.NewGuid().ToString(), StoreId, TerminalId, true, batchSize, null);
            }
        }

        // The terminal as the app holds it once staff 101 (Anna, password 1234) has logged in.
        public Terminal LogIn(string staffId = "101", string password = "1234")
        {
            TerminalRepository terminals = new TerminalRepository();
            terminals.StaffLogin(TerminalId, staffId, password);
            return terminals.GetTerminal(TerminalId);
        }

        /// <summary>
        /// The database and the static folder setting are dropped before the directory is removed,
        /// so the next store starts from no state.
        /// </summary>
        public void Dispose()
        {
            DB.DeleteDB();
            SqliteHelper.DataFolder = null;
            Directory.Delete(Folder, true);
        }
    }
}
