using System;
using System.Collections;
using System.Collections.Generic;

namespace BelneLin.Common
{
    /// <summary>
    /// A HashSet that calls added for each item that enters it and removed for each item that
    /// leaves it (Clear included). Set operations that change the set go item by item.
    /// </summary>
    public class EventHashSet<T> : ISet<T>
    {
        private readonly HashSet<T> m_set = new HashSet<T>();
        private readonly Action<T> m_added;
        private readonly Action<T> m_removed;

        public EventHashSet(Action<T> added, Action<T> removed)
        {
            m_added = added;
            m_removed = removed;
        }

        public int Count => m_set.Count;
        public bool IsReadOnly => false;

        public bool Add(T item)
        {
            if (!m_set.Add(item)) return false;
            m_added?.Invoke(item);
            return true;
        }

        void ICollection<T>.Add(T item) => Add(item);

        public bool Remove(T item)
        {
            if (!m_set.Remove(item)) return false;
            m_removed?.Invoke(item);
            return true;
        }

        public void Clear()
        {
            T[] items = new T[m_set.Count];
            m_set.CopyTo(items);
            foreach (T item in items) Remove(item);
        }

        public void UnionWith(IEnumerable<T> other)
        {
            foreach (T item in other) Add(item);
        }

        public void ExceptWith(IEnumerable<T> other)
        {
            foreach (T item in other) Remove(item);
        }

        public void IntersectWith(IEnumerable<T> other)
        {
            HashSet<T> keep = new HashSet<T>(other);
            foreach (T item in new List<T>(m_set))
                if (!keep.Contains(item)) Remove(item);
        }

        public void SymmetricExceptWith(IEnumerable<T> other)
        {
            foreach (T item in new HashSet<T>(other))
                if (!Remove(item)) Add(item);
        }

        public bool Contains(T item) => m_set.Contains(item);
        public bool IsSubsetOf(IEnumerable<T> other) => m_set.IsSubsetOf(other);
        public bool IsSupersetOf(IEnumerable<T> other) => m_set.IsSupersetOf(other);
        public bool IsProperSupersetOf(IEnumerable<T> other) => m_set.IsProperSupersetOf(other);
        public bool IsProperSubsetOf(IEnumerable<T> other) => m_set.IsProperSubsetOf(other);
        public bool Overlaps(IEnumerable<T> other) => m_set.Overlaps(other);
        public bool SetEquals(IEnumerable<T> other) => m_set.SetEquals(other);
        public void CopyTo(T[] array, int arrayIndex) => m_set.CopyTo(array, arrayIndex);
        public IEnumerator<T> GetEnumerator() => m_set.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
