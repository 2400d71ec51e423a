using System;
using System.Text;

namespace GALVETIX.Common.Helpers
{
    public static class BinaryHelper
    {
        public static string ByteArrayToHexStr(byte[] ba)
        {
            var hex = new StringBuilder(ba.Length * 2);
            foreach (var b in ba)
                hex.AppendFormat("{0:X2}", b);
            return hex.ToString();
        }

        /// <summary>
        /// An odd-length string gets a leading zero, so "ABC" becomes 0x0A 0xBC.
        /// </summary>
        public static byte[] HexStrToByteArray(string hexStr)
        {
            if (hexStr.Length % 2 != 0)
                hexStr = "0" + hexStr;
            var bytes = new byte[hexStr.Length / 2];
            for (int i = 0; i < hexStr.Length; i += 2)
                bytes[i / 2] = Convert.ToByte(hexStr.Substring(i, 2), 16);
            return bytes;
        }
    }
}
