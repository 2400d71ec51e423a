using System.ComponentModel;
using System.Diagnostics;

namespace Galvetix.Controls
{
    /// <summary>
    /// Class that encapsulates some specific usecase used in contol library
    /// </summary>
    public static class DesignModeUtil
    {
        /// <summary>
        /// Detects if in design mode (not running)
        /// </summary>
        /// <returns>True if in design mode, false otherwise</returns>
        public static bool IsInDesignMode()
        {
            // Either test suffices. The process-name check makes any code running inside devenv
            // count as design time, even when UsageMode reports Runtime.
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime
                || Process.GetCurrentProcess().ProcessName == "devenv";

        }
    }
}
