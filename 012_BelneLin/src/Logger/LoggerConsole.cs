/*
 * Writes messages at or above LoggingLevel to standard output with a round-trip timestamp; an
 * exception is logged as Error with only its message.
 */
using System;
using BelneLin.Common;
using BelneLin.Helpers;

namespace BelneLin.Logger
{
    public class LoggerConsole : ILogger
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
                // LoggingLevel starts at Debug, the lowest value, so every message prints until
                // the level is raised.
                if (severity < LoggingLevel)
                    return;

                Console.Out.WriteLine(DateTime.Now.ToString("o") + $": {severity}: {message}");
            }
            catch
            {
            }
        }
    }
}
