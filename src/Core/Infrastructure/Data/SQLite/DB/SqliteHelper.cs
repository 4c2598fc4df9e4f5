/*
 * Keeps one lazily opened SQLite connection behind a single lock that every Run, Close and file
 * delete takes, so callers on different threads run one at a time. Open reuses the connection only
 * while the computed file path is unchanged; otherwise it closes it, creates the folder, opens the
 * file and creates any missing tables and indexes. SQLite errors leave Run as POSSQLException, and
 * the generic row helpers wrap key lookups, full reads, upserts and deletes in Run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SQLite;

namespace LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.DB
{
    /// <summary>
    /// Owns the one connection to the app's database file in the app's data folder.
    /// Every repository reaches the file through Run, which serialises access between threads.
    /// </summary>
    public static class SqliteHelper
    {
        public const string DatabaseFileName = "LSRetailMobilePos.db3";

        /// <summary>
        /// Guards the connection, its path and the data folder; C# locks are re-entrant, so a Run
        /// callback may call Find or Save on the same thread without deadlock.
        /// </summary>
        private static readonly object sync = new object();
        private static SQLiteConnection connection;
        private static string connectionPath;
        private static string dataFolder;

        /// <summary>
        /// Full path of the database file: the folder given to DB.CreateTables, else the app's files folder.
        /// </summary>
        public static string DatabaseFilePath
        {
            // With no folder set the default folder is used, e.g. '/data/files' gives
            // '/data/files/LSRetailMobilePos.db3'.
            get { return Path.Combine(string.IsNullOrEmpty(dataFolder) ? DefaultDataFolder() : dataFolder, DatabaseFileName); }
        }

        internal static string DataFolder
        {
            set { lock (sync) { dataFolder = value; } }
        }

        private static string DefaultDataFolder()
        {
            string folder = null;
            // Any exception while reading the Android context is swallowed, so a failing or null
            // context falls back to the personal folder.
            try
            {
                folder = Android.App.Application.Context?.FilesDir?.AbsolutePath;
            }
            catch (Exception)
            {
            }
            return string.IsNullOrEmpty(folder) ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : folder;
        }

        internal static T Run<T>(Func<SQLiteConnection, T> action)
        {
            lock (sync)
            {
                try
                {
                    // Open runs inside the lock, so the path check, any reopen and the action
                    // happen together for one caller at a time.
                    return action(Open());
                }
                catch (SQLiteException ex)
                {
                    // Only SQLiteException is converted; other exceptions from the action pass
                    // through unchanged.
                    throw POSSQLException.From(ex);
                }
            }
        }

        internal static void Run(Action<SQLiteConnection> action)
        {
            // The void overload returns null through the generic one, so both share the lock and
            // the exception conversion.
            Run<object>(db =>
            {
                action(db);
                return null;
            });
        }

        internal static void RunInTransaction(Action<SQLiteConnection> action)
        {
            // sqlite-net commits when the action returns and rolls back and rethrows when it
            // throws.
            Run(db => db.RunInTransaction(() => action(db)));
        }

        private static SQLiteConnection Open()
        {
            string path = DatabaseFilePath;
            // After the data folder changes, e.g. to a test folder, the next call closes the old
            // file and opens the new one.
            if (connection != null && connectionPath == path)
            {
                return connection;
            }
            Close();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // FullMutex has SQLite serialise use of the connection as well.
            connection = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex);
            connectionPath = path;
            // Tables are created on every new open, so the first access after the file was deleted
            // finds an empty schema.
            CreateSchema(connection);
            return connection;
        }

        internal static void CreateSchema(SQLiteConnection db)
        {
            foreach (Type table in Tables.All)
            {
                db.CreateTable(table);
            }
            foreach (string[] index in Tables.Indexes)
            {
                // Each index entry is a table name followed by a column name.
                db.CreateIndex(index[0], index[1]);
            }
        }

        internal static void Close()
        {
            lock (sync)
            {
                connection?.Close();
                connection = null;
                connectionPath = null;
            }
        }

        internal static void DeleteDatabaseFile()
        {
            lock (sync)
            {
                string path = DatabaseFilePath;
                // Closing first makes the next Run open and recreate a new, empty file.
                Close();
                // The journal and write-ahead log files SQLite keeps beside the database are
                // removed too, so none is left next to the new file.
                foreach (string file in new[] { path, path + "-journal", path + "-wal", path + "-shm" })
                {
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }
                }
            }
        }

        #region row helpers

        internal static T Find<T>(string key) where T : IKeyedRow, new()
        {
            // sqlite-net's Find gives null, not an exception, when no row has the key.
            return Run(db => db.Find<T>(key));
        }

        internal static List<T> All<T>() where T : new()
        {
            return Run(db => db.Table<T>().ToList());
        }

        internal static void Save<T>(T row) where T : IKeyedRow
        {
            // InsertOrReplace makes Save an upsert on the primary key: a row with the same Key is
            // overwritten.
            Run(db => db.InsertOrReplace(row, typeof(T)));
        }

        internal static void Delete<T>(string key) where T : IKeyedRow
        {
            Run(db => db.Delete<T>(key));
        }

        #endregion
    }
}
