using System.Xml;
using CylaVan.Objects.Voice;
using BelneLin.Common;
using BelneLin.ServerEvents;
using BelneLin.Status;

namespace CylaVan.Objects.Sip
{
    /// <summary>
    /// Описание расширения меню sip-профиля.
    /// </summary>
    public class SipMenuItem
    {
        /// <summary>
        /// Префикс в расшифровке номера.
        /// </summary>
        private string m_prefix = string.Empty;

        /// <summary>
        /// Параметры вызова.
        /// </summary>
        private InitTransmitInfo m_transmitInfo;

        /// <summary>
        /// Параметры мониторинга.
        /// </summary>
        private InitTransmitInfo m_monitorInfo;

        /// <summary>
        /// Параметры события.
        /// </summary>
        private CustomEvent m_eventInfo;

        /// <summary>
        /// Приоритет вызова.
        /// </summary>
        private CallPriority m_priority = CallPriority.Normal;

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public SipMenuItem()
        {
        }

        /// <summary>
        /// Конструктор совершения группового вызова.
        /// </summary>
        /// <param name="prefix">Префикс набора</param>
        /// <param name="transmitInfo">Параметры вызова</param>
        public SipMenuItem(string prefix, InitTransmitInfo transmitInfo)
        {
            // This item performs a call. Its monitoring and event parameters stay null.
            m_prefix = prefix;
            m_transmitInfo = transmitInfo;
        }

        /// <summary>
        /// Конструктор отправки события.
        /// </summary>
        /// <param name="prefix">Префикс набора</param>
        /// <param name="eventInfo">Параметры события.</param>
        public SipMenuItem(string prefix, CustomEvent eventInfo)
        {
            // This item sends an event. Its call and monitoring parameters stay null.
            m_prefix = prefix;
            m_eventInfo = eventInfo;
        }

        #region Public members

        /// <summary>
        /// Префикс в расшифровке номера.
        /// </summary>
        public string Prefix
        {
            get => m_prefix;
            set => m_prefix = value;
        }

        /// <summary>
        /// Параметры вызова.
        /// </summary>
        public InitTransmitInfo TransmitInfo
        {
            get => m_transmitInfo;
            set => m_transmitInfo = value;
        }

        /// <summary>
        /// Параметры мониторинга.
        /// </summary>
        public InitTransmitInfo MonitorInfo
        {
            get => m_monitorInfo;
            set => m_monitorInfo = value;
        }

        /// <summary>
        /// Параметры события.
        /// </summary>
        public CustomEvent EventInfo
        {
            get => m_eventInfo;
            set => m_eventInfo = value;
        }

        /// <summary>
        /// Приоритет вызова.
        /// </summary>
        public CallPriority Priority
        {
            get => m_priority;
            set => m_priority = value;
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Добавление свойств в XMl-node.
        /// </summary>
        /// <param name="node">XMl-узел для добавления свойств.</param>
        public void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Prefix", m_prefix);
            // The priority is written as a number through its byte value, which Deserialize reads
            // back with the same casts.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Priority", (int) (byte) m_priority);
            // Only one action is written: a call takes precedence over monitoring, and monitoring
            // over an event. An item with none of them keeps just its prefix and priority.
            if (m_transmitInfo != null)
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Call", m_transmitInfo.ToString());
            }
            else if (m_monitorInfo != null)
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Monitor", m_monitorInfo.ToString());
            }
            else if (m_eventInfo != null)
            {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Event", m_eventInfo.ToString());
            }
        }

        /// <summary>
        /// Инициализация свойств из XML-node.
        /// </summary>
        /// <param name="node">XMl-узел источник свойств.</param>
        public void Deserialize(XmlElement node)
        {
            m_prefix = XmlHelper.GetAttributeValue(node, "Prefix", string.Empty);
            // A missing or non-numeric priority keeps the current one. The cast to byte keeps only
            // the low 8 bits, so 300 becomes 44.
            m_priority = (CallPriority) (byte) XmlHelper.TryGetAttributeInt(node, "Priority", (int) (byte) m_priority);

            // The call, monitoring and event are reset so that an item reused for several nodes does not carry
            // an earlier action forward. Only the attribute found first, in the order Call,
            // Monitor, Event, is read.
            m_transmitInfo = null;
            m_monitorInfo = null;
            m_eventInfo = null;
            if (node.HasAttribute("Call"))
            {
                m_transmitInfo = new InitTransmitInfo(XmlHelper.GetAttributeValue(node, "Call", string.Empty));
            }
            else if (node.HasAttribute("Monitor"))
            {
                m_monitorInfo = new InitTransmitInfo(XmlHelper.GetAttributeValue(node, "Monitor", string.Empty));
            }
            else if (node.HasAttribute("Event"))
            {
                // A present but empty "Event" attribute is parsed as "0" only when
                // GetAttributeValue substitutes the default. Otherwise CustomEvent.Parse decides.
                m_eventInfo = CustomEvent.Parse(XmlHelper.GetAttributeValue(node, "Event", "0"));
            }
        }

        #endregion
    }
}
