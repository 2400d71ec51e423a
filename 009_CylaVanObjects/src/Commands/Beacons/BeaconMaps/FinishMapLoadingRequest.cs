/*
 * Request for FinishBeaconMapLoading that describes a map by display name, Guid, map type as an
 * int and the request id.
 */
using System;
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons.BeaconMaps
{
    public class FinishMapLoadingRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.FinishBeaconMapLoading;
        public int RequestID { get; set; }
        public string Name { get; set; }
        public Guid MapGuid { get; set; }
        public int MapType { get; set; }

        public FinishMapLoadingRequest()
        {
        }

        public FinishMapLoadingRequest(string name, Guid mapGuid, int mapType, int requestId)
        {
            Name = name;
            MapGuid = mapGuid;
            MapType = mapType;
            RequestID = requestId;
        }

        /// <summary>
        /// Fixed layout: a length-prefixed name, 16 Guid bytes, then two Int32 values. Name must be
        /// non-null, because BinaryWriter throws on a null string.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(Name);
            writer.Write(MapGuid.ToByteArray());
            writer.Write(MapType);
            writer.Write(RequestID);
        }

        public override void Deserialize(BinaryReader reader)
        {
            Name = reader.ReadString();
            MapGuid = new Guid(reader.ReadBytes(16));
            // MapType travels as a plain int, with no range check on either side.
            MapType = reader.ReadInt32();
            RequestID = reader.ReadInt32();
        }
    }
}
