/*
 * Base for event actions that target recipients grouped by object type. Its sealed serialize and
 * deserialize write a version byte, the recipient map and the sender-as-recipient flag, then call
 * serializeEx or deserializeEx so a subclass appends its own fields. The version that was read is
 * passed on so the subclass can branch on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelneLin.Common;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    public abstract class EventActionRecipients : EventAction
    {       
        private Dictionary<ObjectType, List<Int32>> m_recipients = new Dictionary<ObjectType, List<Int32>>();

        protected abstract void serializeEx(BinaryWriter writer);

        protected abstract void deserializeEx(BinaryReader reader, Byte version);

        public Boolean SenderAsRecipient { get; set; }
        
        public void SetRecipients(ObjectType objType, List<Int32> ids)
        {
            // Stores the given list itself, not a copy, and replaces any list already held for
            // that type.
            m_recipients[objType] = ids;
        }

        public List<Int32> GetRecipients(ObjectType objType)
        {
            if (m_recipients.TryGetValue(objType, out List<Int32> value)) return value;
            // A missing type yields a fresh empty list that is not stored, so adding to it changes
            // nothing held here.
            return new List<Int32>();
        }

        public void ClearRecipients() => m_recipients.Clear();

        private const Byte C_VERSION = 1;

        protected sealed override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            // The map count and each key are narrowed to one byte, matching the ReadByte calls in
            // deserialize.
            writer.Write((Byte)m_recipients.Count);
            foreach (var entry in m_recipients)
            {
                writer.Write((Byte)entry.Key);
                entry.Value.Serialize(writer);
            }
            writer.Write(SenderAsRecipient);
            serializeEx(writer);
        }

        protected sealed override void deserialize(BinaryReader reader)
        {
            var version = reader.ReadByte();
            m_recipients.Clear();
            var count = reader.ReadByte();
            for (var i = 0; i < count; ++i)
            {
                var objType = (ObjectType)reader.ReadByte();
                var list = new List<Int32>();
                list.Deserialize(reader);
                m_recipients[objType] = list;
            }
            SenderAsRecipient = reader.ReadBoolean();
            deserializeEx(reader, version);
        }
    }
}
