/*
 * Response carrying a list of beacon locations. It is written as an Int32 count followed by each
 * location in BeaconLocation's 44-byte binary layout, and read back using that count.
 */
using System;
using System.Collections.Generic;
using System.IO;

using CylaVan.Objects.Beacons;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    /// <summary>Список координат маячков на текущей карте. Только IDBeacon, MapGuid, X, Y, Z.</summary>
    public class GetBeaconLocationsResponse : ResponseBase
    {
        #region Public properties

        public List<BeaconLocation> BeaconLocations
        {
            get { return m_beaconLocations; }
            set { m_beaconLocations = value; }
        }

        #endregion

        #region Serialize and Deserialize

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_beaconLocations.Count);

            foreach (BeaconLocation location in m_beaconLocations)
            {
                location.Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            // Clearing first means deserializing into a reused instance replaces the earlier
            // entries instead of appending to them.
            m_beaconLocations.Clear();

            Int32 count = reader.ReadInt32();
            for (Int32 i = 0; i < count; ++i)
            {
                // Each entry is built by the BeaconLocation(BinaryReader) constructor, which
                // consumes exactly one location's bytes.
                m_beaconLocations.Add(new BeaconLocation(reader));
            }
        }
        #endregion

        #region Private fields

        private List<BeaconLocation> m_beaconLocations = new List<BeaconLocation>();

        #endregion
    }
}
