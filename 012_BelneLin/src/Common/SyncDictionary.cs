/*
 * A dictionary that wraps a private Dictionary, with every member except IsReadOnly and the
 * SyncRoot accessors running inside a LockManager.Lock scope on m_syncRoot. Keys, Values and both
 * enumerators return copies made inside the scope, so callers iterate a snapshot that later
 * changes do not touch. RemoveAll deletes entries by a predicate on their values in one locked
 * pass. Errors come straight from the inner Dictionary, such as a duplicate key on Add or a
 * missing key on the indexer getter.
 */
using GALVETIX.Lock;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BelneLin.Common
{
	public class SyncDictionary<TKey, TValue> : IDictionary<TKey, TValue>
	{
		private readonly Dictionary<TKey, TValue> m_internalDictionary = new Dictionary<TKey, TValue>();

		private object m_syncRoot = new object();

		/// <summary>
		/// Replacing SyncRoot changes the object that later calls lock on, and a call already
		/// holding the old object does not exclude calls made with the new one.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return m_syncRoot;
			}

			set
			{
				m_syncRoot = value;
			}
		}

		#region Члены IDictionary<TKey,TValue>

		public void Add(TKey key, TValue value)
		{
			using (LockManager.Lock(m_syncRoot))
				m_internalDictionary.Add(key, value);
		}

		public bool ContainsKey(TKey key)
		{
			using (LockManager.Lock(m_syncRoot))
				return m_internalDictionary.ContainsKey(key);
		}

		public ICollection<TKey> Keys
		{
			get
			{
				using (LockManager.Lock(m_syncRoot))
					return new List<TKey>(m_internalDictionary.Keys);
			}
		}

		public bool Remove(TKey key)
		{
			using (LockManager.Lock(m_syncRoot))
				return m_internalDictionary.Remove(key);
		}

		public bool RemoveAll(System.Predicate<TValue> match)
		{
			bool returnValue = false;

			using (LockManager.Lock(m_syncRoot))
			{
				// ToList copies the pairs first, so Remove below changes the dictionary while the
				// loop walks the copy. The match predicate is called while the scope is held.
				foreach (var kv in m_internalDictionary.ToList())
				{
					if (match(kv.Value))
					{
						// The |= operator keeps the result true once any key has been removed, and
						// with no match or an empty dictionary it stays false.
						returnValue |= m_internalDictionary.Remove(kv.Key);
					}
				}
			}

			return returnValue;
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			using (LockManager.Lock(m_syncRoot))
				return m_internalDictionary.TryGetValue(key, out value);
		}

		public ICollection<TValue> Values
		{
			get
			{
				using (LockManager.Lock(m_syncRoot))
					return new List<TValue>(m_internalDictionary.Values);
			}
		}

		public TValue this[TKey key]
		{
			get
			{
				using (LockManager.Lock(m_syncRoot))
					return m_internalDictionary[key];
			}
			set
			{
				using (LockManager.Lock(m_syncRoot))
					m_internalDictionary[key] = value;
			}
		}

		#endregion Члены IDictionary<TKey,TValue>

		#region Члены ICollection<KeyValuePair<TKey,TValue>>

		public void Add(KeyValuePair<TKey, TValue> item)
		{
			using (LockManager.Lock(m_syncRoot))
				m_internalDictionary.Add(item.Key, item.Value);
		}

		public void Clear()
		{
			using (LockManager.Lock(m_syncRoot))
				m_internalDictionary.Clear();
		}

		bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item)
		{
			using (LockManager.Lock(m_syncRoot))
				return ((IDictionary<TKey, TValue>)m_internalDictionary).Contains(item);
		}

		void ICollection<KeyValuePair<TKey, TValue>>.CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
		{
			using (LockManager.Lock(m_syncRoot))
				((IDictionary<TKey, TValue>)m_internalDictionary).CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get
			{
				using (LockManager.Lock(m_syncRoot))
					return m_internalDictionary.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				// This is not locked, and because the inner Dictionary is always writable it reads
				// false.
				return ((IDictionary<TKey, TValue>)m_internalDictionary).IsReadOnly;
			}
		}

		bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
		{
			using (LockManager.Lock(m_syncRoot))
				return ((IDictionary<TKey, TValue>)m_internalDictionary).Remove(item);
		}

		#endregion Члены ICollection<KeyValuePair<TKey,TValue>>

		#region Члены IEnumerable<KeyValuePair<TKey,TValue>>

		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			using (LockManager.Lock(m_syncRoot))
			{
				var list = new List<KeyValuePair<TKey, TValue>>(m_internalDictionary);
				// The lock scope ends when this method returns, before the caller starts iterating
				// the copied list.
				return list.GetEnumerator();
			}
		}

		#endregion Члены IEnumerable<KeyValuePair<TKey,TValue>>

		#region Члены IEnumerable

		IEnumerator IEnumerable.GetEnumerator()
		{
			using (LockManager.Lock(m_syncRoot))
			{
				var list = new List<KeyValuePair<TKey, TValue>>(m_internalDictionary);
				return list.GetEnumerator();
			}
		}

		#endregion Члены IEnumerable
	}
}
