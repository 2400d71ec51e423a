/*
 * Reply listing beacons: an Int32 count followed by each Beacon's own serialized form.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Beacons;

namespace CylaVan.Objects.Commands.Beacons
{
    public class GetBeaconsResponse : ResponseBase
    {
        public List<Beacon> Beacons
        {
            get { return m_beacons; }
            set { m_beacons = value; }
        }
        
        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_beacons.Count);
            foreach (Beacon beacon in m_beacons)
            {
                beacon.Serialize(writer); 
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            // The list is cleared after the count is read and before any beacon is added, so the
            // result holds exactly the beacons in the stream.
            m_beacons.Clear();
            for (int i = 0; i < count; i++)
            {
                m_beacons.Add(new Beacon(reader));
            }
        }

        private List<Beacon> m_beacons = new List<Beacon>();
    }
}
