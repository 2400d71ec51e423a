using System;
using GALVETIX.Time;

namespace GALVETIX.Common.Helpers{

    /// <summary>
    /// Expects Hijri or Gregorian DateTime, doesn't take care of converting them from one to the other assuming their reference is the same. 
    /// </summary>
    public static class DateHelper
    {
        /// <summary>
        /// compares Time with precision of milliseconds, might lead to inconsistent results due the the different tick numbers on embedded fast-microprocessors
        /// </summary>
        public static bool IsEqual(DateTimeEx date1, DateTimeEx date2, double precisionInMilliseconds)
        {
            // Both bounds are strict, so a difference of exactly precisionInMilliseconds counts as
            // not equal, and a precision of zero or below never returns true.
            if (date1 < date2.AddMilliseconds(precisionInMilliseconds) && date1 > date2.AddMilliseconds(precisionInMilliseconds * -1))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// compares Time with different precision units
        /// </summary>
        public static bool IsEqual(DateTimeEx date1, DateTimeEx date2, double precisionValue, DateInterval precisionUnit)
        {
            // The same conversion as TimeExpired, so 2 Minute gives a tolerance of 120,000 ms on
            // either side.
            double precisionInMilliseconds = convertToMillisecond(precisionValue, precisionUnit);

            return IsEqual(date1, date2, precisionInMilliseconds);
        }

        /// <summary>
        /// checks if the interval is passed refering to startdate using milliseconds as the base unity
        /// </summary>
        public static bool TimeExpired(DateTimeEx startDate, double intervalInMilliseconds)
        {
            // A start in the future never counts as expired, even when the interval is zero or
            // negative.
            if (startDate > DateTimeEx.Now)
            {
                return false;
            }
            // Now is read here a second time, after the future check, so the two checks can see
            // slightly different moments.
            if (DateTimeEx.Now >= startDate.AddMilliseconds(intervalInMilliseconds))
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// checks if the interval is passed refering to startdate using timespan as the base unity
        /// </summary>
        public static bool TimeExpired(DateTimeEx startDate, TimeSpan interval)
        {
            // TotalMilliseconds keeps the fraction, so a span of 1.5 ms is passed as 1.5.
            return TimeExpired(startDate, interval.TotalMilliseconds);   
        }

        /// <summary>
        /// checks if the interval is passed refering to startdate using different time units
        /// </summary>
        public static bool TimeExpired(DateTimeEx startDate, double intervalValue, DateInterval intervalUnit)
        {
           
            double intervalInMilliseconds  = convertToMillisecond(intervalValue, intervalUnit);

            return TimeExpired(startDate, intervalInMilliseconds);
        }
       /// <summary>
       /// convert different time units to milliseconds
       /// </summary>
        private static double convertToMillisecond(double intervalValue, DateInterval intervalUnit)
        {
            double intervalInMilliseconds = intervalValue;

            // A unit not listed below falls through and the value is returned unchanged, as if it
            // were milliseconds.
            if (intervalUnit == DateInterval.Millisecond)
            {
                intervalInMilliseconds = intervalValue;
            }
            else if (intervalUnit == DateInterval.Second)
            {
                intervalInMilliseconds = intervalValue * 1000;
            }
            else if (intervalUnit == DateInterval.Minute)
            {
                intervalInMilliseconds = intervalValue * 1000 * 60;
            }
            else if (intervalUnit == DateInterval.Hour)
            {
                intervalInMilliseconds = intervalValue * 1000 * 60 * 60;
            }
            else if (intervalUnit == DateInterval.Day)
            {
                // Example: 1.5 days gives 1.5 * 86,400,000 = 129,600,000 milliseconds.
                intervalInMilliseconds = intervalValue * 1000 * 60 * 60 * 24;
            }

            return intervalInMilliseconds;
        }

        /// <summary>
        /// obsolete method for .net date
        /// </summary>
        public static bool TimeExpiredObsolete(DateTime startDate, double intervalInMilliseconds)
        {
            if (startDate > DateTime.Now)
            {
               return false;
            }
            // DateTime.Now is local time, so startDate is expected as local time as well; a UTC
            // start is compared against local time.
            if (DateTime.Now >= startDate.AddMilliseconds(intervalInMilliseconds))
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// obsolete method for .net date
        /// </summary>
        public static bool TimeExpired(DateTime startDate, double intervalValue, DateInterval intervalUnit)
        {
            double intervalInMilliseconds = convertToMillisecond(intervalValue, intervalUnit);

            return TimeExpiredObsolete(startDate, intervalInMilliseconds);
        }

    }



}
