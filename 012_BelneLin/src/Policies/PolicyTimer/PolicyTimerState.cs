namespace BelneLin.Policies.PolicyTimer
{
    /// <summary>
    /// The stop reasons are kept apart (2 dispatcher, 3 device, 4 system) from a natural end (5)
    /// and Paused (6).
    /// </summary>
    public enum PolicyTimerState
    {
        /// <summary>
        /// Бездействующий
        /// </summary>
        Idle = 0,

        /// <summary>
        /// Запущен
        /// </summary>
        Started = 1,

        /// <summary>
        /// Остановлен оператором
        /// </summary>
        StoppedByDispatcher = 2,

        /// <summary>
        /// Остановлен абонентом
        /// </summary>
        StoppedByDevice = 3,

        /// <summary>
        /// Остановлен системой
        /// </summary>
        StoppedBySystem = 4,

        /// <summary>
        /// Таймер исчерпался
        /// </summary>
        TimeElapsed = 5,

        /// <summary>
        /// Пауза
        /// </summary>
        Paused = 6,
    }
}
