/*
 * Wraps a Dictionary so that each member that reads it runs under a read lock from a
 * ReadWriteLocker and each member that changes it runs under a write lock, with the object
 * returned by LockRead or LockWrite disposed by a using block on return or on an exception. Keys,
 * Values and both enumerators return copies made while the read lock is held, so callers can
 * iterate over them while other threads change the dictionary. IsReadOnly is the one member that
 * reads the dictionary without taking a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVETIX.Lock;

namespace BelneLin.Common
{
    /// <summary>
    /// Безопасный словарь типа "ключ"-"значение" c блокировкой чтения-записи
    /// </summary>
    public class SyncDictionaryRW<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private ReadWriteLocker m_locker;

        public SyncDictionaryRW()
        {
            m_locker = new ReadWriteLocker(this);
        }

        public ReadWriteLocker Locker
        {
            get { return m_locker; }
            // Assigning null does not leave the field empty: a new locker bound to this dictionary
            // takes its place, so every member can call m_locker without a null check.
            set { m_locker = value ?? new ReadWriteLocker(this); }
        }

        /// <summary>
        /// Never handed out directly; each member that touches it goes through m_locker first.
        /// </summary>
        private Dictionary<TKey, TValue> m_internalDictionary = new Dictionary<TKey, TValue>();

        /// <summary>
        /// See <see cref="IDictionary{TKey,TValue}"/>
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            using (m_locker.LockWrite())
            {
                // Throws on a duplicate key, as Dictionary.Add does; the exception leaves the
                // using block, which still disposes the write lock.
                m_internalDictionary.Add(key, value);
            }
        }

        /// <summary>
        /// See <see cref="IDictionary{TKey,TValue}"/>
        /// </summary>
        public bool ContainsKey(TKey key)
        {
            using (m_locker.LockRead())
            {
                return m_internalDictionary.ContainsKey(key);
            }
        }

        /// <summary>
        /// See <see cref="IDictionary{TKey,TValue}"/>
        /// </summary>
        public ICollection<TKey> Keys
        {
            get
            {
                using (m_locker.LockRead())
                {
                    // Copied under the read lock, so the returned list is a snapshot: later Add or
                    // Remove calls do not change it, and changing it does not change the
                    // dictionary.
                    return new List<TKey>(m_internalDictionary.Keys);
                }
            }
        }

        /// <summary>
        /// See <see cref="IDictionary{TKey,TValue}"/>
        /// </summary>
        public bool Remove(TKey key)
        {
            using (m_locker.LockWrite())
            {
                return m_internalDictionary.Remove(key);
            }
        }

        /// <summary>
        /// See <see cref="IDictionary{TKey,TValue}"/>
        /// </summary>
        public bool TryGetValue(TKey key, out TValue value)
        {
            using (m_locker.LockRead())
            {
                // On a missing key, value gets default(TValue) and false is returned.
                return m_internalDictionary.TryGetValue(key, out value);
            }
        }

        /// <summary>
        /// See <see cref="IDictionary{TKey,TValue}"/>
        /// </summary>
        public ICollection<TValue> Values
        {
            get
            {
                using (m_locker.LockRead())
                {
                    return new List<TValue>(m_internalDictionary.Values);
                }
            }
        }

        /// <summary>
        /// See <see cref="IDictionary{TKey,TValue}"/>
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                using (m_locker.LockRead())
                {
                    // A missing key throws KeyNotFoundException from the inner dictionary; the
                    // using block still disposes the read lock.
                    return m_internalDictionary[key];
                }
            }
            set
            {
                using (m_locker.LockWrite())
                {
                    // The setter adds or overwrites, so unlike Add it does not throw on an
                    // existing key.
                    m_internalDictionary[key] = value;
                }
            }
        }

        /// <summary>
        /// See <see cref="IDictionary{TKey,TValue}"/>
        /// </summary>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            using (m_locker.LockWrite())
            {
                m_internalDictionary.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// See <see cref="IDictionary{TKey,TValue}"/>
        /// </summary>
        public void Clear()
        {
            using (m_locker.LockWrite())
            {
                m_internalDictionary.Clear();
            }
        }

        /// <summary>
        /// See <see cref="IDictionary{TKey,TValue}"/>
        /// </summary>
        bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item)
        {
            using (m_locker.LockRead())
            {
                // Contains through the collection interface matches both key and value, so a pair
                // with an existing key but another value gives false.
                return ((ICollection<KeyValuePair<TKey, TValue>>)m_internalDictionary).Contains(item);
            }
        }

        /// <summary>
        /// See <see cref="IDictionary{TKey,TValue}"/>
        /// </summary>
        void ICollection<KeyValuePair<TKey, TValue>>.CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            using (m_locker.LockRead())
            {
                ((ICollection<KeyValuePair<TKey, TValue>>)m_internalDictionary).CopyTo(array, arrayIndex);
            }
        }

        /// <summary>
        /// See <see cref="IDictionary{TKey,TValue}"/>
        /// </summary>
        public int Count
        {
            get
            {
                using (m_locker.LockRead())
                {
                    return m_internalDictionary.Count;
                }
            }
        }

        /// <summary>
        /// See <see cref="IDictionary{TKey,TValue}"/>
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                // No lock is taken here because the inner Dictionary always reports false,
                // whatever it holds.
                return ((ICollection<KeyValuePair<TKey, TValue>>)m_internalDictionary).IsReadOnly;
            }
        }

        /// <summary>
        /// See <see cref="IDictionary{TKey,TValue}"/>
        /// </summary>
        bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
        {
            using (m_locker.LockWrite())
            {
                // Removes the entry only when both the key and the value match.
                return ((ICollection<KeyValuePair<TKey, TValue>>)m_internalDictionary).Remove(item);
            }
        }

        /// <summary>
        /// See <see cref="IDictionary{TKey,TValue}"/>
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            using (m_locker.LockRead())
            {
                // ToArray copies the pairs while the read lock is held, so the enumerator walks a
                // snapshot: with 3 entries it yields those 3 even if another thread clears the
                // dictionary during the loop.
                return m_internalDictionary.ToArray().AsEnumerable().GetEnumerator();
            }
        }

        /// <summary>
        /// See <see cref="IDictionary{TKey,TValue}"/>
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            using (m_locker.LockRead())
            {
                // Same snapshot as the generic enumerator, walked as a plain array of KeyValuePair
                // items.
                return m_internalDictionary.ToArray().GetEnumerator();
            }
        }
    }
}
