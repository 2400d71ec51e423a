/*
 * Carries one collection change as event data: an action plus the affected object, which may be
 * null. It writes itself to a binary stream and reads itself back in a fixed layout.
 */
using BelneLin.Common;
using System;
using System.Diagnostics;
using System.IO;

namespace BelneLin.Monitoring.Collections
{
    public class BindableCollectionEventArgs2<T> : EventArgs, ISerializableObject where T : ObjectBase
    {
        private T m_obj;
        private ChangeAction m_action = ChangeAction.Add;

        public BindableCollectionEventArgs2(T obj, ChangeAction action)
        {
            m_obj = obj;
            m_action = action;
        }

        /// <summary>
        /// Reads the layout that Serialize writes: the action as Int32, a presence flag, then a
        /// type code followed by data the factory consumes. If the factory returns something that
        /// is not a T, the as-cast leaves the object null.
        /// </summary>
        public BindableCollectionEventArgs2(BinaryReader reader, IObjectFactory objectFactory)
        {
            m_action = (ChangeAction)reader.ReadInt32();

            if (reader.ReadBoolean())
            {
                ObjectType otype = (ObjectType)reader.ReadInt32();
                var obj = objectFactory.CreateObject(otype, reader) as T;
                m_obj = obj;
            }
        }

        public T ChangedObject
        {
            get { return m_obj; }
        }

        public ChangeAction Action
        {
            get { return m_action; }
        }

        #region ISerializableObject Members

        public virtual void Serialize(BinaryWriter writer)
        {
            writer.Write((int)m_action);

            // The flag lets a null object, as in MuchChanges notifications, round-trip.
            writer.Write(m_obj != null);
            if (m_obj != null)
            {
                writer.Write((int)m_obj.ObjectType);
                m_obj.Serialize(writer);
            }
        }

        /// <summary>
        /// Reading happens only through the reader constructor, and this override always throws.
        /// </summary>
        public virtual void Deserialize(BinaryReader reader)
        {
            Debug.Assert(false);
            throw new NotSupportedException();
        }

        #endregion
    }
}
