using System;
using Microsoft.Win32;

namespace Ns.Spread.Utility
{
    public static class OSVersionHelper
    {
        /// <summary>
        /// True on Windows 10 or later. The registry is read because a program without a
        /// compatibility manifest sees Windows 10 reported as 6.2 by Environment.OSVersion.
        /// </summary>
        public static bool IsWindows10()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return false;
            object major = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "CurrentMajorVersionNumber", null);
            return major is int m ? m >= 10 : Environment.OSVersion.Version.Major >= 10;
        }
    }
}
