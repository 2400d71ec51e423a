using System;
using System.Collections.Generic;
using System.Text;
using GALVETIX.Logger;

namespace BelneLin.Logger
{
    /// <summary>
    /// Protocol trace: categories are switched on by name, and each record goes to the process
    /// logger at Debug level as "[category] action endpoint extra" followed by the text.
    /// </summary>
    public static class Tracer
    {
        private static readonly HashSet<string> s_categories = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static void Enable(string category, bool enabled = true)
        {
            lock (s_categories)
            {
                if (enabled) s_categories.Add(category);
                else s_categories.Remove(category);
            }
        }

        public static bool IsTrace(string category)
        {
            lock (s_categories) return s_categories.Contains(category);
        }

        public static void Write(string category, string action, string endPoint, string extra, string text)
        {
            if (!IsTrace(category)) return;
            StringBuilder sb = new StringBuilder();
            sb.Append('[').Append(category).Append("] ").Append(action);
            if (!string.IsNullOrEmpty(endPoint)) sb.Append(' ').Append(endPoint);
            if (!string.IsNullOrEmpty(extra)) sb.Append(' ').Append(extra);
            if (!string.IsNullOrEmpty(text)) sb.AppendLine().Append(text);
            GALVETIX.Logger.Settings.Logger.WriteLog(LogSeverity.Debug, sb.ToString());
        }
    }

    /// <summary>
    /// The process logger as code in the BelneLin namespaces names it; it is the logger of
    /// GALVETIX.Logger.Settings.
    /// </summary>
    public static class Settings
    {
        public static ILogger Logger
        {
            get { return GALVETIX.Logger.Settings.Logger; }
            set { GALVETIX.Logger.Settings.Logger = value; }
        }
    }
}
