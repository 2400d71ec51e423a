/*
 * Reply to the start of a map upload, carrying one Int32 RequestID. This is the same kind of id
 * the upload, abort and finish requests carry.
 */
using System.IO;
using BelneLin.Common;
using BelneLin.Helpers;

namespace CylaVan.Objects.Commands.Beacons.BeaconMaps
{
    public class StartMapUploadingResponse : ResponseBase
    {
        public int RequestID { get; set; }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(RequestID);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            RequestID = reader.ReadInt32();
        }
    }
}
