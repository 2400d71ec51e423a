/*
 * Represents a beacon presence event, either decoded from a byte buffer or built from values, and
 * splits the 32-bit beacon identifier into two 16-bit halves for display.
 */
namespace BelneLin.Swift.Event
{
    public class SwiftElTiedBeacon : SwiftEvent
    {
        public enum PresenceEvents
        {
            Unassigned,
            Assigned,
            /// <summary>
            /// Value 2 has no name, so a byte of 2 still casts and prints as the number 2.
            /// </summary>
            Lost = 3,
        }

        public SwiftElTiedBeacon(byte[] data, int offset) : base(SwiftEventTypes.TiedBeacon)
        {
            // The byte at the starting offset is skipped, then the presence code and a
            // variable-length identifier follow; offset is a local copy, so the caller's position
            // does not move.
            offset++;
            PresenceEvent = (PresenceEvents)data[offset++];
            BeaconId = Formatter.UnPackU32var(data, ref offset);
        }

        public SwiftElTiedBeacon(PresenceEvents presenceEvent, uint beaconId) : base(SwiftEventTypes.TiedBeacon)
        {
            PresenceEvent = presenceEvent;
            BeaconId = beaconId;
        }

        public PresenceEvents PresenceEvent { get; }
        public uint BeaconId { get; }

        /// <summary>
        /// Example: BeaconId 0x00050007 gives major 5 and minor 7.
        /// </summary>
        public uint MajorBeaconId
        {
            get { return ((BeaconId >> 16) & 0xFFFF); }
        }

        public uint MinorBeaconId
        {
            get { return (BeaconId & 0xFFFF); }
        }

        public override string ToString()
        {
            return string.Format("Event: {0}, MajorBeaconId: {1} MinorBeaconId: {2} {3} ", Event, MajorBeaconId, MinorBeaconId, PresenceEvent);
        }
    }
}
