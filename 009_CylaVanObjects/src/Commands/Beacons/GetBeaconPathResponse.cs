/*
 * Reply carrying a device path as a list of BeaconInfo points, written as an Int32 count followed
 * by each point.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Beacons;
using BelneLin.Helpers;

namespace CylaVan.Objects.Commands.Beacons
{
    public class GetBeaconPathResponse : ResponseBase
    {
        public List<BeaconInfo> Path { get; set; } = new List<BeaconInfo>();
        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(Path.Count);
            foreach (BeaconInfo info in Path)
                info.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            // A new list replaces Path on read, so the result holds exactly count points.
            Path = new List<BeaconInfo>();
            for (int i = 0; i < count; i++)
                Path.Add(new BeaconInfo(reader));
        }
    }
}
