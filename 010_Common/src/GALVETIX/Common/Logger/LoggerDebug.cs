/*
 * Sends messages at or above the configured level to the debug output listeners, stamped and
 * labelled like the console logger, and ignores failures.
 */
using System;

namespace GALVETIX.Common.Logger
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
                if (severity >= LoggingLevel)
                {
                   // Debug.WriteLine only runs in builds where DEBUG is defined.
                   System.Diagnostics.Debug.WriteLine(DateTime.Now.ToString("o") + ": " + severity + ": " + message);
                }
            }
            catch { }
        }
    }
}
