/*
 * Writes timestamped lines to standard output, and exceptions go out as Error messages; failures
 * while writing are swallowed.
 */
using System;


namespace GALVETIX.Logger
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
            try {
                // Enum order does the filtering: at level Warning, Debug and Information return
                // here, while Warning and Error print.
                if (severity < LoggingLevel)
                    return;

                Console.Out.WriteLine(DateTime.Now.ToString("o") + ": " + severity + ": " + message);
            } catch {
            }
        }
    }

}
