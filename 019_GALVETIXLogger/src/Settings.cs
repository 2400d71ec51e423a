/*
 * Holds the process-wide logger and builds the text records. A static LoggerMulti starts with a
 * LoggerEmpty in slot 0; the Logger setter replaces that slot, and registered loggers are appended
 * after it, so every write reaches the primary and all extended loggers.
 */
using System;
using System.Text;

namespace GALVETIX.Logger
{
    public static class Settings
    {
        static LoggerMulti m_logger = new LoggerMulti(new LoggerEmpty());

        public static ILogger Logger
        {
            // Returns the composite, not the logger last assigned.
            get { return m_logger; }
            // Replaces slot 0, so the LoggerEmpty default is dropped and registered loggers stay.
            set { m_logger.Loggers[0] = value; }
        }

        public static void RegisterExtendedLogger(ILogger logger)
        {
            m_logger.Loggers.Add(logger);
        }

        public static void UnregisterExtendedLogger(ILogger logger)
        {
            m_logger.Loggers.Remove(logger);
        }

        /// <summary>Logs the exception through the process logger.</summary>
        public static void WriteLog(this Exception ex)
        {
            m_logger.WriteLog(ex);
        }

        public delegate StringBuilder FormatOutput(StringBuilder sb);

        public static string GetLogRecord(LogSeverity severity, string message)
        {
            // Format: round-trip ISO timestamp, space, severity name, colon, message, newline.
            return DateTime.Now.ToString("o") + " " + severity + ": " + message + Environment.NewLine;
        }

        public static string GetLogRecord(Exception ex, Settings.FormatOutput formatOutput = null)
        {
            // One level of AggregateException is unwrapped, so the record describes its inner
            // exception rather than the wrapper.
            if (ex is AggregateException) {
                if (ex.InnerException != null) {
                    ex = ex.InnerException;
                } else {
                    if (((AggregateException)ex).InnerExceptions.Count == 1)
                        ex = ((AggregateException)ex).InnerExceptions[0];
                }
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendLine("------------ StackTrace ------------ ");
            sb.AppendLine(ex.Message);
            if (ex is System.IO.FileNotFoundException)
                sb.AppendLine((ex as System.IO.FileNotFoundException).FileName);
            sb.AppendLine(ex.StackTrace);
            // Walks the whole inner chain, writing message and stack for each.
            for (Exception innerException = ex.InnerException; innerException != null; innerException = innerException.InnerException) {
                sb.AppendLine("------------ Inner Exception ------------ ");
                sb.AppendLine(innerException.Message);
                sb.AppendLine(innerException.StackTrace);
            }
            sb.AppendLine("------------ End ------------ ");

            if (formatOutput != null)
                sb = formatOutput(sb);

            string extraInfo;
            if ((extraInfo = getExtraInfo(ex)) != string.Empty)
                sb.AppendLine(extraInfo);

            // The message appears twice: after the type name and again inside the trace block.
            return GetLogRecord(LogSeverity.Error, ex.GetType() + "; " + ex.Message + sb.ToString());
        }

        private static string getExtraInfo(Exception ex)
        {
            if (ex is OutOfMemoryException || ex is System.ComponentModel.Win32Exception) {
                try {
                    return ProcessHelper.GetInfo();
                } catch {
                    return string.Empty;
                }
            } else
                return string.Empty;
        }
    }
}
