using System;
using System.Reflection;
using CylaVan.ClientAPI.Properties;

namespace CylaVan.ClientAPI
{
    /// <summary>
    /// Исключение если сервер не поддерживается клиентом
    /// </summary>
    public class InvalidServerVersionException : Exception
    {
        private Version m_serverVersion;
        private bool m_allowUpgrade;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="serverVersion">Версия сервера</param>
        /// <param name="allowUpgrade">Признак возможности обновления</param> 
        public InvalidServerVersionException(Version serverVersion, bool allowUpgrade)
            : base (string.Format(Resources.Error_InvalidServerVersion, serverVersion,  Assembly.GetExecutingAssembly().GetName().Version))
        {
            // The values are kept for handlers that decide whether an upgrade can be offered.
            m_serverVersion = serverVersion;
            m_allowUpgrade = allowUpgrade;
        }

        /// <summary>
        /// Версия сервера
        /// </summary>
        public Version ServerVersion
        {
            get
            {
                return m_serverVersion;
            }
        }

        /// <summary>
        /// Признак возможности обновления
        /// </summary>
        public bool AllowUpgrade
        {
            get
            {
                return m_allowUpgrade;
            }
        }
    }
}
