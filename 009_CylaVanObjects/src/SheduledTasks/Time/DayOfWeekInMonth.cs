/*
 * Matches a date that falls on the chosen weekday and on the chosen week of its month, either a
 * numbered week or the last one. The base record is followed by the weekday and the week, one byte
 * each.
 */
using CylaVan.Objects.Triggers;
using System;
using System.IO;

namespace CylaVan.Objects.SheduledTasks.Time
{
    public class DayOfWeekInMonth : BaseTime
    {
        /// <summary>
        /// Defaults to First until a caller or deserialize sets it.
        /// </summary>
        public WeekOfMonth Week = WeekOfMonth.First;

        public override TimeType Type => TimeType.DayOfWeekInMonth;
        public DayOfWeek DayOfWeek { get; set; }

        protected override bool isActiveOnDate(DateTime date)
        {
            if (date.DayOfWeek != DayOfWeek)
            {
                return false;
            }
            // Last requires the date to lie in the month's final seven days. In a 31-day month,
            // day 25 passes (31 - 25 = 6) and day 24 fails (7). The scan of the last seven days
            // then finds the weekday.
            if (Week == WeekOfMonth.Last)
            {
                var days = DateTime.DaysInMonth(date.Year, date.Month);
                if (days - date.Day >= 7)
                {
                    return false;
                }
                var max = new DateTime(date.Year, date.Month, days);
                for (var i = 0; i < 7; i++)
                    if (max.AddDays(-i).DayOfWeek == DayOfWeek)
                        return true;
            }
            else
            {
                // Counts the days from the 1st up to the given day that fall on the weekday. It
                // returns true once the count equals the numeric value of Week.
                var currentWeek = 0;
                for (var i = 1; i <= date.Day; i++)
                {
                    var temp = new DateTime(date.Year, date.Month, i);
                    if (temp.DayOfWeek == DayOfWeek)
                    {
                        currentWeek++;
                        if (currentWeek == (int) Week)
                            return true;
                    }
                }
            }
            return false;
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write((byte) DayOfWeek);
            writer.Write((byte) Week);
        }

        protected override void deserialize(BinaryReader reader)
        {
            DayOfWeek = (DayOfWeek) reader.ReadByte();
            Week = (WeekOfMonth) reader.ReadByte();
        }
    }
}
