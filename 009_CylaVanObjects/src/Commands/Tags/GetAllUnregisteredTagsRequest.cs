/*
 * Holds the request and response for listing unregistered tags. The request carries nothing beyond
 * its command value. The response uses the same count-then-tags layout as the full tag list: a
 * 32-bit count, then each tag serialized through ObjectBase<int>.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Tags;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Tags
{
    public class GetAllUnregisteredTagsRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ReqGetAllUnregisteredTags; }
        }

        public override void Serialize(BinaryWriter writer) { }

        public override void Deserialize(BinaryReader reader) { }
    }

    public class GetAllUnregisteredTagsResponse : ResponseBase
    {
        public IList<Tag> Tags
        {
            get { return m_tags; }
            set { m_tags = value; }
        }

        private IList<Tag> m_tags = new List<Tag>();

        protected override void OnSerialize(BinaryWriter writer)
        {
            // The count is written first, because the reader needs it to know how many tags to
            // construct.
            writer.Write(m_tags.Count);
            foreach (var tag in m_tags)
            {
                ((ObjectBase<int>)tag).Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            var count = reader.ReadInt32();

            // Clearing first means a reused response holds only the tags just read. With a count
            // of two, exactly two Tag objects are built from the stream.
            m_tags.Clear();

            for (var i = 0; i < count; i++)
            {
                m_tags.Add(new Tag(reader));
            }
        }
    }
}
