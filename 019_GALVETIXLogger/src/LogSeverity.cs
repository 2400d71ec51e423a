namespace GALVETIX.Logger
{
    public enum LogSeverity
    {
        /// <summary>
        /// Ordering matters: filters compare values numerically, lower meaning less severe.
        /// </summary>
        Debug = 0,
        Information = 1,
        Warning = 2,
        Error = 3,
        None = 4
    }
}
