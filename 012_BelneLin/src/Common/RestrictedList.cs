/*
 * A list capped at MaxSize that evicts its oldest items. Add removes from the front until there is
 * room, then appends, so insertion order is kept and the newest items survive.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BelneLin.Common
{
	public class RestrictedList<T> : IEnumerable<T>
	{
		private readonly List<T> m_innerList;
		private int m_maxSize;

		/// <summary>
		/// A negative maxSize makes the List capacity argument throw ArgumentOutOfRangeException.
		/// </summary>
		public RestrictedList(int maxSize)
		{
			m_maxSize = maxSize;
			m_innerList = new List<T>(maxSize);
		}

		public int MaxSize
		{
			get
			{
				return m_maxSize;
			}

			// Lowering MaxSize does not trim existing items; the next Add evicts the oldest items
			// until the list fits again.
			set
			{
				m_maxSize = value;
			}
		}

		public int Count
		{
			get
			{
				return m_innerList.Count;
			}
		}

		public void Add(T value)
		{
			// The Count > 0 test stops the loop once the list is empty, so a MaxSize of zero or
			// less still keeps one item. With MaxSize 3 and [a,b,c], Add(d) removes a, giving
			// [b,c,d].
			while (m_innerList.Count > 0 && m_innerList.Count >= m_maxSize)
			{
				m_innerList.RemoveAt(0);
			}

			m_innerList.Add(value);
		}

		public void Remove(T value)
		{
			m_innerList.Remove(value);
		}

		public void RemoveAt(Int32 index)
		{
			m_innerList.RemoveAt(index);
		}

		public void Clear()
		{
			m_innerList.Clear();
		}

		public T this[Int32 index]
		{
			get
			{
				return m_innerList[index];
			}

			set
			{
				m_innerList[index] = value;
			}
		}

		public IEnumerator<T> GetEnumerator()
		{
			return m_innerList.GetEnumerator();
		}

		#region Члены IEnumerable

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_innerList.GetEnumerator();
		}

		#endregion Члены IEnumerable
	}
}
