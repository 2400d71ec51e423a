/*
 * Matches dates whose day of the month equals Day, which is stored as one byte after the base
 * record.
 */
using System;
using System.IO;

namespace CylaVan.Objects.SheduledTasks.Time
{
    public class MonthDay : BaseTime
    {
        public byte Day;

        public override TimeType Type => TimeType.MonthDay;

        protected override bool isActiveOnDate(DateTime date)
        {
            // A Day beyond a month's length, such as 31 in April, matches no date in that month.
            return date.Day == Day;
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(Day);
        }

        protected override void deserialize(BinaryReader reader)
        {
            Day = reader.ReadByte();
        }
    }
}
