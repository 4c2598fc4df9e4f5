using System;

namespace LSRetail.Omni.Domain.DataModel.Pos.Log
{
    public class Log
    {
        public Log()
        {
            TimeStamp = DateTime.Now;
        }

        public string Message { get; set; }
        public string Stacktrace { get; set; }
        public LogLevel LogLevel { get; set; }
        public LogType LogType { get; set; }
        public DateTime TimeStamp { get; set; }
    }

    // Ascending severity; filters keep entries at or above a level.
    public enum LogLevel
    {
        Trace = 0,
        Debug = 1,
        Information = 2,
        Warning = 3,
        Error = 4,
        Critical = 5
    }

    // Entries are saved as Application, System or Error (and Update for replication);
    // the viewer asks for Normal (all but Update) or Update.
    public enum LogType
    {
        Application = 0,
        System = 1,
        Error = 2,
        Normal = 3,
        Update = 4
    }
}
