/*
 * Fans each message and exception out to a list of loggers, and reports or sets one level across
 * them.
 */
using System;
using System.Collections.Generic;
namespace GALVETIX.Common.Logger
{
    public class LoggerMulti : ILogger
    {
        List<ILogger> m_loggers = new List<ILogger>();
        public LoggerMulti(params ILogger[] loggers)
        {
            m_loggers.AddRange(loggers);
        }

        public List<ILogger> Loggers { get { return m_loggers; } }

        public LogSeverity LoggingLevel
        {
            get
            {
                // Returns the lowest level among the loggers but never one above Error: an empty
                // list or all-None loggers give Error, and Warning plus Debug gives Debug.
                LogSeverity ret = LogSeverity.Error;
                foreach (ILogger logger in m_loggers)
                {
                    if (logger.LoggingLevel < ret)
                    {
                        ret = logger.LoggingLevel;
                    }
                }
                return ret;
            }
            set
            {
                // Overwrites every child's level, though LoggerEmpty ignores the assignment.
                foreach (ILogger logger in m_loggers)
                {
                    logger.LoggingLevel = value;
                }
            }
        }

        public void WriteLog(Exception ex)
        {
            try
            {
                foreach (ILogger logger in m_loggers)
                {
                    logger.WriteLog(ex);
                }
            }
            catch { }
        }

        public void WriteLog(LogSeverity severity, string message)
        {
            // An exception from one logger ends the loop, so the loggers after it miss that
            // message.
            try
            {
                foreach (ILogger logger in m_loggers)
                {
                    logger.WriteLog(severity, message);
                }
            }
            catch { }
        }
    }
}
