/*
 * Rounds or truncates TimeSpan values to whole seconds, minutes or hours, and renders intervals as
 * short or long text built from localized resource strings. Rounding sends midpoints away from
 * zero, while trimming drops the fraction toward zero through an int cast. The long format picks
 * singular or plural unit names from the resources.
 */
using System;
using BelneLin.Properties;

namespace BelneLin.Helpers
{
    public static class TimeSpanHelper
    {
        /// <summary>
        /// For example, 2.5 s becomes 3 s and -2.5 s becomes -3 s. Unlike the other methods, this
        /// one is an extension method.
        /// </summary>
        public static TimeSpan RoundToSeconds(this TimeSpan value)
        {
            return TimeSpan.FromSeconds((int)Math.Round(value.TotalSeconds, MidpointRounding.AwayFromZero));
        }
        public static TimeSpan TrimToSeconds(TimeSpan value)
        {
            // The int cast truncates toward zero: 2.9 s becomes 2 s and -2.9 s becomes -2 s.
            return TimeSpan.FromSeconds((int)value.TotalSeconds);
        }

        public static TimeSpan RoundToMinutes(TimeSpan value)
        {
            // For example, 1 min 30 s is 1.5 minutes and rounds to 2 min, while 1 min 29 s rounds
            // to 1 min.
            return TimeSpan.FromMinutes((int)Math.Round(value.TotalMinutes, MidpointRounding.AwayFromZero));
        }
        public static TimeSpan TrimToMinutes(TimeSpan value)
        {
            return TimeSpan.FromMinutes((int)value.TotalMinutes);
        }

        public static TimeSpan RoundToHours(TimeSpan value)
        {
            return TimeSpan.FromHours((int)Math.Round(value.TotalHours, MidpointRounding.AwayFromZero));
        }
        public static TimeSpan TrimToHours(TimeSpan value)
        {
            return TimeSpan.FromHours((int)value.TotalHours);
        }

        /// <summary>
        /// Коротки формат интервала времени
        /// </summary>
        public static string FormatShort(TimeSpan interval)
        {
            // A day or more shows days and hours through a resource pattern, an hour or more shows
            // hours and minutes, and anything shorter shows "mm:ss", so 75 s gives "01:15".
            // Smaller units are dropped, not rounded.
            if (interval.Days > 0)
            {
                return String.Format(Resources.Info_IntervalDaysHours, interval.Days, interval.Hours);
            }
            else if (interval.Hours > 0)
            {
                return String.Format(Resources.Info_IntervalHoursMinutes, interval.Hours, interval.Minutes);
            }
            else
            {
                return interval.ToString(@"mm\:ss");
            }
        }

        /// <summary>
        /// Длинный формат интервала времени
        /// </summary>
        public static string FormatLong(TimeSpan interval)
        {
            string average = String.Empty;

            // Shows the largest non-zero unit among days, hours and minutes, plus the next smaller
            // one only when it is non-zero, so 1 day 0 h 5 min gives just "1" and the singular day
            // name.
            if (interval.Days > 0)
            {
                // A count of exactly 1 takes the singular resource name, and every other count
                // takes the plural.
                average += interval.Days.ToString() + " " + ((interval.Days == 1) ? Resources.Name_Day : Resources.Name_Days);

                if (interval.Hours > 0)
                {
                    average += " " + interval.Hours.ToString() + " " + ((interval.Hours == 1) ? Resources.Name_Hour : Resources.Name_Hours);
                }
            }
            else if (interval.Hours > 0)
            {
                average += interval.Hours.ToString() + " " + ((interval.Hours == 1) ? Resources.Name_Hour : Resources.Name_Hours);


                if (interval.Minutes > 0)
                {
                    average += " " + interval.Minutes.ToString() + " " + ((interval.Minutes == 1) ? Resources.Name_Minute : Resources.Name_Minutes);
                }
            }
            else if (interval.Minutes > 0)
            {
                average += interval.Minutes.ToString() + " " + ((interval.Minutes == 1) ? Resources.Name_Minute : Resources.Name_Minutes);


                if (interval.Seconds > 0)
                {
                    average += " " + interval.Seconds.ToString() + " " + ((interval.Seconds == 1) ? Resources.Name_Second : Resources.Name_Seconds);
                }
            }
            else
            {
                // Under a minute only seconds are shown, so a zero interval still gives "0"
                // followed by the plural seconds name.
                average += interval.Seconds.ToString() + " " + ((interval.Seconds == 1) ? Resources.Name_Second : Resources.Name_Seconds);
            }

            return average;
        }
    }
}
