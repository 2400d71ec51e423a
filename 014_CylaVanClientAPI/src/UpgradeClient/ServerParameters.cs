/*
 * Describes one server endpoint of a connection profile (host, port, a use flag, a priority order
 * and a connect duration) and stores it as attributes on an XmlElement, versioned like
 * ConnectionParameters. Serialize writes format 1, and Deserialize dispatches on the Version
 * attribute but reads only format 1. Update and GetCopy copy all five fields, which
 * ConnectionParameters relies on to duplicate its server list.
 */
using System;
using System.Xml;
using BelneLin.Common;

namespace CylaVan.ClientAPI.UpgradeClient
{
    /// <summary>
    /// Параметры подключения к серверу
    /// </summary>
    public class ServerParameters
    {
        private int m_Version { get { return 1; } }

        #region Готовые параметры

        private bool m_used = true;
        /// <summary>
        /// Сервер используется
        /// </summary>
        public bool Used { get { return m_used; } set { m_used = value; } }
        
        /// <summary>
        /// ConnectionParameters sorts its list by this value in ascending order, so the entry with
        /// the smallest Order supplies its ServerHost and ServerPort.
        /// </summary>
        private int m_order = 1;
        /// <summary>
        /// Приоритет сервера
        /// </summary>
        public int Order { get { return m_order; } set { m_order = value; } }

        private string m_serverHost = "127.0.0.1";
        /// <summary>
        /// Адрес сервера
        /// </summary>
        public string ServerHost { get { return m_serverHost; } set { m_serverHost = value; } }

        private int m_serverPort = 4021;
        /// <summary>
        /// Сетевой порт сервера
        /// </summary>
        public int ServerPort { get { return m_serverPort; } set { m_serverPort = value; } }

        /// <summary>
        /// Written to XML as whole seconds, so a fractional part is dropped; 15.7 seconds is stored
        /// as 15.
        /// </summary>
        private TimeSpan m_connectDuration = TimeSpan.FromSeconds(15);
        /// <summary>
        /// Продолжительность подключения сервера
        /// </summary>
        public TimeSpan ConnectDuration { get { return m_connectDuration; } set { m_connectDuration = value; } }

        /// <summary>
        /// Отображаемое имя сервера
        /// </summary>
        public string DisplayName
        {
            // Joins host and port with a colon, so with port 4021 the result is the host followed
            // by ":4021".
            get { return (m_serverHost + ":" + m_serverPort); }
        }
        #endregion

        #region Ctor

        public ServerParameters()
        {
        }

        public ServerParameters(string serverHost, int serverPort)
        {
            m_serverHost = serverHost;
            m_serverPort = serverPort;
        }
        #endregion

        #region Methods

        #region Serialization

        /// <summary>
        /// Сериализация
        /// </summary>
        /// <param name="node"></param>
        public void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Version", m_Version.ToString());

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Used", m_used);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "HostName", m_serverHost);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Port", m_serverPort);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConnectDuration", (int)m_connectDuration.TotalSeconds);
        }

        /// <summary>
        /// Десериализация
        /// </summary>
        /// <param name="node"></param>
        public void Deserialize(XmlElement node)
        {
            // A missing Version counts as 1; any other number leaves all fields at their current
            // values.
            int version = Int32.Parse(XmlHelper.GetAttributeValue(node, "Version", "1"));

            switch (version)
            {
                case 1:
                    DeserializeV1(node);
                    break;
                default:
                    break;
            }
        }

        public void DeserializeV1(XmlElement node)
        {
            // Each attribute falls back to the field's current value, so a missing one keeps the
            // default or the value set before. bool.Parse and Int32.Parse throw on malformed Used
            // or ConnectDuration text, while a malformed Port becomes 0 because TryParse writes 0
            // on failure.
            m_used = bool.Parse(XmlHelper.GetAttributeValue(node, "Used", m_used.ToString()));
            m_serverHost = XmlHelper.GetAttributeValue(node, "HostName");
            Int32.TryParse(XmlHelper.GetAttributeValue(node, "Port", m_serverPort.ToString()), out m_serverPort);
            m_connectDuration = TimeSpan.FromSeconds(Int32.Parse(XmlHelper.GetAttributeValue(node, "ConnectDuration", ((int)m_connectDuration.TotalSeconds).ToString())));
        }
        #endregion

        public void Update(ServerParameters source)
        {
            ServerHost = source.ServerHost;
            ServerPort = source.ServerPort;
            Used = source.Used;
            Order = source.Order;
            ConnectDuration = source.ConnectDuration;
        }

        public ServerParameters GetCopy()
        {
            var srvParams = new ServerParameters();
            srvParams.Update(this);
            return srvParams;
        }

        /// <summary>
        /// Returns only the host, unlike DisplayName, which adds the port.
        /// </summary>
        public override string ToString()
        {
            return m_serverHost;
        }
        #endregion
    }
}
