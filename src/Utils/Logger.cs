/*
 * Writes each message to the debug log. When its level is not below the level saved in preferences
 * (Debug when none is saved), it also goes to the log store through a LogService created on first
 * use. Init is optional: without it, the application context is looked up on each save. Saving is
 * async void, so callers do not wait for it, and a failing store is skipped without notice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Log;
using LSRetail.Omni.Domain.DataModel.Pos.Log;
using LSRetail.Omni.Domain.Services.Pos.Log;

namespace Presentation.Utils
{
    public static class Logger
    {
        private static Context context;
        private static LogService logService;

        public static void Init(Context ctx)
        {
            // Keeps the application context so a passed-in activity is not held. A context with no
            // application context is kept as given.
            context = ctx?.ApplicationContext ?? ctx;
        }

        public static void Log(LogLevel level, string message)
        {
            Save(level, message, null);
        }

        public static void Log(LogLevel level, Exception ex)
        {
            // A null exception logs nothing.
            if (ex != null)
            {
                Save(level, ex.Message, ex.StackTrace);
            }
        }

        public static List<string> GetLogLevelStrings(Context ctx)
        {
            return Enum.GetValues(typeof(LogLevel)).Cast<LogLevel>().Select(x => GetLogLevelString(ctx, x)).ToList();
        }

        public static string GetLogLevelString(Context ctx, LogLevel level)
        {
            return level.ToString();
        }

        public static LogLevel GetLogLevelType(Context ctx, string level)
        {
            // Parsing is case-sensitive and anything unknown gives Debug, so "Error" gives Error
            // but "error" gives Debug.
            return Enum.TryParse(level, out LogLevel logLevel) ? logLevel : LogLevel.Debug;
        }

        private static async void Save(LogLevel level, string message, string stacktrace)
        {
            Utils.LogUtils.Log(level + ": " + message);
            try
            {
                var ctx = context ?? Android.App.Application.Context;
                if (ctx == null || level < (LogLevel)Utils.PreferenceUtils.GetInt(ctx, Utils.PreferenceUtils.LogLevelLog, (int)LogLevel.Debug))
                {
                    return;
                }
                if (logService == null)
                {
                    logService = new LogService(new LogRepository());
                }
                // Error and higher levels are stored with the Error type, and all others as
                // Application.
                var logType = level >= LogLevel.Error ? LogType.Error : LogType.Application;
                await logService.SaveAsync(new LSRetail.Omni.Domain.DataModel.Pos.Log.Log { LogLevel = level, LogType = logType, Message = message, Stacktrace = stacktrace, TimeStamp = DateTime.Now });
            }
            catch (Exception)
            {
                // the log store is not reachable; the debug log has it
            }
        }
    }
}
