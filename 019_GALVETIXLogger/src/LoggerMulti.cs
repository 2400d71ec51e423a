/*
 * Fans each call out to a list of loggers in order; the list is exposed so Settings can replace or
 * add entries.
 */
using System.Collections.Generic;

using System;

namespace GALVETIX.Logger
{
    public class LoggerMulti : ILogger
    {
        List<ILogger> m_loggers = new List<ILogger>();

        public LoggerMulti(params ILogger[] loggers)
        {
            m_loggers.AddRange(loggers);
        }

        public List<ILogger> Loggers
        {
            get { return m_loggers; }
        }

        public LogSeverity LoggingLevel
        {
            get {
                // Starting at Error caps the result: levels Warning and Debug give Debug, while an
                // empty list or only None loggers give Error.
                LogSeverity severity = LogSeverity.Error;
                foreach (ILogger logger in m_loggers) {
                    if (logger.LoggingLevel < severity)
                        severity = logger.LoggingLevel;
                }
                return severity;
            }
            set {
                foreach (ILogger logger in m_loggers) {
                    // Setting pushes one level to every child, overwriting their separate levels.
                    logger.LoggingLevel = value;
                }
            }
        }

        public void WriteLog(Exception ex)
        {
            // A logger that throws ends the loop, so later loggers miss the record.
            try {
                foreach (ILogger logger in m_loggers) {
                    logger.WriteLog(ex);
                }
            } catch {
            }
        }

        public void WriteLog(LogSeverity severity, string message)
        {
            try {
                foreach (ILogger logger in m_loggers) {
                    logger.WriteLog(severity, message);
                }
            } catch {
            }
        }
    }
}
