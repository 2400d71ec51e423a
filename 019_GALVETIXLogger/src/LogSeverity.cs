namespace GALVETIX.Logger
{
    public enum LogSeverity
    {
        /// <summary>
        /// Ordering matters: filters compare values numerically, lower meaning less severe.
        /// </summary>
        Debug = 0,
        Information = 1,
        // Other spellings that callers use. Enum.ToString of a value with several names picks one
        // by a binary search over the sorted values; in this order Mono picks the names above.
        Info = 1,
        Notice = 1,
        Warning = 2,
        Warn = 2,
        Error = 3,
        Fatal = 3,
        None = 4
    }
}
