/*
 * Request for SetObjectLocation that places an object, named by a 64-bit id and its type, at X, Y,
 * Z on the map given by the Guid.
 */
using System;
using System.IO;
using BelneLin.Common;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    public class SetObjectLocationRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.SetObjectLocation;
        public Guid MapGuid { get; set; }
        /// <summary>
        /// This is a long here, while DeleteObjectFromMapRequest sends object ids as int.
        /// </summary>
        public long  ObjectID { get; set; }
        public ObjectType ObjectType { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public SetObjectLocationRequest()
        {
        }

        public SetObjectLocationRequest(Guid mapGuid, long id, ObjectType objectType, double x, double y, double z)
        {
            MapGuid = mapGuid;
            ObjectID = id;
            ObjectType = objectType;
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Layout is 16 Guid bytes, an Int64 id, an Int32 type, then three 8-byte doubles, so 16 +
        /// 8 + 4 + 24 = 52 bytes in all.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(MapGuid.ToByteArray());
            writer.Write(ObjectID);
            writer.Write((int)ObjectType);
            writer.Write(X);
            writer.Write(Y);
            writer.Write(Z);
        }

        public override void Deserialize(BinaryReader reader)
        {
            MapGuid = new Guid(reader.ReadBytes(16));
            ObjectID = reader.ReadInt64();
            // The type number is cast back to ObjectType without a range check.
            ObjectType = (ObjectType)reader.ReadInt32();
            X = reader.ReadDouble();
            Y = reader.ReadDouble();
            Z = reader.ReadDouble();
        }
    }
}
