/*
 * Sends a tag to be added or updated, optionally with its logical group ids. A boolean flag on the
 * wire says whether the group list follows. Because of the flag, an empty list sent with the flag
 * set is distinct from no list at all. Which constructor is used decides the flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Tags;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Tags
{
    public class AddUpdateTagRequest : RequestBase
    {
        public Tag Tag { get; set; }

        /// <summary>
        /// Only the constructor that takes a group list sets this to true. The private setter means
        /// that, from outside, only that constructor or Deserialize can change it.
        /// </summary>
        public bool IsLogicalGroupsChanged{ get; private set; }
        /// <summary>
        /// Never null after construction, unless the caller passes a null list to the
        /// three-argument constructor.
        /// </summary>
        public List<Int32> LogicalGroupIds { get; private set; }

        public override CommandEnum Command
        {
            get { return CommandEnum.ReqAddUpdateTag; }
        }

        public AddUpdateTagRequest()
        {
            LogicalGroupIds = new List<int>();
            IsLogicalGroupsChanged = false;
        }

        public AddUpdateTagRequest(Tag tag)
        {
            Tag = tag;
            LogicalGroupIds = new List<int>();
            IsLogicalGroupsChanged = false;
        }

        public AddUpdateTagRequest(Tag tag, List<Int32> logicalGroupIds)
        {
            Tag = tag;
            IsLogicalGroupsChanged = true;
            LogicalGroupIds = logicalGroupIds;
        }

        /// <summary>
        /// The layout is the tag fields, one flag byte, then, when the flag is true, a 32-bit count
        /// followed by each id. For example, groups 4 and 9 add 1 + 4 + 4 + 4 = 13 bytes after the
        /// tag.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            ((ObjectBase<int>)Tag).Serialize(writer);
           
            writer.Write(IsLogicalGroupsChanged);

            if(IsLogicalGroupsChanged)
            {
                writer.Write(LogicalGroupIds.Count);
                foreach (var logicalGroupId in LogicalGroupIds)
                {
                    writer.Write(logicalGroupId);
                }
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            Tag = new Tag(reader);

            IsLogicalGroupsChanged = reader.ReadBoolean();

            // The count and the ids exist in the stream only when the flag was written as true.
            // Reading them in any other case would misread the stream.
            if (IsLogicalGroupsChanged)
            {
                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    // Ids are appended to the list that the constructor created.
                    LogicalGroupIds.Add(reader.ReadInt32());
                }
            }
        }
    }
}
