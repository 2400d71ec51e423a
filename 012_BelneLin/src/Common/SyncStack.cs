/*
 * A last-in-first-out stack over a List whose end is the top, with every operation except the
 * SyncRoot getter done inside a LockManager.Lock scope on m_syncRoot.
 */
using GALVETIX.Lock;
using System;
using System.Collections.Generic;

namespace BelneLin.Common
{
	public class SyncStack<T>
	{
		private readonly List<T> m_innerList = new List<T>();

		private readonly object m_syncRoot = new object();

		public object SyncRoot
		{
			get
			{
				return m_syncRoot;
			}
		}

		public Int32 Count
		{
			get
			{
				using (LockManager.Lock(m_syncRoot))
				{
					return m_innerList.Count;
				}
			}
		}

		public void Push(T item)
		{
			using (LockManager.Lock(m_syncRoot))
			{
				m_innerList.Add(item);
			}
		}

		internal void MoveTop(T item)
		{
			using (LockManager.Lock(m_syncRoot))
			{
				// Only the first matching occurrence is removed, so with duplicates an earlier
				// copy stays below. A missing item is simply pushed.
				if (m_innerList.Contains(item))
				{
					m_innerList.Remove(item);
				}

				m_innerList.Add(item);
			}
		}

		public T Pop()
		{
			using (LockManager.Lock(m_syncRoot))
			{
				if (m_innerList.Count == 0)
				{
					// An empty stack throws rather than returning a default value.
					throw new InvalidOperationException();
				}

				var item = m_innerList[m_innerList.Count - 1];
				m_innerList.RemoveAt(m_innerList.Count - 1);
				return item;
			}
		}

		public bool Contains(T item)
		{
			using (LockManager.Lock(m_syncRoot))
			{
				return m_innerList.Contains(item);
			}
		}

		public bool Remove(T item)
		{
			using (LockManager.Lock(m_syncRoot))
			{
				// List.Remove takes the first match from the bottom, not the top copy of a
				// duplicated item.
				return m_innerList.Remove(item);
			}
		}

		public void Clear()
		{
			using (LockManager.Lock(m_syncRoot))
			{
				m_innerList.Clear();
			}
		}
	}
}
