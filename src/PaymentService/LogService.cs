/*
 * Adapts the payment library's logging interface to the POS log store. Each call becomes one
 * Application-type log record, which is saved through the injected repository.
 */
using LSPay.Domain;
using LSRetail.Omni.Domain.DataModel.Pos.Log;
using LSRetail.Omni.Domain.Services.Pos.Log;
using System;

namespace PaymentService
{
    public class LogService : ILogService
    {
        private ILogRepository logRepository;

        public LogService(ILogRepository logRepository)
        {
            this.logRepository = logRepository;
        }

        public void Log(DateTime timeStamp, LoggingLevel logLevel, string message)
        {

            // Levels shift one step down: Exception becomes Error, Fatal and Error become Warning,
            // and Warning becomes Information. Debug stays Debug, and any other level keeps this
            // Trace default.
            LSRetail.Omni.Domain.DataModel.Pos.Log.LogLevel posLogLevel = LSRetail.Omni.Domain.DataModel.Pos.Log.LogLevel.Trace;
            if (logLevel == LoggingLevel.Exception)
            {
                posLogLevel = LSRetail.Omni.Domain.DataModel.Pos.Log.LogLevel.Error;
            }
            else if (logLevel == LoggingLevel.Fatal || logLevel == LoggingLevel.Error)
            {
                posLogLevel = LSRetail.Omni.Domain.DataModel.Pos.Log.LogLevel.Warning;
            }
            else if (logLevel == LoggingLevel.Warning)
            {
                posLogLevel = LSRetail.Omni.Domain.DataModel.Pos.Log.LogLevel.Information;
            }
            else if (logLevel == LoggingLevel.Debug)
            {
                posLogLevel = LSRetail.Omni.Domain.DataModel.Pos.Log.LogLevel.Debug;
            }

            logRepository.Save(new LSRetail.Omni.Domain.DataModel.Pos.Log.Log()
            {
                Message = message,
                LogLevel = posLogLevel,
                LogType = LogType.Application,
                TimeStamp = timeStamp
            });
        }
    }
}
