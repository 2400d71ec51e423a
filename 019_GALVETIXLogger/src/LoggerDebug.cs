/*
 * Logger that keeps a settable level and sends exceptions on as Error-severity messages; any
 * exception while handling a message is swallowed.
 */
using System;

namespace GALVETIX.Logger
{
    public class LoggerDebug : ILogger
    {
        public LogSeverity LoggingLevel { get; set; }

        public void WriteLog(Exception ex)
        {
            WriteLog(LogSeverity.Error, ex.Message);
        }

        public void WriteLog(LogSeverity severity, string message)
        {
            try {
                switch (severity) {
                }
            } catch {
            }
        }
    }

}
