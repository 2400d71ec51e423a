using System;
using CylaVan.ClientAPI.Properties;
using CylaVan.Objects.Users;
using BelneLin.Network;

namespace CylaVan.ClientAPI
{
    /// <summary>
    /// Описывает состояние соединения с сервером
    /// </summary>
    public class ConnectionArgs : EventArgs
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="server">Сервер</param>
        /// <param name="user">Учетная запись</param>
        /// <param name="status">Состояние сервера</param>
        /// <param name="reason">Причина отключения</param>
        /// <param name="serverConfig">Конфигурация сервера</param>
        public ConnectionArgs(NetworkConnectionParam server, UserInfo user, ClientStatus status, String reason, ServerDescription serverConfig)
        {
            // Every value is set once here; all properties are read-only.
            m_server = server;
            m_user = user;
            m_status = status;
            m_reason = reason;
            m_serverConfig = serverConfig;
        }

        /// <summary>
        /// Состояние
        /// </summary>
        public ClientStatus Status
        {
            get
            {
                return m_status;
            }
        }

        /// <summary>
        /// Параметры соединения
        /// </summary>
        public NetworkConnectionParam Server
        {
            get
            {
                return m_server;
            }
        }

        /// <summary>
        /// Учетная запись, с которой осуществлен вход
        /// </summary>
        public UserInfo User
        {
            get
            {
                return m_user;
            }
        }

        /// <summary>
        /// Причина отключения
        /// </summary>
        public String Reason
        {
            get
            {
                return m_reason;
            }
        }

        /// <summary>
        /// Конфигурация сервера, настроенная на подключившихся клиентов
        /// </summary>
        public ServerDescription ServerConfig
        {
            get
            {
                return m_serverConfig;
            }
        }
        /// <summary>
        /// Статус
        /// </summary>
        private ClientStatus m_status = ClientStatus.ClientIsNotStarted;

        /// <summary>
        /// The status defaults to ClientIsNotStarted, but the constructor always overwrites it.
        /// </summary>
        private NetworkConnectionParam m_server;

        private UserInfo m_user;
        private String m_reason;
        private ServerDescription m_serverConfig;
    }
}
