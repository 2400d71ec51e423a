/*
 * Appends formatted records to one file and empties the file once it grows past a size cap,
 * keeping it near that cap. Message writes are filtered by the level; exception writes are not.
 * Records come from Settings.GetLogRecord, and failures inside the write methods are swallowed so
 * writes do not throw to callers.
 */
using GALVETIX.Lock;

using System;
using System.IO;

namespace GALVETIX.Logger
{
    public class LoggerFile : ILogger
    {
        public const int MegaByte = 1048576;
        public const int MinimumLogSize = 2 * MegaByte;
        public const int DefaultLogSize = 20 * MegaByte;

        private FileInfo m_fileInfo;
        private string m_fileName;
        private object m_writeLock = new object();
        private int m_maxSize = DefaultLogSize;
        private Settings.FormatOutput m_formatOutput;
        private LogSeverity m_loggingLevel = LogSeverity.Warning;

        public LoggerFile(string fileName)
            : this(fileName, DefaultLogSize)
        {
        }

        public LoggerFile(string fileName, int maxSize)
        {
            m_fileName = fileName;
            m_fileInfo = new FileInfo(m_fileName);
            // Caps below the 2 MB minimum are raised to it: 1 MB becomes 2097152 bytes, while 30
            // MB is kept.
            m_maxSize = maxSize > MinimumLogSize ? maxSize : MinimumLogSize;
        }

        public LoggerFile(string fileName, int maxSize, Settings.FormatOutput formatOutput)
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
            try {
                // No level check here, so exceptions are written even when the level is None.
                writeFile(Settings.GetLogRecord(ex, m_formatOutput));
            } catch {
            }
        }

        public void WriteLog(LogSeverity severity, string message)
        {
            try {
                if (severity < m_loggingLevel)
                    return;

                writeFile(Settings.GetLogRecord(severity, message));
            } catch {
            }
        }

        private void writeFile(string message)
        {
            using (LockManager.Lock(m_writeLock)) {
                try {
                    // Refresh is needed because FileInfo caches Length; if the file does not exist
                    // yet, Length throws and the catch lets the append below create it.
                    m_fileInfo.Refresh();
                    if (m_fileInfo.Length > m_maxSize) {
                        using (FileStream fs = m_fileInfo.Open(FileMode.Open, FileAccess.ReadWrite)) {
                            // The whole log is discarded, not rotated, before the new record is
                            // appended.
                            fs.SetLength(0);
                        }
                    }
                } catch {
                }

                File.AppendAllText(m_fileName, message);
            }
        }

        private string getExtraInfo(Exception ex)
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
