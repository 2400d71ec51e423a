using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace BelneLin.Helpers
{
    /// <summary>
    /// Hex text of bytes and Deflate compression of bytes.
    /// </summary>
    public static class BinaryHelper
    {
        public static string ByteArrayToHexStr(byte[] data)
        {
            StringBuilder hex = new StringBuilder(data.Length * 2);
            foreach (byte b in data)
                hex.Append(b.ToString("X2"));
            return hex.ToString();
        }

        /// <summary>
        /// An odd-length string gets a leading zero, so "ABC" becomes 0x0A 0xBC.
        /// </summary>
        public static byte[] HexStrToByteArray(string hex)
        {
            if (hex.Length % 2 != 0)
                hex = "0" + hex;
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < hex.Length; i += 2)
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            return bytes;
        }

        public static byte[] Compress(byte[] data)
        {
            using (MemoryStream result = new MemoryStream())
            {
                using (DeflateStream deflate = new DeflateStream(result, CompressionMode.Compress))
                    deflate.Write(data, 0, data.Length);
                return result.ToArray();
            }
        }

        public static byte[] Decompress(byte[] data)
        {
            using (DeflateStream deflate = new DeflateStream(new MemoryStream(data), CompressionMode.Decompress))
            using (MemoryStream result = new MemoryStream())
            {
                deflate.CopyTo(result);
                return result.ToArray();
            }
        }
    }
}
