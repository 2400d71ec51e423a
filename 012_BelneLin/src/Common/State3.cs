namespace BelneLin.Common
{
    /// <summary>
    /// Представляет состояния, в которых может находиться объект.
    /// </summary>
    public enum State3
    {
        /// <summary>
        /// Объект выключен.
        /// </summary>
        False = 0,

        /// <summary>
        /// Объект включен.
        /// </summary>
        True = 1,

        /// <summary>
        /// Неопределенное состояние.
        /// </summary>
        Indeterminate = 2,
        On = True,
        Unknown = Indeterminate
    }
}
