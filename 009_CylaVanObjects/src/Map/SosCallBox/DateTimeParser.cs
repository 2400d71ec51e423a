/*
 * Converts between fixed-position digit timestamps and UTC DateTimeEx values.
 */
using GALVETIX.Time;

namespace CylaVan.Objects.Map.SosCallBox
{
    public static class DateTimeParser
    {
        public static DateTimeEx Parse(string dt)
        {
            var year = int.Parse(dt.Substring(0, 4));
            var month = int.Parse(dt.Substring(4, 2));
            var day = int.Parse(dt.Substring(6, 2));
            var hour = int.Parse(dt.Substring(8, 2));
            var minute = int.Parse(dt.Substring(10, 2));
            var second = 0;
            // Seconds are optional, so a 12-character string gives second 0; anything shorter than
            // 12 fails in Substring.
            if (dt.Length >= 14)
            {
                second = int.Parse(dt.Substring(12, 2));
            }

            return new DateTimeEx(year, month, day, hour, minute, second, DateTimeExKind.Utc);
        }

        public static string CreateString(DateTimeEx dt)
        {
            // Emits 14 digits, which Parse reads back including the seconds.
            return dt.ToString("yyyyMMddHHmmss");
        }
    }
}
