/*
 * Matches every date that falls on the weekday in Day, stored as one byte after the base record.
 * Together with the base check on time of day, this gives one slot per week.
 */
using System;
using System.IO;

namespace CylaVan.Objects.SheduledTasks.Time
{
    public class WeekDay : BaseTime
    {
        public override TimeType Type => TimeType.WeekDay;
        public DayOfWeek Day { get; set; }

        protected override bool isActiveOnDate(DateTime date)
        {
            return date.DayOfWeek == Day;
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write((byte) Day);
        }

        protected override void deserialize(BinaryReader reader)
        {
            Day = (DayOfWeek) reader.ReadByte();
        }
    }
}
