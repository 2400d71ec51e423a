/*
 * Adds or updates a GPS map object, optionally with a new set of logical group ids. A Boolean flag
 * written after the object says whether the group list follows, so the ids are sent only when the
 * two-argument constructor was used.
 */
using System.Collections.Generic;
using System.IO;
using BelneLin.Network;
using CylaVan.Objects.Map;

namespace CylaVan.Objects.Commands.MapObjects
{
    public class AddUpdateMapObjectRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.AddUpdateMapObject; }
        }

        private BaseGpsMapObject m_mapObject;
        public BaseGpsMapObject MapObject
        {
            get { return m_mapObject; }
            set { m_mapObject = value; }
        }

        /// <summary>
        /// Set only by the constructor that takes groups or by Deserialize; the single-argument
        /// constructor leaves it false.
        /// </summary>
        private bool m_isLogicalGroupsChanged;
        public bool IsLogicalGroupsChanged
        {
            get { return m_isLogicalGroupsChanged; }
        }

        private List<int> m_logicalGroups = new List<int>();
        public List<int> LogicalGroupsId
        {
            get { return m_logicalGroups; }
        }

        public AddUpdateMapObjectRequest()
        {
        }

        public AddUpdateMapObjectRequest(BaseGpsMapObject mapObject, List<int> logicalGroups)
        {
            m_mapObject = mapObject;
            m_isLogicalGroupsChanged = true;
            m_logicalGroups = logicalGroups;
        }

        public AddUpdateMapObjectRequest(BaseGpsMapObject mapObject)
        {
            m_mapObject = mapObject;
        }

        public override void Serialize(System.IO.BinaryWriter writer)
        {
            m_mapObject.Serialize(writer);

            writer.Write(m_isLogicalGroupsChanged);
            if (m_isLogicalGroupsChanged)
            {
                // For example, groups [4, 9] are written as true, 2, 4, 9 after the object;
                // without groups only false follows it.
                writer.Write(m_logicalGroups.Count);
                foreach (int id in m_logicalGroups)
                    writer.Write(id);
            }
        }

        public override void Deserialize(System.IO.BinaryReader reader)
        {
            m_mapObject = BaseGpsMapObject.Create(reader);

            m_isLogicalGroupsChanged = reader.ReadBoolean();
            if (m_isLogicalGroupsChanged)
            {
                int count = reader.ReadInt32();
                // Ids are appended to the list created by the field initializer.
                for (int i = 0; i < count; i++)
                    m_logicalGroups.Add(reader.ReadInt32());
            }
        }
    }
}
