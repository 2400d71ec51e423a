/*
 * Event action carrying a list of radio ids, a source-radio flag and a latitude and longitude
 * pair, written after a version byte in that order.
 */
using System;
using System.IO;
using BelneLin.Common;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionSetDeviceLocation : EventAction
    {
        private const Byte C_VERSION = 1;

        /// <summary>
        /// Get-only, so deserialize fills this existing list through its extension instead of
        /// assigning a new one.
        /// </summary>
        public SyncList<Int32> Radios { get; } = new SyncList<Int32>();       

        public EventActionSetDeviceLocation() { }

        public EventActionSetDeviceLocation(BinaryReader reader)
            : base()
        {
            Deserialize(reader);
        }

        public override ActionType EventType => ActionType.SetDeviceLocation;

        public Boolean SourceRadio { get; set; }

        public Double Latitude { get; set; }

        public Double Longitude { get; set; }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            Radios.Serialize(writer);
            writer.Write(SourceRadio);
            // Each coordinate is an 8-byte double, so the tail after the radio list is 1 + 8 + 8 =
            // 17 bytes.
            writer.Write(Latitude);
            writer.Write(Longitude);
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte();
            Radios.Deserialize(reader);
            SourceRadio = reader.ReadBoolean();
            Latitude = reader.ReadDouble();
            Longitude = reader.ReadDouble();
        }
    }
}
