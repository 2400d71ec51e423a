namespace CylaVan.Objects.Voice
{    
    /// <summary>
    /// Состояние сервера воспроизведения голоса
    /// </summary>
    public enum VoiceServerStatus
    {
        /// <summary>
        /// Сервер выключен
        /// </summary>
        Disabled = 0,

        /// <summary>
        /// Сервер работает в режиме радио -> TCP
        /// </summary>
        RadioToTCP = 1,

        /// <summary>
        /// server работает в режиме TCP -> радио
        /// </summary>
        TCPToRadio = 2
    }
}
