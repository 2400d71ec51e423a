/*
 * Event action describing a map object to create: a name, an image kind and an icon-set GUID,
 * written after a version byte and read back in the same order.
 */
using System;
using System.IO;
using CylaVan.Objects.Images;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionCreateMapObject : EventAction
    {
        private const Byte C_VERSION = 1;

        public String MapObjectName { get; set; } = String.Empty;

        public MapObjectImageInfo ImageInfo { get; set; } = MapObjectImageInfo.House;

        public EventActionCreateMapObject() { }

        public EventActionCreateMapObject(BinaryReader reader)
            : base()
        {
            Deserialize(reader);
        }

        public Guid IconSetGuid { get; set; }

        public override ActionType EventType => ActionType.CreateMapObject;

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(MapObjectName);
            // The enum goes out as a 4-byte integer so the reader can cast ReadInt32 straight
            // back; a value with no named member still round-trips.
            writer.Write((Int32)ImageInfo);
            writer.Write(IconSetGuid.ToByteArray());
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte();
            MapObjectName = reader.ReadString();
            ImageInfo = (MapObjectImageInfo)reader.ReadInt32();
            // Guid.ToByteArray always gives 16 bytes, which is why exactly 16 are read here.
            IconSetGuid = new Guid(reader.ReadBytes(16));
        }
    }
}
