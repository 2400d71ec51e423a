using System.Diagnostics;

namespace Galvetix.Common.Function
{
    /// <summary>Opens help targets with the programs the system associates with them.</summary>
    public static class NsFunctions
    {
        public static void OpenBrowser(string url) => Open(url);
        public static void OpenPDF(string path) => Open(path);
        public static void OpenWithDefaultApp(string path) => Open(path);

        private static void Open(string target) => Process.Start(new ProcessStartInfo(target) { UseShellExecute = true })?.Dispose();
    }

    public static class ExeLauncher
    {
        /// <summary>Starts the program with the arguments and waits until it exits.</summary>
        public static void LaunchWaitForExit(string exePath, bool hideWindow, string arguments)
        {
            using (var p = Process.Start(new ProcessStartInfo(exePath, arguments ?? "") { UseShellExecute = false, CreateNoWindow = hideWindow }))
                p?.WaitForExit();
        }
    }
}
