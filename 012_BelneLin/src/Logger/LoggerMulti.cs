/*
 * Passes each write to a list of loggers in order, and each one applies its own level filter.
 * Reading LoggingLevel gives the lowest level among them, starting from Error; setting it
 * overwrites every child's level.
 */
using System;
using System.Collections.Generic;

namespace BelneLin.Logger
{
    public class LoggerMulti : ILogger
    {
        private List<ILogger> m_loggers = new List<ILogger>();

        public LoggerMulti(params ILogger[] loggers)
        {
            m_loggers.AddRange(loggers);
        }

        public List<ILogger> Loggers
        {
            // Returns the live list, so loggers can be added or removed after construction.
            get { return m_loggers; }
        }

        public LogSeverity LoggingLevel
        {
            get
            {
                LogSeverity minSeverity = LogSeverity.Error;
                foreach (var logger in m_loggers)
                {
                    // With children at Warning and Debug this gives Debug; an empty list or a lone
                    // child at None still reports Error.
                    if (logger.LoggingLevel < minSeverity)
                        minSeverity = logger.LoggingLevel;
                }

                return minSeverity;
            }
            set
            {
                foreach (var logger in m_loggers)
                    logger.LoggingLevel = value;
            }
        }

        public void WriteLog(Exception ex)
        {
            try
            {
                // A child that throws ends the loop, so later loggers miss that entry.
                foreach (var logger in m_loggers)
                    logger.WriteLog(ex);
            }
            catch
            {
            }
        }

        public void WriteLog(LogSeverity severity, string message)
        {
            try
            {
                foreach (var logger in m_loggers)
                    logger.WriteLog(severity, message);
            }
            catch
            {
            }
        }
    }
}
