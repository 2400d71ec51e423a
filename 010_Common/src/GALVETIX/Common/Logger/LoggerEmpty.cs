/*
 * Discards every message; its level always reads as Warning, and assignments to it are ignored.
 */
using System;
namespace GALVETIX.Common.Logger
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
