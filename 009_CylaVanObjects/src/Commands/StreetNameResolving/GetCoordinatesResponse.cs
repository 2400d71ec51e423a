/*
 * Returns the places that match a coordinates query. The wire form is a 32-bit count followed by
 * the serialized form of each Place.
 */
using System.Collections.Generic;
using System.IO;
using GALVETIX.Map.Objects;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.StreetNameResolving
{
    public class GetCoordinatesResponse : ResponseBase
    {
        public List<Place> Places { get { return m_places; } }

        private List<Place> m_places = new List<Place>();

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_places.Count);
            foreach (var place in m_places)
            {
                place.Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            var count = reader.ReadInt32();
            // Clearing first means a reused response holds only the places just read. A count of
            // zero leaves the list empty.
            m_places.Clear();

            for (int i = 0; i < count; i++)
            {
                // Each Place reads its own bytes from the reader, which leaves the reader at the
                // start of the next place.
                m_places.Add(new Place(reader));
            }
        }
    }
}
