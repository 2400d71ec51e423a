/*
 * Hands one fetched incoming email to MessageRecieved handlers. ProcessRecieve builds a separate
 * instance for each message in a poll, and a handler can replace the message through the setter.
 */
using BelneLin.Pop3;

namespace BelneLin.Notifications
{
    /// <summary>
    /// Событие получения сообщения на входящей почте
    /// </summary>
    public class NotificationManagerRecieveEventArgs
    {
        private IncomingEmailMessage m_message;

        public NotificationManagerRecieveEventArgs(IncomingEmailMessage message)
        {
            m_message = message;
        }

        public IncomingEmailMessage Message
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
    }
}
