/*
 * Wraps the NotificationMessage that was sent, for EmailMessageSended handlers. The message is
 * held by reference and can be replaced through the setter.
 */
namespace BelneLin.Notifications
{
    /// <summary>
    /// Событие отправки сообщения
    /// </summary>
    public class NotificationManagerMessageSendedEventArgs
    {
        private NotificationMessage m_message;

        public NotificationManagerMessageSendedEventArgs(NotificationMessage message)
        {
            m_message = message;
        }

        public NotificationMessage Message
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
