/*
 * Logger contract: a settable minimum severity plus writes for exceptions and messages. Severities
 * rise from Debug to None.
 */
using System;

namespace BelneLin.Logger
{
    public interface ILogger
    {
        LogSeverity LoggingLevel { get; set; }
        void WriteLog(Exception ex);
        void WriteLog(LogSeverity severity, string message);
    }

    public enum LogSeverity
    {
        Debug,
        Information,
        Warning,
        Error,
        None
    }
}
