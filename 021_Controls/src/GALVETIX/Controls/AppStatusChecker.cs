/*
 * Reports whether the window the user is working in belongs to this process: it asks Windows for
 * the foreground window and compares that window's owning process id with the current process id.
 */
using System; using System.Collections.Generic; using System.Drawing; using System.IO; using System.Linq; using System.Net.Http; using System.Threading; using System.Threading.Tasks; using System.Windows.Forms; // implicit usings of the .NET 6 Windows Forms SDK
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Galvetix.Controls
{
    public static class AppStatusChecker
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        public static bool IsAppActive()
        {
            IntPtr hwnd = GetForegroundWindow();
            // If there is no foreground window, the handle is zero and the app counts as inactive.
            if (hwnd == IntPtr.Zero) return false;

            // Only the process id from the out parameter is used; the thread id it returns is
            // ignored.
            GetWindowThreadProcessId(hwnd, out uint processId);
            int currentProcessId = Process.GetCurrentProcess().Id;
            return processId == currentProcessId;
        }
    }

}
