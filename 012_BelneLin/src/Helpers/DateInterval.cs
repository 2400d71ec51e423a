using BelneLin.Properties;
using GALVETIX.Time;

namespace BelneLin.Helpers
{
    /// <summary>
    ///     Интервал времени
    /// </summary>
    public enum DateInterval
    {
        /// <summary>
        ///     В днях (день)
        /// </summary>
        Day = 0,


        /// <summary>
        ///     В часах (час)
        /// </summary>
        Hour = 1,


        /// <summary>
        ///     В минутах (минута)
        /// </summary>
        Minute = 2,


        /// <summary>
        ///     В секундах (секунда)
        /// </summary>
        Second = 3,


        /// <summary>
        ///     В миллисекундах (миллисекунда)
        /// </summary>
        Millisecond = 4
    }
}
