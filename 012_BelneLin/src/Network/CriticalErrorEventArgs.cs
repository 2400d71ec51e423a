/*
 * Hands a critical error's message and exception to event handlers; both properties have setters,
 * so a handler may replace either after the event is raised.
 */
using System;

namespace BelneLin.Network
{
    public class CriticalErrorEventArgs : EventArgs
    {

        /// <summary>
        /// Neither argument is checked, so the message or the exception may be null.
        /// </summary>
        public CriticalErrorEventArgs( string message, Exception exception )
        {
            m_message   = message;
            m_exception = exception;
        }

        #region Properties 

        public string Message
        {
            get
            {
                return m_message;
            }
            set
            {
                m_message = value;
            }
        }

        public Exception Exception
        {
            get
            {
                return m_exception;
            }
            set
            {
                m_exception = value;
            }
        }
        #endregion

        #region Members

        private string m_message;
        private Exception m_exception;

        #endregion
    }
}
