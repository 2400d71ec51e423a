/*
 * Appends timestamped log lines to one file, each write running on its own background thread that
 * takes the monitor on a per-instance lock object before appending. After each append the file
 * size is re-read, and once it passes the cap the file is cut to zero length rather than rotated.
 * Exception entries carry the stack trace and the whole inner-exception chain, can be reshaped by
 * an optional formatter, and are written at Error severity.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using GALVETIX.Common.Threading;

namespace GALVETIX.Common.Logger
{
    /*
     * 记录当前日志到日志文件
     * 将日志文件限制在20M内
     * 使用功能提供的函数格式化输出日志
     */
    public class LoggerFile : ILogger
    {
        public const int MegaByte = 1024 * 1024;
        public const int MinimumLogSize = MegaByte * 2;
        public const int DefaultLogSize = MegaByte * 20;
        object m_writeLock = new object();
        FileInfo m_fileInfo;

        string m_fileName;
        int m_maxSize = DefaultLogSize;
        LogSeverity m_loggingLevel = LogSeverity.Warning;

        FormatOutput m_formatOutput;

        public LoggerFile(string fileName)
            : this(fileName, DefaultLogSize)
        {
        }


        public LoggerFile(string fileName, int maxSize)
        {
            m_fileName = fileName;
            m_fileInfo = new FileInfo(m_fileName);
            // Caps below 2 MB are raised to 2 MB, so 1 MB becomes 2 MB; without a cap the limit is
            // 20 MB.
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
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendLine();
                sbLog.AppendLine("------------ StackTrace ------------ ");
                sbLog.AppendLine(ex.StackTrace);
                // Walks the inner-exception chain from the outermost exception inward, adding each
                // message and stack trace.
                for (Exception inex = ex.InnerException; inex != null; inex = inex.InnerException)
                {
                    sbLog.AppendLine("------------ Inner Exception ------------ ");
                    sbLog.AppendLine(inex.Message);
                    sbLog.AppendLine(inex.StackTrace);
                }
                sbLog.AppendLine("------------ End ------------ ");
                if (m_formatOutput != null)
                {
                    // The formatter may return a different builder, and its result replaces the
                    // text built so far.
                    sbLog = m_formatOutput(sbLog);
                }
                WriteLog(LogSeverity.Error, ex.Message + sbLog.ToString());
            }
            catch { }
        }
        public void WriteLog(LogSeverity severity, string message)
        {
            //little slow, so add a thread.
            Thread thd = new Thread(new ThreadStart(()=>
            {
                try
                {
                    // The level is checked on the worker thread, so a level change made before the
                    // thread runs still applies.
                    if (severity < m_loggingLevel)
                        return;

                    // If this lock isn't obtained within five seconds, the exception is caught
                    // below and the line is dropped.
                    using (LockManager.Lock(m_writeLock))
                    {
                        File.AppendAllText(m_fileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + severity.ToString() + ": " + message + Environment.NewLine);
                        // FileInfo caches its length, so it must be refreshed to see the bytes
                        // just appended.
                        m_fileInfo.Refresh();
                        if (m_fileInfo.Length > m_maxSize)
                        {
                            using (FileStream stream = m_fileInfo.Open(FileMode.Open, FileAccess.ReadWrite))
                            {
                                stream.SetLength(0);
                                stream.Close();
                            }
                        }
                    }
                }
                catch { }
            }));
            // Background threads don't keep the process alive, so lines still pending at exit may
            // never be written.
            thd.IsBackground = true;
            thd.Start();
        }

        public delegate StringBuilder FormatOutput(StringBuilder sb);
    }
}
