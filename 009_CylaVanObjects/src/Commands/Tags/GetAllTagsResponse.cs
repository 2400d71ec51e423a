/*
 * Returns all tags. The wire form is a 32-bit count followed by each tag serialized through
 * ObjectBase<int>. Deserialize rebuilds every Tag from the reader.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Tags;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Tags
{
    public class GetAllTagsResponse : ResponseBase
    {
        public IList<Tag> Tags
        {
            get { return m_tags; }
            set { m_tags = value; }
        }

        private IList<Tag> m_tags = new List<Tag>();

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_tags.Count);
            foreach (var tag in m_tags)
            {
                ((ObjectBase<int>)tag).Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            var count = reader.ReadInt32();

            // The existing list is cleared and refilled in place. A count of zero leaves it empty.
            m_tags.Clear();

            for (var i = 0; i < count; i++)
            {
                m_tags.Add(new Tag(reader));
            }
        }
    }
}
