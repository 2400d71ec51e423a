/*
 * Asks Windows wininet whether the machine is connected to the internet and returns that answer,
 * discarding the connection-type flags.
 */
using System.Runtime.InteropServices;

namespace BelneLin.Common
{
	public static class Internet
	{
		[DllImport("wininet.dll")]
		private static extern bool InternetGetConnectedState(out int description, int reservedValue);

		public static bool IsConnectedToInternet()
		{
			int outData;
			return InternetGetConnectedState(out outData, 0);
		}
	}
}
