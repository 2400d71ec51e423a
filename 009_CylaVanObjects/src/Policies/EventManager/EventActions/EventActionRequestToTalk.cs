/*
 * Event action carrying one user group id, stored as a version byte followed by the 4-byte id,
 * five bytes in all.
 */
using System;
using System.IO;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public class EventActionRequestToTalk : EventAction
    {
        private const Byte C_VERSION = 1;

        public EventActionRequestToTalk() { }

        public EventActionRequestToTalk(BinaryReader reader)
            : base()
        {
            Deserialize(reader);
        }

        public override ActionType EventType => ActionType.RequestToTalk;

        private Int32 m_userGroupId;

        public Int32 UserGroupId
        {
            get => m_userGroupId;
            set => m_userGroupId = value;
        }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(m_userGroupId);
        }

        protected override void deserialize(BinaryReader reader)
        {
            reader.ReadByte();
            // Writes the backing field directly; the UserGroupId property is a plain pass-through
            // to it, so the result is the same.
            m_userGroupId = reader.ReadInt32();
        }
    }
}
