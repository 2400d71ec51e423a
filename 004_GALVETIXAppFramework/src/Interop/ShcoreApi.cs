/*
 * Exposes the Shcore.dll call that reports a monitor's horizontal and vertical DPI, plus the enum
 * that picks which kind of DPI it measures.
 */
using System;

namespace GALVETIX.AppFramework.Interop
{
	public static class ShcoreApi
	{
		/// <summary>
		/// The return value carries the native HRESULT, where zero means dpiX and dpiY were filled.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("Shcore.dll")]
		public static extern IntPtr GetDpiForMonitor([System.Runtime.InteropServices.In] IntPtr hmonitor, [System.Runtime.InteropServices.In] MONITOR_DPI_TYPE dpiType, out UInt32 dpiX, out UInt32 dpiY);

		public enum MONITOR_DPI_TYPE
		{
			MDT_EFFECTIVE_DPI = 0,
			MDT_ANGULAR_DPI = 1,
			MDT_RAW_DPI = 2,
			MDT_DEFAULT = 3
		}
	}
}
