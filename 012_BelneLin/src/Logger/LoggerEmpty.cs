/*
 * Logger that discards every write; its level always reads Warning and assignments to it are
 * ignored.
 */
using System;

namespace BelneLin.Logger
{
    public class LoggerEmpty : ILogger
    {
        public LogSeverity LoggingLevel
        {
            get { return LogSeverity.Warning; }
            set {}
        }

        public void WriteLog(Exception ex)
        {}

        public void WriteLog(LogSeverity severity, string message)
        {}
    }
}
