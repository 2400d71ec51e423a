/*
 * Builds a diagnostic snapshot of the current process, one '#'-prefixed line per figure: start
 * time, handle and thread counts, GDI and USER object counts from user32, and private memory
 * bytes.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

using System;
using System.Text;

namespace GALVETIX.Logger
{
    public static class ProcessHelper
    {
        /// <summary>
        /// Values are the GetGuiResources flags for GDI and USER object counts.
        /// </summary>
        enum ResourceType
        {
            Gdi = 0,
            User = 1,
        }

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetCurrentProcess();

        [DllImport("user32.dll")]
        private static extern uint GetGuiResources(IntPtr hProcess, uint uiFlags);

        public static string GetInfo()
        {
            // A pseudo-handle for the current process, which needs no closing.
            IntPtr hProc = GetCurrentProcess();
            Process proc = Process.GetCurrentProcess();

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("#Process Started at: " + proc.StartTime.ToString("g"));
            sb.AppendLine("#Descriptors: " + proc.HandleCount);
            sb.AppendLine("#Threads: " + proc.Threads.Count);
            sb.AppendLine("#GDI: " + GetGuiResources(hProc, (uint)ResourceType.Gdi));
            sb.AppendLine("#USERS: " + GetGuiResources(hProc, (uint)ResourceType.User));
            sb.AppendLine("#Private Memory: " + proc.PrivateMemorySize64);
            return sb.ToString();
        }
    }
}
