/*
 * Discards every record; its level always reads Warning and ignores assignments, and Settings
 * starts with it.
 */
using System;


namespace GALVETIX.Logger
{
    public class LoggerEmpty : ILogger
    {
        public LogSeverity LoggingLevel
        {
            get { return LogSeverity.Warning; }
            set { }
        }

        public void WriteLog(Exception ex)
        {
        }

        public void WriteLog(LogSeverity severity, string message)
        {
        }
    }
}
