using System;
using System.Collections;
using System.Collections.Generic;

namespace BelneLin.Common
{
    /// <summary>
    /// A List&lt;T&gt; whose every call takes one lock. Enumeration walks a copy taken under the
    /// lock, so the list may change while a caller iterates.
    /// </summary>
    public class SyncList<T> : IList<T>
    {
        private readonly List<T> m_list = new List<T>();

        public object SyncRoot => m_list;

        public int Count { get { lock (m_list) return m_list.Count; } }
        public bool IsReadOnly => false;

        public T this[int index]
        {
            get { lock (m_list) return m_list[index]; }
            set { lock (m_list) m_list[index] = value; }
        }

        public void Add(T item) { lock (m_list) m_list.Add(item); }
        public void AddRange(IEnumerable<T> items) { lock (m_list) m_list.AddRange(items); }
        public void Insert(int index, T item) { lock (m_list) m_list.Insert(index, item); }
        public bool Remove(T item) { lock (m_list) return m_list.Remove(item); }
        public void RemoveAt(int index) { lock (m_list) m_list.RemoveAt(index); }
        public int RemoveAll(Predicate<T> match) { lock (m_list) return m_list.RemoveAll(match); }
        public void Clear() { lock (m_list) m_list.Clear(); }
        public bool Contains(T item) { lock (m_list) return m_list.Contains(item); }
        public int IndexOf(T item) { lock (m_list) return m_list.IndexOf(item); }
        public bool Exists(Predicate<T> match) { lock (m_list) return m_list.Exists(match); }
        public T Find(Predicate<T> match) { lock (m_list) return m_list.Find(match); }
        public List<T> FindAll(Predicate<T> match) { lock (m_list) return m_list.FindAll(match); }
        public T[] ToArray() { lock (m_list) return m_list.ToArray(); }
        public void CopyTo(T[] array, int arrayIndex) { lock (m_list) m_list.CopyTo(array, arrayIndex); }

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)ToArray()).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
