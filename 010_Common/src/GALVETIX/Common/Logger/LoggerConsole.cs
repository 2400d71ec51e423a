/*
 * Writes messages at or above the configured level to standard output with a round-trip timestamp,
 * and swallows any write failure.
 */
namespace GALVETIX.Common.Logger
{
    using System;

    public class LoggerConsole : ILogger
    {
        /// <summary>
        /// Defaults to Debug, so everything prints until it is set.
        /// </summary>
        public LogSeverity LoggingLevel { get; set; }

        public void WriteLog(Exception ex)
        {
            WriteLog(LogSeverity.Error, ex.Message);
        }

        public void WriteLog(LogSeverity severity, string message)
        {
            try
            {
                if (severity < LoggingLevel) return;

                Console.Out.WriteLine(DateTime.Now.ToString("o") + ": " + severity + ": " + message);
            }
            catch { }
        }
    }
}
