/*
 * Holds the settings for a location-outdated trigger: whether it applies only when online, which
 * location source is watched, and an interval value. These are public fields, stored after a
 * version byte as a boolean, a two-byte interval and the monitoring type as one byte.
 */
using System.IO;

namespace CylaVan.Objects.Policy.EventManager.EventSources
{
    public class EventSourceLocationOutdated : EventSource
    {
        #region Constants
        private const byte C_VERSION = 1;
        #endregion

        #region EventSource methods

        public override EventSourceType SourceType
        {
            get
            {
                return EventSourceType.LocationOutdated;
            }
        }

        public override string Description
        {
            get
            {
                // Returns the base text unchanged, so none of these settings appear in it.
                return base.Description;
            }
        }

        public bool OnlyOnline = false;

        /// <summary>
        /// Byte-sized so it fits the single byte serialize writes; the numbers are stored values
        /// and must not change.
        /// </summary>
        public enum LocationOutdatedType: byte
        {
            IndoorGps = 0,
            Gps = 1,
            Indoor = 2
        }

        public LocationOutdatedType LocationMonitoring = LocationOutdatedType.IndoorGps;

        /// <summary>
        /// Stored as an unsigned 16-bit value, so its range is 0 to 65535.
        /// </summary>
        public ushort Interval = 60;

        #endregion

        #region Public constructors and destructor

        public EventSourceLocationOutdated()
        {
        }

        public EventSourceLocationOutdated(BinaryReader reader)
            : base(reader)
        {
        }

        #endregion

        #region EventSource methods

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(OnlyOnline);
            writer.Write(Interval);
            writer.Write((byte)LocationMonitoring);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // The version byte is read and ignored; the field order below must match serialize.
            reader.ReadByte();

            OnlyOnline = reader.ReadBoolean();
            Interval = reader.ReadUInt16();
            LocationMonitoring = (LocationOutdatedType)reader.ReadByte();
        }
       
        #endregion
    }
}
