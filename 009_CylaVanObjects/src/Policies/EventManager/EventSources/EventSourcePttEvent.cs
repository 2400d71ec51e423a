/*
 * Configures a trigger for repeated Ptt presses from a press count and an interval in seconds.
 * Both are shown in Description and stored as a version byte, a count byte and a UInt32 interval.
 */
using System.ComponentModel;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    public class EventSourcePttEvent : EventSource
    {
        private const byte C_VERSION = 1;
        public EventSourcePttEvent()
        {
        }

        public EventSourcePttEvent(BinaryReader reader)
            : base(reader)
        {
        }

        public override EventSourceType SourceType
        {
            get { return EventSourceType.PttEvent; }
        }

        [LocalDisplayName("/Property.Name.PttPress"), LocalDescription("/Property.Descr.PttPress")]
        public byte PttPressedCount { get; set; } = 3;

        [LocalDisplayName("/Property.Name.PttPressInterval"), LocalDescription("/Property.Descr.PttPressInterval")]
        public uint Interval { get; set; } = 5;  //sec

        public override string Description
        {
            get
            {
                return base.Description + Properties.Resources.Text_PttPress + ": " + PttPressedCount.ToString() + "; "
                    +Properties.Resources.Text_Interval+": "+Interval.ToString()+" " +Properties.Resources.Text_Seconds + ";";
            }
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(PttPressedCount);
            writer.Write(Interval);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // The version byte is discarded; the byte then the UInt32 must match serialize.
            reader.ReadByte();
            PttPressedCount = reader.ReadByte();
            Interval = reader.ReadUInt32();
        }
    }
}
