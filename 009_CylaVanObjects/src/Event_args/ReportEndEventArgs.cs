/*
 * Carries only the id of the request whose report ended; it is set once and read-only.
 */
using System;

namespace CylaVan.Objects.Event_args
{
    public class ReportEndEventArgs : EventArgs
    {
        private int m_requestId;

        public int RequestID
        {
            get { return m_requestId; }
        }

        public ReportEndEventArgs(int requestId)
        {
            m_requestId = requestId;
        }
    }
}
