/*
 * Reply to a map download request: the total data size as an Int64, followed by an Int32 request
 * id, in that order on both sides.
 */
using System.IO;

namespace CylaVan.Objects.Commands.Beacons.BeaconMaps
{
    public class DownloadBeaconMapResponse : ResponseBase
    {
        public long DataSize { get; set; }
        public int RequestID { get; set; }
        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(DataSize);
            writer.Write(RequestID);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            DataSize = reader.ReadInt64();
            RequestID = reader.ReadInt32();
        }
    }
}
