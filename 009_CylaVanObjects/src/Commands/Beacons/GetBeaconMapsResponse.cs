/*
 * Reply listing beacon maps as an Int32 count followed by each map's serialized form. Each map is
 * read back through BeaconMap's reader constructor.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Beacons;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    public class GetBeaconMapsResponse : ResponseBase
    {
        public List<BeaconMap> BeaconMaps
        {
            get { return m_beaconMaps; }
            set { m_beaconMaps = value; }
        }

        private List<BeaconMap> m_beaconMaps= new List<BeaconMap>();

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_beaconMaps.Count);
            foreach (BeaconMap beaconMap in m_beaconMaps)
            {
                beaconMap.Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            // Cleared before reading, so the list ends up holding exactly the maps in the stream
            // even if the instance already held some.
            m_beaconMaps.Clear();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                m_beaconMaps.Add(new BeaconMap(reader));
            }
        }
    }
}
