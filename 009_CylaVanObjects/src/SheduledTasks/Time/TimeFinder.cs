/*
 * Finds the next moment any schedule in a list becomes active. It checks from now and then moves
 * forward one day at a time.
 */
using CylaVan.Objects.Triggers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CylaVan.Objects.SheduledTasks.Time
{
    public static class TimeFinder
    {
        public static DateTime CalcNextTime(List<BaseTime> list)
        {
            if (list == null || list.Count == 0)
                return DateTime.MinValue;
            var start = DateTime.Now;
            // The window is 31 days from now. It grows to reach the latest OneDay date if that
            // date is later.
            var max = calcMaxDate(start, list);
            while (start < max)
            {
                // Sorting by Time picks the earliest active slot of the day. On the first pass,
                // start carries the current clock time, so slots earlier than now are excluded.
                var item = list.OrderBy(d => d.Time).FirstOrDefault(d => d.IsActiveOnDate(start));
                if (item != null)
                {
                    return start.Date.Add(item.Time);
                }
                // Later days start at midnight, so any Time on that day qualifies.
                start = start.AddDays(1).Date;
            }
            return DateTime.MinValue;
        }

        private static DateTime calcMaxDate(DateTime start, List<BaseTime> list)
        {
            var max = start.AddDays(31);
            // With no OneDay items this gives MinValue, and the 31-day limit applies.
            var minDate = list.OfType<OneDay>().Select(d => d.Date).DefaultIfEmpty(DateTime.MinValue).Max();
            return max >= minDate ? max : minDate;
        }

        /// <summary>
        /// Builds one item of each kind and runs the search, then discards the result.
        /// </summary>
        public static void Test()
        {
            var list = new List<BaseTime>();
            list.Add(new OneDay {Date = DateTime.Now.AddTicks(-1)});

            list.Add(new WeekDay {Day = DayOfWeek.Friday, Time = DateTime.Now.AddMinutes(-20).TimeOfDay});

            list.Add(new MonthDay {Day = 10, Time = TimeSpan.FromHours(14)});

            list.Add(new DayOfWeekInMonth {DayOfWeek = DayOfWeek.Monday, Week = WeekOfMonth.Second, Time = TimeSpan.FromHours(12)});
            CalcNextTime(list);
        }
    }
}
