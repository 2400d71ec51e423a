/*
 * Holds the name, host, port, user name and password of a server connection. Update copies every
 * field from another instance. Serialize stores the five values as attributes of one XML element,
 * and Deserialize reads the same five names back. A missing text attribute becomes an empty string
 * and a missing port becomes 0.
 */
using System;

namespace BelneLin.Server
{
    /// <summary>
    /// Параметры подключения к серверу
    /// </summary>
    public class ServerConnectionInfo
    {
        /// <summary>
        /// Text fields start as empty strings, so the getters and Serialize see null only if a
        /// setter stored it.
        /// </summary>
        private string m_serverName = string.Empty;
        private string m_serverHost = string.Empty;
        private Int32 m_serverPort;
        private string m_userName = string.Empty;
        private string m_userPassword = string.Empty;

        public ServerConnectionInfo()
        {
        }

        /// <summary>
        /// Обновление из исходного объекта
        /// </summary>
        public void Update(ServerConnectionInfo source)
        {
            // A null source throws NullReferenceException before any field changes.
            m_serverName = source.m_serverName;
            m_serverHost = source.m_serverHost;
            m_serverPort = source.m_serverPort;
            m_userName = source.m_userName;
            m_userPassword = source.m_userPassword;
        }

        public string ServerName
        {
            get { return m_serverName; }
            set { m_serverName = value; }
        }

        public string ServerHost
        {
            get { return m_serverHost; }
            set { m_serverHost = value; }
        }

        public Int32 ServerPort
        {
            get { return m_serverPort; }
            set { m_serverPort = value; }
        }

        public string UserName
        {
            get { return m_userName; }
            set { m_userName = value; }
        }

        public string UserPassword
        {
            get { return m_userPassword; }
            set { m_userPassword = value; }
        }

        #region Системные методы

        // Сохранение конфигурации
        public void Serialize(System.Xml.XmlElement node)
        {
            // Attributes are created through node.OwnerDocument, so the element must belong to a
            // document.
            Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "ServerName", m_serverName);
            Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "ServerHost", m_serverHost);
            Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "ServerPort", m_serverPort);
            Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "UserName", m_userName);
            Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "UserPassword", m_userPassword);
        }

        // Загрузка конфигурации
        public void Deserialize(System.Xml.XmlElement node)
        {
            m_serverName = Common.XmlHelper.GetAttributeValue(node, "ServerName", string.Empty);
            m_serverHost = Common.XmlHelper.GetAttributeValue(node, "ServerHost", string.Empty);
            // A present but non-numeric ServerPort makes Int32.Parse throw FormatException.
            // ServerName and ServerHost are already updated by then, and the later fields keep
            // their old values.
            m_serverPort = Int32.Parse(Common.XmlHelper.GetAttributeValue(node, "ServerPort", "0"));
            m_userName = Common.XmlHelper.GetAttributeValue(node, "UserName", string.Empty);
            m_userPassword = Common.XmlHelper.GetAttributeValue(node, "UserPassword", string.Empty);
        }
        #endregion
    }
}
