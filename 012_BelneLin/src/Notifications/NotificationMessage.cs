using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BelneLin.SMS;

namespace BelneLin.Notifications
{
    /// <summary>
    /// Сообщение для отправки.
    /// Он содержит список получателей и текст сообщения.
    /// Вид отправки задается параметром <code>Direction</code>:
    /// <code>SMTP</code> - значит электронная почта, 
    /// <code>SMS</code> - значит сообщение SMS
    /// </summary>
    public class NotificationMessage
    {
        private NotificationMessageDirection m_direction;
        /// <summary>
        /// Defaults to VianettServiceProvider when not set.
        /// </summary>
        private GSMGatewayType m_gatewayType = GSMGatewayType.VianettServiceProvider;
        private List<String> m_smtpRecipients = new List<String>();
        private List<String> m_smsRecipients = new List<String>();
        private String m_subject = String.Empty;
        private String m_messageText = String.Empty;
        private String m_attachFile = String.Empty;

        public NotificationMessageDirection Direction
        {
            get
            {
                return m_direction;
            }
            set
            {
                m_direction = value;
            }
        }

        public GSMGatewayType GatewayType
        {
            get
            {
                return m_gatewayType;
            }
            set
            {
                m_gatewayType = value;
            }
        }

        public List<String> SmtpRecipients
        {
            get
            {
                return m_smtpRecipients;
            }
            set
            {
                m_smtpRecipients = value;
            }
        }

        public List<String> SmsRecipients
        {
            get
            {
                return m_smsRecipients;
            }
            set
            {
                m_smsRecipients = value;
            }
        }
        /// <summary>
        /// Тема для эл.письма
        /// </summary>
        public String Subject
        {
            get
            {
                return m_subject;
            }
            set
            {
                m_subject = value;
            }
        }

        /// <summary>
        /// Текст сообщения
        /// </summary>
        public String MessageText
        {
            get
            {
                return m_messageText;
            }
            set
            {
                m_messageText = value;
            }
        }

        /// <summary>
        /// Имя файла-вложения (для сообщений MMS)
        /// </summary>
        public String AttachFile
        {
            get
            {
                return m_attachFile;
            }
            set
            {
                m_attachFile = value;
            }
        }

        /// <summary>
        /// Null means no attachments; it is passed as is to the SMTP client.
        /// </summary>
        public List<AttachmentInfo> AttachmentInfos { get; set; } = null;
        /// <summary>
        /// Возвращает список E-Mail получателей в виде строки адресов, 
        /// разделенных запятой и пробелом.
        /// </summary>
        public String GetSmtpRecipientsString()
        {
            return getRecipientsString(m_smtpRecipients);
        }

        /// <summary>
        /// Возвращает список телефонных получателей в виде строки номеров, 
        /// разделенных запятой и пробелом.
        /// </summary>
        public String GetSmsRecipientsString()
        {
            return getRecipientsString(m_smsRecipients);
        }

        /// <summary>
        /// Joins items with ", ", e.g. ["a","b"] gives "a, b"; an empty list gives an empty string,
        /// and a null list throws.
        /// </summary>
        public String getRecipientsString(List<String> list)
        {
            StringBuilder sb = new StringBuilder();
            foreach (String item in list)
            {
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }
                sb.Append(item);
            }
            return sb.ToString();
        }
    }
}
