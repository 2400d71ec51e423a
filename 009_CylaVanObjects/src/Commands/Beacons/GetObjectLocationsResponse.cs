/*
 * Reply listing object locations as an Int32 count followed by each ObjectLocation in its own
 * format. Each one is rebuilt on read through the ObjectLocation reader constructor.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Beacons;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    public class GetObjectLocationsResponse : ResponseBase
    {
        public List<ObjectLocation> ObjectLocations
        {
            get { return m_objectLocations; }
            set { m_objectLocations = value; }
        }

        private List<ObjectLocation> m_objectLocations = new List<ObjectLocation>();

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_objectLocations.Count);
            foreach (ObjectLocation objectLocation in m_objectLocations)
            {
                objectLocation.Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            // Clearing first means repeated reads into the same instance hold only the latest
            // stream's locations. A zero count leaves the list empty.
            m_objectLocations.Clear();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                m_objectLocations.Add(new ObjectLocation(reader));
            }
        }
    }
}
