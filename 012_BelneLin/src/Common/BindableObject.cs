using System;
using System.IO;

namespace BelneLin.Common
{
    /// <summary>
    /// Base of serializable objects that tell when they change. Changes made between BeginUpdate
    /// and the matching EndUpdate raise Changed once, at the end.
    /// </summary>
    public abstract class BindableObject<T> : ISerializableObject where T : BindableObject<T>
    {
        private int m_updateLevel;

        public abstract ObjectType ObjectType { get; }

        public event EventHandler Changed;

        public abstract void Serialize(BinaryWriter writer);

        public abstract void Deserialize(BinaryReader reader);

        /// <summary>Takes the values of another object of the same kind.</summary>
        public abstract void Update(T obj);

        public void BeginUpdate()
        {
            m_updateLevel++;
        }

        public void EndUpdate()
        {
            if (m_updateLevel == 0) return;
            if (--m_updateLevel == 0)
                OnChanged();
        }

        protected void OnChanged()
        {
            if (m_updateLevel == 0)
                Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
