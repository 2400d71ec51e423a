/*
 * Millisecond-based checks on DateTimeEx values: an equality test with a tolerance and a test for
 * whether an interval has elapsed. Each has an overload that first converts a value in a
 * DateInterval unit to milliseconds.
 */
using GALVETIX.Time;

namespace GALVETIX.License.UsbKey.Other
{
    public static class DateHelper
    {
        #region Equality

        public static bool IsEqual(DateTimeEx date1, DateTimeEx date2, double precisionInMilliseconds)
        {
            bool result = false;
            // Both bounds are exclusive, so with 1000 ms precision a date exactly 1000 ms away is
            // not equal.
            if (date1 < date2.AddMilliseconds(precisionInMilliseconds) &&
                date1 > date2.AddMilliseconds(-precisionInMilliseconds))
                result = true;

            return result;
        }

        public static bool IsEqual(DateTimeEx date1, DateTimeEx date2, double precisionValue, DateInterval precisionUnit)
        {
            var precision = convertToMillisecond(precisionValue, precisionUnit);
            return IsEqual(date1, date2, precision);
        }

        #endregion


        #region Validiation

        public static bool TimeExpired(DateTimeEx startDate, double intervalInMilliseconds)
        {
            DateTimeEx nowDate = DateTimeEx.Now;
            // A start time in the future never counts as expired.
            if (startDate > nowDate)
                return false;

            // Expires once the current time reaches start plus interval, with that moment
            // included.
            return (nowDate >= startDate.AddMilliseconds(intervalInMilliseconds));
        }


        public static bool TimeExpired(DateTimeEx startDate, double intervalValue, DateInterval intervalUnit)
        {
            var interval = convertToMillisecond(intervalValue, intervalUnit);
            return TimeExpired(startDate, interval);
        }

        #endregion


        private static double convertToMillisecond(double intervalValue, DateInterval intervalUnit)
        {
            double interval = intervalValue;
            // Units other than the five handled here fall through, and the value is treated as
            // milliseconds. Example: 2 minutes becomes 120000.
            if (intervalUnit == DateInterval.Millisecond)
                interval = intervalValue;
            else if (intervalUnit == DateInterval.Second)
                interval = intervalValue * 1000;
            else if (intervalUnit == DateInterval.Minute)
                interval = intervalValue * 1000 * 60;
            else if (intervalUnit == DateInterval.Hour)
                interval = intervalValue * 1000 * 60 * 60;
            else if (intervalUnit == DateInterval.Day)
                interval = intervalValue * 1000 * 60 * 60 * 24;

            return interval;
        }
    }
}
