using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DataImport;

namespace LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB
{
    public static class DB
    {
        /// <summary>
        /// Opens (or creates) the database file and creates the tables that do not exist yet.
        /// An empty folder means the app's data folder; a folder puts the file there (tests).
        /// </summary>
        public static void CreateTables(string dataFolder)
        {
            SqliteHelper.DataFolder = string.IsNullOrEmpty(dataFolder) ? null : dataFolder;
            SqliteHelper.Run(db => SqliteHelper.CreateSchema(db));
        }

        /// <summary>
        /// Deletes the database file with all its data; the next access creates it empty.
        /// </summary>
        public static void DeleteDB()
        {
            SqliteHelper.DeleteDatabaseFile();
            ReplicationStatusRepository.CurrentStatus = null;
        }
    }
}
