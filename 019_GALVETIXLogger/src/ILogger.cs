/*
 * Logger contract: settable minimum severity, plus exception and message writers.
 */
using System;


namespace GALVETIX.Logger
{
    public interface ILogger
    {
        LogSeverity LoggingLevel { get; set; }
        void WriteLog(Exception ex);
        void WriteLog(LogSeverity severity, string message);
    }
}
