using System;
using GALVETIX.Logger;

namespace GALVETIX.Common.Base
{
    /// <summary>
    /// Process-wide log entry point of this library's callers; writes through the process logger
    /// of GALVETIX.Logger.Settings.
    /// </summary>
    public static class Logger
    {
        public static void WriteLog(Exception ex)
        {
            Settings.Logger.WriteLog(ex);
        }

        public static void WriteLog(LogSeverity severity, string message)
        {
            Settings.Logger.WriteLog(severity, message);
        }
    }
}
