// Stand-in for the LS Pay library (LSPay.Domain): the log hook the app gives the payment
// terminal and the task helper the app's SettingsService awaits.
using System;
using System.Threading.Tasks;

namespace LSPay.Domain
{
    public enum LoggingLevel
    {
        Trace,
        Debug,
        Information,
        Warning,
        Error,
        Fatal,
        Exception
    }

    public interface ILogService
    {
        void Log(DateTime timeStamp, LoggingLevel logLevel, string message);
    }

    public static class TaskTimeoutExtensions
    {
        public static async Task TimeoutAfter(this Task task, int milliseconds)
        {
            if (await Task.WhenAny(task, Task.Delay(milliseconds)) != task)
            {
                throw new TimeoutException();
            }
            await task;
        }
    }
}
