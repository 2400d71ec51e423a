using System;
using System.Diagnostics;

namespace GALVETIX.Audio.Utils
{
    public enum AudioLogSeverity
    {
        Information,
        Warning,
        Error
    }

    /// <summary>The audio library's log: written to the trace listeners (System.Diagnostics.Trace).</summary>
    public static class AudioLogger
    {
        public static void WriteLog(Exception exception)
        {
            WriteLog(AudioLogSeverity.Error, exception.ToString());
        }

        public static void WriteLog(AudioLogSeverity severity, string text)
        {
            switch (severity)
            {
                case AudioLogSeverity.Information: Trace.TraceInformation(text); break;
                case AudioLogSeverity.Warning: Trace.TraceWarning(text); break;
                default: Trace.TraceError(text); break;
            }
        }
    }
}
