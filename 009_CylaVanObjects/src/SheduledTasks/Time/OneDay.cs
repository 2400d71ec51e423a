/*
 * Matches one calendar date. Its Time is the time-of-day part of Date, so the date and the time
 * together name one moment.
 */
using System;
using System.IO;

namespace CylaVan.Objects.SheduledTasks.Time
{
    public class OneDay : BaseTime
    {
        public DateTime Date;

        public override TimeType Type => TimeType.OneDay;

        public override TimeSpan Time
        {
            get { return Date.TimeOfDay; }
            // Keeps the date part and replaces only the time of day. For example, a Date at 10:00
            // set to 14:30 becomes 14:30 on the same day.
            set { Date = Date.Date.Add(value); }
        }

        protected override bool isActiveOnDate(DateTime date)
        {
            return Date.Date == date.Date;
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(Date.Ticks);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // Runs after the base has set Time, and replaces Date in full. The stored ticks
            // therefore decide the final value.
            Date = new DateTime(reader.ReadInt64());
        }
    }
}
