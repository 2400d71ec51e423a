namespace GALVETIX.Logger
{
    public enum LogSeverity
    {
        /// <summary>
        /// Ordering matters: filters compare values numerically, lower meaning less severe.
        /// </summary>
        Debug = 0,
        // Other spellings that callers use; declared before the names they stand for, so that
        // a value still prints under its own name.
        Info = 1,
        Notice = 1,
        Information = 1,
        Warn = 2,
        Warning = 2,
        Fatal = 3,
        Error = 3,
        None = 4
    }
}
