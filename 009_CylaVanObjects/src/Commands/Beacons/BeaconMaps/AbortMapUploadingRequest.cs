/*
 * Request for AbortBeaconMapUploading that sends only a 4-byte RequestID. It is the same kind of
 * id carried by StartMapUploadingResponse and UploadMapPackageRequest.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons.BeaconMaps
{
    public class AbortMapUploadingRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.AbortBeaconMapUploading;
        public int RequestID { get; set; }

        public AbortMapUploadingRequest()
        {
        }

        public AbortMapUploadingRequest(int requestId)
        {
            RequestID = requestId;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(RequestID);
        }

        public override void Deserialize(BinaryReader reader)
        {
            RequestID = reader.ReadInt32();
        }
    }
}
