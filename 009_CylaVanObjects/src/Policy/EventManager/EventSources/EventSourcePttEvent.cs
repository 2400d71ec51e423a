/*
 * Describes a push-to-talk trigger defined by a press count and an interval, which Description
 * shows followed by the seconds text. The payload is a version byte, the count as one byte and the
 * interval as a four-byte unsigned integer, read back in that order.
 */
using System.IO;
using CylaVan.Objects.Properties;

namespace CylaVan.Objects.Policy.EventManager.EventSources
{
    public class EventSourcePttEvent : EventSource
    {
        #region Constants
        private const byte C_VERSION = 1;
        #endregion

        #region EventSource methods

        public override EventSourceType SourceType
        {
            get
            {
                return EventSourceType.PttEvent;
            }
        }

        /// <summary>
        /// The default is 3 presses; stored as one byte, so the range is 0 to 255.
        /// </summary>
        public byte PttPressedCount { get; set; } = 3;

        /// <summary>
        /// The default is 5; Description shows it with the seconds text.
        /// </summary>
        public uint Interval { get; set; } = 5;

        #endregion

        #region Public constructors and destructor

        public EventSourcePttEvent()
        {
        }

        public EventSourcePttEvent(BinaryReader reader)
            : base(reader)
        {
        }

        #endregion

        #region EventSource methods

        public override string Description
        {
            get
            {
                return string.Format("{0}{1}: {2}; {3}: {4} {5};", 
                    base.Description,
                    Resources.Text_PttPress,
                    PttPressedCount,
                    Resources.Text_Interval,
                    Interval,
                    Resources.Text_Seconds);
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
            // The version is skipped; the next two reads must keep the same order and widths that
            // serialize writes.
            reader.ReadByte(); // Version
            PttPressedCount = reader.ReadByte();
            Interval = reader.ReadUInt32();
        }

        #endregion
    }
}
