using System.Globalization;
using GALVETIX.Time;

namespace GALVETIX.Common.Helpers
{
    /// <summary>
    /// Culture-independent text forms of dates and flags, for values passed between processes.
    /// </summary>
    public static class ConvertHelper
    {
        const string C_FORMAT = "yyyy-MM-ddTHH:mm:ss";
        const string C_FORMAT_MS = "yyyy-MM-ddTHH:mm:ss.fff";

        /// <summary>
        /// UTC text of the date, with milliseconds when withMilliseconds is set.
        /// </summary>
        public static string ConvertToString(DateTimeEx value, bool withMilliseconds)
        {
            return value.UtcDateTime.ToString(withMilliseconds ? C_FORMAT_MS : C_FORMAT, CultureInfo.InvariantCulture) + "Z";
        }

        /// <summary>
        /// Reads text written by ConvertToString; anything else gives defaultValue.
        /// </summary>
        public static DateTimeEx ConvertToDate(string value, DateTimeEx defaultValue)
        {
            DateTimeEx result;
            return DateTimeEx.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out result) ? result : defaultValue;
        }

        /// <summary>
        /// "True"/"False" in any case; anything else gives false.
        /// </summary>
        public static bool ConvertToBool(string value)
        {
            bool result;
            return bool.TryParse(value, out result) && result;
        }
    }
}
