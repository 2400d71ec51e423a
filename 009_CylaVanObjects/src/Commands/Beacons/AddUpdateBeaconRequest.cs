/*
 * Request for AddUpdateBeacon that sends one beacon and, optionally, a list of logical group ids.
 * IsLogicalGroupsChanged is set only by the two-argument constructor. When it is false the list
 * isn't sent at all, which lets the receiver tell an omitted list apart from an empty one.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Beacons;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Beacons
{
    public class AddUpdateBeaconRequest : RequestBase
    {
        #region RequestBase Members
        public override CommandEnum Command => CommandEnum.AddUpdateBeacon;
        #endregion

        public Beacon Beacon { get; set; }
        public bool IsLogicalGroupsChanged => m_isLogicalGroupsChanged;
        public List<int> LogicalGroupsId => m_logicalGroups;

        private bool m_isLogicalGroupsChanged = false;
        private List<int> m_logicalGroups = new List<int>();

        public AddUpdateBeaconRequest()
        {
        }

        public AddUpdateBeaconRequest(Beacon beacon)
        {
            Beacon = beacon;
        }

        public AddUpdateBeaconRequest(Beacon beacon, List<int> logicalGroups)
        {
            Beacon = beacon;
            // Passing any list, even an empty one, marks the groups as changed. The list is kept
            // by reference, not copied.
            m_isLogicalGroupsChanged = true;
            m_logicalGroups = logicalGroups;
        }

        public override void Serialize(BinaryWriter writer)
        {
            // Layout is the beacon, the changed flag, and then, only if the flag is set, an Int32
            // count and that many Int32 ids. For example, groups {4, 9} add 1 + 4 + 8 = 13 bytes
            // after the beacon.
            Beacon.Serialize(writer);
            writer.Write(m_isLogicalGroupsChanged);
            if (m_isLogicalGroupsChanged)
            {
                writer.Write(m_logicalGroups.Count);
                foreach (int logicalGroup in m_logicalGroups)
                {
                    writer.Write(logicalGroup);
                }
            }   
        }

        public override void Deserialize(BinaryReader reader)
        {
            // The beacon is rebuilt through Beacon's reader constructor, so Beacon itself defines
            // its layout.
            Beacon = new Beacon(reader);
            m_isLogicalGroupsChanged = reader.ReadBoolean();
            if (m_isLogicalGroupsChanged)
            {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    m_logicalGroups.Add(reader.ReadInt32());
                }
            }
        }
    }
}
