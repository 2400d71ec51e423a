namespace BelneLin.Network
{
    /// <summary>
    /// Состояния объекта соединения
    /// </summary>
    public enum ClientStatus
    {
        /// <summary>Нет соединения</summary>
        Disconnected = 1,
        /// <summary>Not started yet</summary>
        ClientIsNotStarted = Disconnected,
        /// <summary>Закрытие соединения</summary>
        Disconnecting,
        /// <summary>Открытие соединения</summary>
        Connecting,
        /// <summary>Соединение</summary>
        Connected,
        /// <summary>Connected and logged on</summary>
        OnLine = Connected,
        Active = Connected,
        /// <summary>Переподключение</summary>
        Reconnecting,
        ReconnectProcessing = Reconnecting,
        /// <summary>The user logged off</summary>
        Logofed
    }
}
