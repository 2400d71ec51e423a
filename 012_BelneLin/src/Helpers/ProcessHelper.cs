/*
 * Builds a text report on the running process, one "#"-prefixed line each for start time, handle
 * count, thread count, GDI and USER object counts and private memory in bytes. The GUI object
 * counts come from the native GetGuiResources call on the current-process pseudo-handle, and
 * everything else comes from the managed Process object.
 */
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;

namespace BelneLin.Helpers
{
    public static class ProcessHelper
    {
        [DllImport("kernel32.dll")]
        private static extern System.IntPtr GetCurrentProcess();
        [DllImport("user32.dll")]
        private static extern uint GetGuiResources(System.IntPtr hProcess, uint uiFlags);

        /// <summary>
        /// The values are the uiFlags that GetGuiResources takes: 0 counts GDI objects and 1 counts
        /// USER objects.
        /// </summary>
        private enum ResourceType
        {
            Gdi = 0,
            User = 1
        }

        public static string GetInfo()
        {
            System.IntPtr processHandle = GetCurrentProcess();
            Process currentproc = Process.GetCurrentProcess();

            StringBuilder sb = new StringBuilder();

            sb.AppendLine($"#Process Started at: {currentproc.StartTime.ToString("g")}");
            sb.AppendLine($"#Descriptors: {currentproc.HandleCount.ToString()}");
            sb.AppendLine($"#Threads: {currentproc.Threads.Count.ToString()}");
            sb.AppendLine($"#GDI: {GetGuiResources(processHandle, (uint)ResourceType.Gdi).ToString()}");
            sb.AppendLine($"#USERS: {GetGuiResources(processHandle, (uint)ResourceType.User).ToString()}");
            sb.AppendLine($"#Private Memory: {currentproc.PrivateMemorySize64.ToString()}");

            return sb.ToString();
        }
    }
}
