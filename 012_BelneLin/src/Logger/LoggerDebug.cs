/*
 * Implements ILogger with a settable level; an exception is passed on as Error with only its
 * message, and the message overload only compares severity against the level.
 */
using System;
using BelneLin.Common;
using BelneLin.Helpers;

namespace BelneLin.Logger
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
            try
            {
                if (severity < LoggingLevel)
                    return;
            }
            catch
            {
            }
        }
    }
}
