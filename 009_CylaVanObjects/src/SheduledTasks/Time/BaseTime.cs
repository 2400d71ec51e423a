/*
 * Base class for a scheduled time. It pairs a time of day with a date rule supplied by each
 * subclass. Serialize writes a type byte, the Time ticks and then the subclass fields, holding a
 * lock on the instance while it writes. Create reads the type byte ahead of time, steps the stream
 * back and builds the matching subclass. Deserialize then reads the whole record again from that
 * type byte.
 */
using GALVETIX.Lock;
using System;
using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.SheduledTasks.Time
{
    public abstract class BaseTime : ISerializableObject
    {
        public abstract TimeType Type { get; }

        public virtual TimeSpan Time { get; set; }

        public bool IsActiveOnDate(DateTime date)
        {
            // A date counts only if the rule matches and Time is not earlier than the date's time
            // of day. With Time 14:00, a date at 10:30 passes and a date at 15:00 fails. A slot
            // that has already passed on the current day is therefore skipped.
            return isActiveOnDate(date) && Time >= date.TimeOfDay;
        }

        protected abstract bool isActiveOnDate(DateTime date);

        protected abstract void serialize(BinaryWriter writer);

        protected abstract void deserialize(BinaryReader reader);

        public void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                writer.Write((byte) Type);
                writer.Write(Time.Ticks);
                serialize(writer);
            }
        }

        public void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                // Skips the type byte. Create has already used it to pick the subclass.
                reader.ReadByte();
                Time = new TimeSpan(reader.ReadInt64());
                deserialize(reader);
            }
        }

        public static BaseTime Create(BinaryReader reader)
        {
            var type = (TimeType) reader.ReadByte();
            // Rewinds one byte so that Deserialize finds the type byte where it expects it. This
            // needs a seekable stream.
            reader.BaseStream.Position--;
            BaseTime t;
            switch (type)
            {
                case TimeType.OneDay:
                    t = new OneDay();
                    break;
                case TimeType.WeekDay:
                    t = new WeekDay();
                    break;
                case TimeType.DayOfWeekInMonth:
                    t = new DayOfWeekInMonth();
                    break;
                case TimeType.MonthDay:
                    t = new MonthDay();
                    break;
                default:
                    // For an unknown type it returns null and leaves the stream at the type byte.
                    return null;
            }

            t.Deserialize(reader);
            return t;
        }
    }
}
