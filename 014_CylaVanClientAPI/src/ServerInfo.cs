using System;
using System.Net;
using BelneLin.Network;
using GALVETIX.Time;

namespace CylaVan.ClientAPI
{
    /// <summary>
    /// Структура, описывающая информацию по соединению с сервером
    /// </summary>
    public class ServerInfo
    {
        /// <summary>
        /// Параметры подключения к серверу, если есть
        /// </summary>
        public UpgradeClient.ConnectionParameters Configuration { get; internal set; }

        /// <summary>
        /// Параметры подключения после проверки удаленного сервера
        /// </summary>
        public UpgradeClient.ServerParameters Connection { get; internal set; }

        /// <summary>
        /// Конечная точка сервера
        /// </summary>
        public IPEndPoint ServerEndPoint { get; internal set; }

        /// <summary>
        /// Время соединения
        /// </summary>
        public DateTimeEx ConnectionTime { get; internal set; } = DateTimeEx.MinValue;

        /// <summary>
        /// Ошибка основного сервера
        /// </summary>
        public string MasterError { get; internal set; } = string.Empty;

        /// <summary>
        /// Версия удаленного сервера
        /// </summary>
        public Version ServerVersion { get; internal set; } = BelneLin.Constants.C_EMPTY_VERSION;

        /// <summary>
        /// Признак, указывающий на резервность удаленного сервера
        /// </summary>
        public bool IsConnectionReserve { get; internal set; }

        /// <summary>
        /// Признак, указывающий на неподходящую версию
        /// </summary>
        public bool IsInvalidServerVersion { get; internal set; }

        /// <summary>
        /// Признак, указывающий на доступность обновления сервера
        /// </summary>
        public bool IsAllowUpgrade { get; internal set; }

        /// <summary>
        /// Очистка внутреннего состояния
        /// </summary>
        public void Clear()
        {
            // Clear must reset every property to the same default its initializer gives, so a
            // cleared object matches a new one.
            Configuration = null;
            Connection = null;
            ServerEndPoint = null;
            ConnectionTime = DateTimeEx.MinValue;
            // The empty version constant marks an unknown version instead of null.
            ServerVersion = BelneLin.Constants.C_EMPTY_VERSION;
            IsAllowUpgrade = false;
            // Reset to an empty string instead of null, which matches the initializer.
            MasterError = string.Empty;
            IsConnectionReserve = false;
            IsInvalidServerVersion = false;
        }
    }
}
