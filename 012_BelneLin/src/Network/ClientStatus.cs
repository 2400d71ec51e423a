namespace BelneLin.Network
{
    /// <summary>
    /// Состояния объекта соединения
    /// </summary>
    public enum ClientStatus
    {
        /// <summary>Нет соединения</summary>
        Disconnected = 1,
        /// <summary>Закрытие соединения</summary>
        Disconnecting,
        /// <summary>Открытие соединения</summary>
        Connecting,
        /// <summary>Соединение</summary>
        Connected,
        /// <summary>Переподключение</summary>
        Reconnecting
    }
}
