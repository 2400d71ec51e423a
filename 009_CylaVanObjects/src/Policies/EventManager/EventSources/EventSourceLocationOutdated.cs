/*
 * Sets up a trigger for outdated location data from an OnlyOnline flag, an interval and the
 * location kind to watch. These are stored as a version byte, a boolean, a UInt16 and a byte.
 * Description adds nothing to the base text.
 */
using System.ComponentModel;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    public class EventSourceLocationOutdated : EventSource
    {
        private const byte C_VERSION = 1;

        /// <summary>
        /// Byte-backed to match the single byte written for LocationMonitoring; IndoorGps is 0,
        /// which is also the field's default.
        /// </summary>
        public enum LocationOutdatedType : byte { IndoorGps = 0, Gps, Indoor }

        [LocalDisplayName("/Property.Name.OnlyOnline"), LocalDescription("/Property.Descr.OnlyOnline")]
        public bool OnlyOnline;

        [LocalDisplayName("/Properties.Name.Interval"), LocalDescription("/Properties.Description.Interval")]
        public ushort Interval = 60;

        [Category("EventLocationOutdatedParameters"), LocalDisplayName("/Property.Name.LocationMonitoring"),Location(@"/Property.Descr.LocationMonitoring")]
        public LocationOutdatedType LocationMonitoring;

        public EventSourceLocationOutdated() : base()
        {
        }

        public EventSourceLocationOutdated(BinaryReader reader) : base(reader)
        {
        }

        public override EventSourceType SourceType
        {
            get { return EventSourceType.LocationOutdated; }
        }

        public override string Description
        {
            get
            {
                return base.Description;                
            }
        }


        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(OnlyOnline);
            writer.Write(Interval);
            writer.Write((byte)LocationMonitoring);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // The version byte is ignored; the boolean, UInt16 and byte follow in the order
            // serialize wrote them.
            reader.ReadByte();

            OnlyOnline = reader.ReadBoolean();
            Interval = reader.ReadUInt16();
            LocationMonitoring = (LocationOutdatedType)reader.ReadByte();
        }
    }
}
