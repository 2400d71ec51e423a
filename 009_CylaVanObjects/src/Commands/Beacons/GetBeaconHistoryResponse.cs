/*
 * Reply carrying history entries as BeaconInfo records: an Int32 count, then each record in its
 * own format.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Beacons;
using BelneLin.Helpers;

namespace CylaVan.Objects.Commands.Beacons
{
    public class GetBeaconHistoryResponse : ResponseBase
    {
        public List<BeaconInfo> Values { get; set; } = new List<BeaconInfo>();
        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(Values.Count);
            foreach (BeaconInfo info in Values)
                info.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            // Values is replaced with a new list rather than cleared, so a list handed out earlier
            // through Values isn't modified.
            Values = new List<BeaconInfo>();
            for (int i = 0; i < count; i++)
                Values.Add(new BeaconInfo(reader));
        }
    }
}
