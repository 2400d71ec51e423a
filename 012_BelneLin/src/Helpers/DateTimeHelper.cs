using System;
using System.Globalization;
using System.Xml;

namespace BelneLin.Helpers
{
    /// <summary>
    /// Date and time text as schedules and XML keep it.
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>XML time text (or any invariant date/time text) to a DateTime.</summary>
        public static DateTime Parse(string text)
        {
            try
            {
                return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
            }
            catch (FormatException)
            {
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
        }

        /// <summary>A time of day as XML time text, e.g. "08:30:00".</summary>
        public static string FormatAsXml(TimeSpan time) => new DateTime(time.Ticks % TimeSpan.TicksPerDay).ToString("HH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>The day as the three letters of a cron expression, e.g. MON.</summary>
        public static string DayOfWeekToThreeLetterFormat(DayOfWeek day) => day.ToString().Substring(0, 3).ToUpperInvariant();
    }
}
