using System;
using GALVETIX.License.Properties;

namespace GALVETIX.License
{
    internal static class StringHelp
    {
        /// <summary>
        /// The short code shown for a licence that stores none: the first 16 hex digits of its ID in
        /// groups of four, for example "1A2B-3C4D-5E6F-7A8B".
        /// </summary>
        public static string GetLicenseCode(Guid licenseId)
        {
            string hex = licenseId.ToString("N").ToUpperInvariant();
            return hex.Substring(0, 4) + "-" + hex.Substring(4, 4) + "-" + hex.Substring(8, 4) + "-" + hex.Substring(12, 4);
        }

        public static string CutHeadIfEqual(string str, string head)
        {
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(head) || !str.StartsWith(head))
                return str;
            return str.Substring(head.Length);
        }

        public static string CutTailIfEqual(string str, string tail)
        {
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(tail) || !str.EndsWith(tail))
                return str;
            return str.Substring(0, str.Length - tail.Length);
        }

        /// <summary>"1 day", "5 days".</summary>
        public static string GetLeftDaysString(int days)
        {
            return days + " " + (days == 1 ? Resources.License_LeftDayOne : Resources.License_LeftDays);
        }
    }
}
