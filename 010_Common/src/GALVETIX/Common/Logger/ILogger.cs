/*
 * Defines the logger contract and a severity scale whose declared order, Debug lowest to None
 * highest, drives all level filtering.
 */
using System;
namespace GALVETIX.Common.Logger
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
        None,
    }
}
