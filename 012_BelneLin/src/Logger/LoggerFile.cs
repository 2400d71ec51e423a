/*
 * Appends timestamped lines to one text file, and empties the file before a write once it is
 * larger than a size cap of at least 2Mb. An exception write builds a block of messages and stack
 * traces, lets an optional callback reshape it, and adds process info for some failures. It then
 * goes through the message overload as Error. That overload filters by level and runs the size
 * check and the append under a per-instance lock, swallowing any failure.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using BelneLin.Common;
using BelneLin.Helpers;

namespace BelneLin.Logger
{
    public class LoggerFile : ILogger
    {
        public const int MegaByte = 1048576; // 1024 * 1024
        public const int MinimumLogSize = 2097152; // 2Mb
        public const int DefaultLogSize = 20971520; // 20Mb
        public delegate StringBuilder FormatOutput(StringBuilder sb);

        private readonly FileInfo m_fileInfo;
        private readonly string m_fileName;
        private FormatOutput m_formatOutput;
        private readonly object m_writeLock = new object();

        public LoggerFile(string fileName)
            : this(fileName, DefaultLogSize)
        {
        }

        private int m_maxSize = DefaultLogSize;
        /// <summary>
        /// Warning by default, so Debug and Information messages are dropped until the level is
        /// lowered.
        /// </summary>
        private LogSeverity m_loggingLevel = LogSeverity.Warning;

        public LoggerFile(string fileName, int maxSize)
        {
            m_fileName = fileName;
            m_fileInfo = new FileInfo(m_fileName);
            // Caps at or below MinimumLogSize are raised to it: 1048576 becomes 2097152, while
            // 5000000 is kept.
            m_maxSize = maxSize > MinimumLogSize ? maxSize : MinimumLogSize;
        }

        public LoggerFile(string fileName, int maxSize, FormatOutput formatOutput)
            : this(fileName, maxSize)
        {
            m_formatOutput = formatOutput;
        }

        public LogSeverity LoggingLevel
        {
            get { return m_loggingLevel; }
            set { m_loggingLevel = value; }
        }

        public void WriteLog(Exception ex)
        {
            try
            {
                // Unwraps an AggregateException to a single inner exception, so the entry shows
                // the underlying failure rather than the wrapper.
                if (ex is AggregateException)
                {
                    if (ex.InnerException != null)
                        ex = ex.InnerException;
                    else if (((AggregateException) ex).InnerExceptions.Count == 1)
                        ex = ((AggregateException) ex).InnerExceptions[0];
                }

                StringBuilder sb = new StringBuilder();

                sb.AppendLine();

                sb.AppendLine("------------ StackTrace ------------ ");

                sb.AppendLine(ex.Message);

                if (ex is FileNotFoundException)
                {
                    sb.AppendLine(((FileNotFoundException) ex).FileName);
                }
                sb.AppendLine(ex.StackTrace);

                Exception exception;
                // Walks the InnerException chain down to the innermost, adding message and stack
                // for each level.
                for (exception = ex.InnerException; exception != null; exception = exception.InnerException)
                {
                    sb.AppendLine("------------ Inner Exception ------------ ");
                    sb.AppendLine(exception.Message);
                    sb.AppendLine(exception.StackTrace);
                }

                sb.AppendLine("------------ End ------------ ");

                if (m_formatOutput != null)
                    sb = m_formatOutput(sb);

                // Process info is appended after the callback has run, so the callback never sees
                // it.
                var more = getExtraInfo(ex);
                if (more != string.Empty)
                    sb.AppendLine(more);

                WriteLog(LogSeverity.Error, ex.GetType() + "; " + ex.Message + sb);
            }
            catch
            {
            }
        }

        public void WriteLog(LogSeverity severity, string message)
        {
            try
            {
                if (severity < m_loggingLevel)
                    return;

                using (LockManager.Lock(m_writeLock))
                {
                    try
                    {
                        // Refresh is needed because FileInfo caches Length; if the file does not
                        // exist yet, Length throws and the catch lets the append create it.
                        m_fileInfo.Refresh();
                        // The size is checked before writing, so the file can pass the cap by one
                        // entry. With a 2Mb cap, a file of 2.1Mb is emptied and the new line
                        // starts it afresh.
                        if (m_fileInfo.Length > m_maxSize)
                        {
                            using (var stream = m_fileInfo.Open(FileMode.Open, FileAccess.ReadWrite))
                            {
                                stream.SetLength(0);
                            }
                        }
                    }
                    catch
                    {
                    }

                    File.AppendAllText(m_fileName, DateTime.Now.ToString("o") + $" {severity}: {message}" + Environment.NewLine);
                }
            }
            catch
            {
            }
        }

        private string getExtraInfo(Exception ex)
        {
            // Only out-of-memory and Win32 failures get process info; an error while collecting it
            // yields an empty string.
            if (ex is OutOfMemoryException || ex is Win32Exception)
            {
                try
                {
                    return ProcessHelper.GetInfo();
                }
                catch
                {
                }
            }

            return string.Empty;
        }
    }
}
