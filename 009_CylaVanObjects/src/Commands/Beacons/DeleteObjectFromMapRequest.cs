/*
 * Request for DeleteObjectFromMap that names an object by id and type, and the map by Guid.
 */
using System;
using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.Commands.Beacons
{
    public class DeleteObjectFromMapRequest : RequestBase
    {
        public int IDObject { get; set; }
        public Guid MapGuid { get; set; }
        public ObjectType ObjectType { get; set; }
        public DeleteObjectFromMapRequest()
        {
        }

        public DeleteObjectFromMapRequest(int idObject, ObjectType objectType, Guid mapGuid)
        {
            IDObject = idObject;
            ObjectType = objectType;
            MapGuid = mapGuid;
        }

        public override BelneLin.Network.CommandEnum Command => BelneLin.Network.CommandEnum.DeleteObjectFromMap;
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(IDObject);
            // ObjectType is sent as its Int32 value and cast back on read without validation. An
            // unknown number becomes an undefined enum value rather than an error.
            writer.Write((int)ObjectType);
            // The order is id, type, then 16 Guid bytes, and Deserialize must read them in that
            // order.
            writer.Write(MapGuid.ToByteArray());
        }

        public override void Deserialize(BinaryReader reader)
        {
            IDObject = reader.ReadInt32();
            ObjectType = (ObjectType)reader.ReadInt32();
            MapGuid = new Guid(reader.ReadBytes(16));
        }
    }
}
