/*
 * Event data wrapping one LogRecord. The constructor rejects null with ArgumentNullException, so
 * LogRecord is never null and can't be replaced afterward.
 */
using System;

namespace BelneLin.Monitoring
{
    public class RepeaterMessageEventArgs : EventArgs
    {
        private readonly LogRecord m_logRecord;

        public LogRecord LogRecord
        {
            get { return m_logRecord; }
        }

        public RepeaterMessageEventArgs(LogRecord logRecord)
        {
            if (logRecord == null)
            {
                throw new ArgumentNullException("logRecord");
            }
            m_logRecord = logRecord;
        }
    }
}
