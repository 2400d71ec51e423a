namespace GALVETIX.Common.WPF.Framework.NotifyIcon.Interop
{
	/// <summary>
	/// Wrapper for POINT Win32 structure.
	/// </summary>
	public struct Point
	{
		/// <summary>
		/// Two 32-bit ints in this order match the Win32 POINT layout.
		/// </summary>
		public int X;
		public int Y;
	}
}
