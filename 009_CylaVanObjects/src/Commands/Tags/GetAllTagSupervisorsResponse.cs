/*
 * Returns all tag supervisors. The wire form is a 32-bit count followed by each supervisor's own
 * fields. On receipt, each supervisor is rebuilt from the reader into the existing list.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Tags;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Tags
{
    public class GetAllTagSupervisorsResponse : ResponseBase
    {
        public IList<TagSupervisor> TagSupervisors
        {
            get { return m_tagSupervisors; }
            // The setter accepts any IList, and OnDeserialize later clears and refills that same
            // object.
            set { m_tagSupervisors = value; }
        }

        private IList<TagSupervisor> m_tagSupervisors = new List<TagSupervisor>();

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_tagSupervisors.Count);
            foreach (var tagSupervisor in m_tagSupervisors)
            {
                tagSupervisor.Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            var count = reader.ReadInt32();

            // Clearing first leaves only the supervisors just read. A count of zero yields an
            // empty list.
            m_tagSupervisors.Clear();

            for (var i = 0; i < count; i++)
            {
                m_tagSupervisors.Add(new TagSupervisor(reader));
            }
        }
    }
}
