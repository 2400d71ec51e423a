/*
 * Request for UploadBeaconMapPackage that carries one chunk of map data, tagged with the upload's
 * RequestID.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons.BeaconMaps
{
    public class UploadMapPackageRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.UploadBeaconMapPackage;
        public int RequestID { get; set; }
        public byte[] Data { get; set; }

        public UploadMapPackageRequest()
        {
        }

        public UploadMapPackageRequest(int requestId, byte[] data)
        {
            RequestID = requestId;
            Data = data;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(RequestID);
            // The byte array is written without a length prefix, while Deserialize takes the next
            // 1024 bytes. A package read back is therefore at most 1024 bytes long.
            writer.Write(Data);
        }

        public override void Deserialize(BinaryReader reader)
        {
            RequestID = reader.ReadInt32();
            Data = reader.ReadBytes(1024);
        }
    }
}
