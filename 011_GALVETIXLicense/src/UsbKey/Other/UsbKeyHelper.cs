/*
 * Static helpers that convert byte arrays to and from uppercase hex text and compare two arrays by
 * content.
 */
using System;
using System.Text;

namespace GALVETIX.License.UsbKey.Other
{
    public class UsbKeyHelper
    {
        public static string ByteArrayToHexStr(byte[] ba)
        {
            var hex = new StringBuilder(ba.Length * 2);
            foreach (var b in ba)
                hex.AppendFormat("{0:X2}", b);

            return hex.ToString();
        }

        public static byte[] HexStrToByteArray(string hexStr)
        {
            //Make sure the hexSting has 2N chars
            if (hexStr.Length % 2 != 0) //odd chars
            {
                // An odd-length string gets a leading zero, so ABC becomes 0ABC and yields 0x0A,
                // 0xBC. Non-hex characters make Convert.ToByte throw FormatException.
                hexStr = "0" + hexStr;
            }

            int nums = hexStr.Length;
            byte[] bytes = new byte[nums / 2];
            for (int i = 0; i < nums; i = i + 2)
            {
                bytes[i / 2] = Convert.ToByte(hexStr.Substring(i, 2), 16);
            }
            return bytes;
        }

        public static bool IsEqual(byte[] arr1, byte[] arr2)
        {
            // Returns false if either array is null, including when both are null.
            if (arr1 == null || arr2 == null)
                return false;

            if (arr1.Length != arr2.Length)
                return false;

            for (int i=0; i< arr1.Length; i++)
            {
                if (arr1[i] != arr2[i])
                    return false;
            }

            return true;
        }
    }
}
