using System;

namespace CylaVan.Objects.Sip
{

    /// <summary>
    /// Параметры переходника.
    /// </summary>
    public class SipConfigEventArgs : EventArgs
    {
        /// <summary>
        /// Конфигурация переходника.
        /// </summary>
        private SipRouting m_config;

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        /// <param name="config">Конфигурация переходника.</param>
        public SipConfigEventArgs(SipRouting config)
        {
            // The configuration is passed in by the event source and returned as is.
            m_config = config;
        }

        /// <summary>
        /// Конфигурация переходника.
        /// </summary>
        public SipRouting Config => m_config;
    }
}
