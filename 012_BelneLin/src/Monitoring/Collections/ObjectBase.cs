/*
 * Base for monitored objects that have an ID, a name and a description. These objects serialize
 * those three fields, order by name, test equality by ID and raise a change event. Update copies
 * another object of the same type by serializing it into memory and deserializing into this one.
 * The copy is bracketed by BeginUpdate and EndUpdate, so listeners get a single notification when
 * the outermost EndUpdate runs. Notification is also withheld while the owning collection is in
 * bulk-change mode. The owning collection sets and clears the Collection back-reference.
 */
using GALVETIX.Lock;
using BelneLin.Common;
using System;
using System.IO;

namespace BelneLin.Monitoring.Collections
{
    public abstract class ObjectBase : ISerializableObject, IComparable, IComparable<ObjectBase>, IEquatable<ObjectBase>
    {
        public abstract ObjectTypeWatch ObjectType { get; }

        #region Members

        private ulong m_id = 0;
        public virtual ulong ID { get { return m_id; } set { m_id = value; } }

        private string m_name = string.Empty;
        public virtual string Name { get { return m_name; } set { m_name = value; } }

        private string m_description = string.Empty;
        public virtual string Description { get { return m_description; } set { m_description = value; } }

        private IObjectCollectionBase m_collection = null;
        /// <summary>
        /// The setter is internal: the owning collection assigns itself on insert and clears it on
        /// removal, and OnObjectChanged reads it to check bulk mode.
        /// </summary>
        public IObjectCollectionBase Collection { get { return m_collection; } internal set { m_collection = value; } }

        #endregion Members

        #region ISerializableObject Members

        public virtual void Serialize(BinaryWriter writer)
        {
            // Field order here (ID, Name, Description) must match Deserialize and any subclass
            // override that extends both.
            using (LockManager.Lock(this))
            {
                writer.Write(ID);
                writer.Write(Name);
                writer.Write(Description);
            }
        }

        public virtual void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                ID = reader.ReadUInt64();
                Name = reader.ReadString();
                Description = reader.ReadString();
            }
        }

        /// <summary>
        /// Throws InvalidCastException when the object types differ. Serialize and Deserialize are
        /// virtual, so a subclass that writes more fields copies them as well, provided both
        /// overrides agree on order.
        /// </summary>
        public virtual void Update(ObjectBase source)
        {
            if (ObjectType != source.ObjectType)
                throw new InvalidCastException();

            BeginUpdate();
            try
            {
                MemoryStream ms = new MemoryStream();
                BinaryWriter w = new BinaryWriter(ms);
                source.Serialize(w);

                // Rewinds so Deserialize starts at the beginning of what was just written.
                ms.Seek(0, SeekOrigin.Begin);

                BinaryReader r = new BinaryReader(ms);
                Deserialize(r);
            }
            finally
            {
                // Runs even if deserialization throws, so the nesting count is restored; at the
                // outermost level OnObjectChanged then runs.
                EndUpdate();
            }
        }

        #endregion ISerializableObject Members

        #region Compare Members

        /// <summary>
        /// The default ordering is by Name using string.CompareTo, which is culture-sensitive.
        /// </summary>
        protected virtual int CompareByFields(ObjectBase other)
        {
            return Name.CompareTo(other.Name);
        }

        /// <summary>
        /// The default equality is by ID alone, which agrees with GetHashCode; two distinct objects
        /// that both still have ID 0 compare equal.
        /// </summary>
        protected virtual bool EqualsByFields(ObjectBase other)
        {
            return ID == other.ID;
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return (obj is ObjectBase) && Equals((ObjectBase)obj);
        }

        #region IComparable Members

        /// <summary>
        /// Any argument that is not an ObjectBase, including null, gives -1.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is ObjectBase)
            {
                return CompareTo((ObjectBase)obj);
            }

            return -1;
        }

        #endregion IComparable Members

        #region IComparable<ObjectBase> Members

        /// <summary>
        /// Null or a different runtime type returns -1 in either direction; only pairs of the same
        /// type reach CompareByFields.
        /// </summary>
        public int CompareTo(ObjectBase other)
        {
            if (other == null)
                return -1;

            if (GetType() != other.GetType())
                return -1;

            return CompareByFields(other);
        }

        #endregion IComparable<ObjectBase> Members

        #region IEquatable<ObjectBase> Members

        /// <summary>
        /// The runtime types must match exactly, so a subclass instance never equals a base-typed
        /// object with the same ID.
        /// </summary>
        public bool Equals(ObjectBase other)
        {
            if (other == null)
                return false;

            if (other.GetType() != GetType())
                return false;

            return EqualsByFields(other);
        }

        #endregion IEquatable<ObjectBase> Members

        #endregion Compare Members

        #region Events

        private EventHandler e_objectChanged;
        public event EventHandler ObjectChanged { add { e_objectChanged += value; } remove { e_objectChanged -= value; } }

        /// <summary>
        /// Withheld while any BeginUpdate is open or while the owning collection is in bulk mode;
        /// in bulk mode the collection's closing MuchChanges event stands for the change.
        /// </summary>
        protected virtual void OnObjectChanged()
        {
            if (m_lockCount > 0)
                return;

            if (m_collection != null && m_collection.MuchChangesMode)
                return;

            if (e_objectChanged != null)
                e_objectChanged(this, EventArgs.Empty);
        }

        #endregion Events

        #region Locking

        /// <summary>
        /// Nesting depth of BeginUpdate calls; pair each call with EndUpdate.
        /// </summary>
        private int m_lockCount;
        public virtual void BeginUpdate()
        {
            m_lockCount++;
        }

        public virtual void EndUpdate()
        {
            // Extra EndUpdate calls at depth 0 are ignored, so the count never goes negative.
            // Example: Begin, Begin, End, End raises one notification, on the second End.
            if (m_lockCount > 0)
            {
                m_lockCount--;

                if (m_lockCount == 0)
                    OnObjectChanged();
            }
        }

        public bool Locked
        {
            get
            {
                return m_lockCount > 0;
            }
        }

        #endregion Locking
    }
}
