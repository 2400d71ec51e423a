namespace BelneLin
{
    /// <summary>
    /// Тип времени
    /// </summary>
    public enum TimeType
    {
        /// <summary>
        /// Минуты
        /// </summary>
        Minutes = 1,
        /// <summary>
        /// Часы
        /// </summary>
        Hours = 60,
        /// <summary>
        /// Дни
        /// </summary>
        Days = 24 * 60,
        Minute = Minutes
    }
}
