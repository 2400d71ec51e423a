// Stand-in for the .NET Reactor licensing SDK (License.dll): License.Status and UsbDescriptor, the
// members 011 calls. It verifies nothing and reports no valid licence, always: Licensed is false,
// no lock is set and the key list is empty, whatever bytes or file are loaded. No USB drive is seen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace License
{
    public static class Status
    {
        public static bool Licensed => false;
        public static bool Evaluation_Lock_Enabled => false;
        public static int Evaluation_Time => 0;
        public static int Evaluation_Time_Current => 0;
        public static bool Expiration_Date_Lock_Enable => false;
        public static DateTime Expiration_Date => DateTime.MinValue;
        public static SortedList KeyValueList => new SortedList();

        /// <summary>The bytes last loaded (kept as given; they unlock nothing).</summary>
        public static byte[] License { get; private set; }

        public static void LoadLicense(byte[] license) => License = license;

        public static void LoadLicense(string fileName) => License = File.ReadAllBytes(fileName);

        /// <summary>A machine ID in the SDK's "XXXX-XXXX-XXXX-XXXX-XXXX" form, from the machine name.</summary>
        public static string GetHardwareID(bool cpu, bool hardDisk, bool mainBoard, bool macAddress)
        {
            byte[] hash;
            using (var md5 = MD5.Create())
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName));
            var parts = new List<string>();
            for (int i = 0; i < 10; i += 2)
                parts.Add(hash[i].ToString("X2") + hash[i + 1].ToString("X2"));
            return string.Join("-", parts);
        }
    }

    /// <summary>A USB drive: none is attached here.</summary>
    public class UsbDescriptor
    {
        public string SerialNumber { get; }
        public string DiskLetter { get; }

        public static UsbDescriptor[] GetDescriptors() => new UsbDescriptor[0];
    }
}
