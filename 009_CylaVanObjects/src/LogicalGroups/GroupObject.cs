/*
 * Identifies another object by its integer ID plus its object type. Both are serialized as two
 * Int32 values, ID first, and the pair is also what equality and hashing use.
 */
using BelneLin.Common;
using System;
using System.IO;

namespace CylaVan.Objects.LogicalGroups
{
    public class GroupObject : ObjectBase
    {
        private ObjectType m_targetType;

        public GroupObject(BinaryReader reader)
        {
            this.Deserialize(reader);
        }

        public GroupObject(int id, ObjectType objectId)
        {
            this.ID = id;
            m_targetType = objectId;
        }

        /// <summary>
        /// Copies the ID and the source's own ObjectType, so the entry records that object's kind
        /// rather than GroupObject.
        /// </summary>
        public GroupObject(ObjectBase obj) : this(obj.ID, obj.ObjectType) { }

        public ObjectType TargetType => m_targetType;

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(this.ID);
            writer.Write((Int32)m_targetType);
        }
        public override void Deserialize(BinaryReader reader)
        {
            this.ID = reader.ReadInt32();
            m_targetType = (ObjectType)reader.ReadInt32();
        }

        protected override bool EqualsByFields(IObjectBase<int> other)
        {
            return ID == ((GroupObject)other).ID
                && TargetType == ((GroupObject)other).TargetType;
        }
        public override int GetHashCode()
        {
            // The type goes into the high byte and the ID is OR'd into the low bits. For example,
            // type 3 with ID 5 gives 50331653.
            return ((int)m_targetType << 24) | ID;
        }

        public override ObjectType ObjectType => ObjectType.GroupObject;
    }
}
