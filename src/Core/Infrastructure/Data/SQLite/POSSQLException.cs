/*
 * Wraps SQLite failures in an exception that carries a coarse SQLStatusCode. From takes a
 * SQLiteException, maps its result code through ToStatusCode and keeps the original exception as
 * the inner exception, so its message and stack survive.
 */
using System;
using SQLite;

namespace LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite
{
    /// <summary>
    /// ToStatusCode produces only some of these values. The public constructor can attach any of
    /// them directly.
    /// </summary>
    public enum SQLStatusCode
    {
        ConnectionclosedbyRemoteHost,
        ImportSchemaError,
        Insufficient_Execution_Permissions,
        DBfileMaximumsizeexceeded,
        CannotAccessFileError,
        PasswordNotMatchingDescriptionError,
        CorruptDatabase,
        InternalError,
        UnknowError,
        DatebaseFileIsreadOnly,
        TableDropError,
        Datatypenolongersupported,
        ConnectionStringNotSet,
        UnableToOpenConnection
    }

    /// <summary>
    /// Thrown by the local store when SQLite fails; BaseModel turns the code into a message.
    /// </summary>
    public class POSSQLException : Exception
    {
        /// <summary>
        /// Set once by the constructor and read-only afterwards.
        /// </summary>
        public SQLStatusCode StatusCode { get; private set; }

        public POSSQLException(SQLStatusCode statusCode, string message, Exception innerException = null) : base(message, innerException)
        {
            StatusCode = statusCode;
        }

        /// <summary>
        /// Keeps the SQLite message unchanged and passes ex as the inner exception, so its own
        /// Result stays reachable.
        /// </summary>
        internal static POSSQLException From(SQLiteException ex)
        {
            return new POSSQLException(ToStatusCode(ex.Result), ex.Message, ex);
        }

        /// <summary>
        /// Several SQLite results fold into one code. For example, IOError, Busy and Locked all
        /// give CannotAccessFileError, so a caller that needs the exact cause must read it from the
        /// inner exception.
        /// </summary>
        private static SQLStatusCode ToStatusCode(SQLite3.Result result)
        {
            switch (result)
            {
                case SQLite3.Result.Corrupt:
                case SQLite3.Result.NonDBFile:
                    return SQLStatusCode.CorruptDatabase;
                case SQLite3.Result.ReadOnly:
                    return SQLStatusCode.DatebaseFileIsreadOnly;
                case SQLite3.Result.CannotOpen:
                    return SQLStatusCode.UnableToOpenConnection;
                case SQLite3.Result.IOError:
                case SQLite3.Result.Busy:
                case SQLite3.Result.Locked:
                    return SQLStatusCode.CannotAccessFileError;
                case SQLite3.Result.Full:
                case SQLite3.Result.TooBig:
                    return SQLStatusCode.DBfileMaximumsizeexceeded;
                case SQLite3.Result.Perm:
                case SQLite3.Result.AccessDenied:
                    return SQLStatusCode.Insufficient_Execution_Permissions;
                case SQLite3.Result.Internal:
                    return SQLStatusCode.InternalError;
                case SQLite3.Result.Mismatch:
                    return SQLStatusCode.Datatypenolongersupported;
                case SQLite3.Result.SchemaChngd:
                case SQLite3.Result.Error:
                    return SQLStatusCode.ImportSchemaError;
                // Any result not listed above, for example Constraint, lands here.
                default:
                    return SQLStatusCode.UnknowError;
            }
        }
    }
}
