/*
 * Carries the details of a failed send or receive to SendMessageError and RecieveMessageError
 * handlers: the four values given to the constructor, exposed read-only.
 */
using System;

namespace BelneLin.Notifications
{
    /// <summary>
    /// Событие о ошибке при отправке сообщения
    /// </summary>
    public class NotificationManagerErrorEventArgs : EventArgs
    {
        private NotificationMessage m_originalNotificationMessage;
        private string m_recipients;
        private NotificationMessageDirection m_direction;
        private string m_errorText;
        private string m_messageText;

        public NotificationManagerErrorEventArgs(string recipients, NotificationMessageDirection direction, string errorText, string messageText)
        {
            // recipients holds whatever the caller formats: a single phone number as given,
            // several joined by GetSmsRecipientsString, or an empty string for receive errors.
            m_recipients = recipients;
            m_direction = direction;
            // errorText is a gateway's error text or an exception's Message; direction None marks
            // receive errors.
            m_errorText = errorText;
            m_messageText = messageText;
        }
        /// <summary>
        /// Исходный объект сообщения, вызвавший исключение
        /// </summary>
        public NotificationMessage NotificationMessage => m_originalNotificationMessage;

        public string Recipients => m_recipients;

        public NotificationMessageDirection Direction => m_direction;

        public string ErrorText => m_errorText;

        public string MessageText => m_messageText;

    }
}
