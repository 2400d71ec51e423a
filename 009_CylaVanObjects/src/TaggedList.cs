using System;
using System.Collections.Generic;
namespace CylaVan.Objects
{
	/// <summary>
	/// List that keeps a tag for each distinct item and counts how many times the item is present,
	/// so the tag survives until the last copy is removed.
	/// </summary>
	public class TaggedList<T, Tag> : List<T>
	{
		class Ref<A>
		{
			public A Data
			{
				get;
				set;
			}

			public Ref(A data)
			{
				Data = data;
			}
		}

		/// <summary>
		/// Ref wrappers let the count and tag be changed in place, since Tuple items are read-only.
		/// </summary>
		Dictionary<T, Tuple<Ref<int>, Ref<Tag>>> m_tags = 
			new Dictionary<T, Tuple<Ref<int>, Ref<Tag>>>();

		public void Add(T item, Tag tag = default(Tag))
		{
			base.Add(item);
			AddTag(item, tag);
			tagsUpdated();
		}

		public void AddRange(IEnumerable<T> collection, IDictionary<T,Tag> tags = null)
		{
			foreach (var i in collection)
			{
				// When a tags dictionary is given, every item must be a key in it or the indexer
				// throws KeyNotFoundException.
				Add(i, tags != null ? tags[i] : default(Tag));
			}
			tagsUpdated();
		}

		public void Insert(int index, T item, Tag tag = default(Tag))
		{
			AddTag(item, tag);
			base.Insert(index, item);
			tagsUpdated();
		}

		public void Clear()
		{
			m_tags.Clear();
			base.Clear();
			tagsUpdated();
		}

		public bool Remove(T item)
		{
			RemoveTag(item);
			var result = base.Remove(item);
			tagsUpdated();
			return result;
		}

		public void RemoveAt(int index)
		{
			var item = this[index];
			RemoveTag(item);
			base.RemoveAt(index);
			tagsUpdated();
		}

		public int RemoveAll(Predicate<T> match)
		{
			// Counts are decremented before base.RemoveAll, as the items can no longer be found
			// once they are removed.
			foreach (var item in this)
			{
				if (match(item))
				RemoveTag(item);
			}
			var removed = base.RemoveAll(match);
			tagsUpdated();
			return removed;
		}

		/// <summary>
		/// Removes a range of elements from the <see cref="T:System.Collections.Generic.List`1"/>.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range of elements to remove.</param><param name="count">The number of elements to remove.</param><exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is less than 0.-or-<paramref name="count"/> is less than 0.</exception><exception cref="T:System.ArgumentException"><paramref name="index"/> and <paramref name="count"/> do not denote a valid range of elements in the <see cref="T:System.Collections.Generic.List`1"/>.</exception><filterpriority>2</filterpriority>
		public void RemoveRange(int index, int count)
		{
			// Tags are released before the range is removed; an invalid range throws here through
			// the indexer, before anything is removed.
			for (var i = index; i < index + count; i++)
			{
				var item = this[i];
				RemoveTag(item);
			}

			base.RemoveRange(index, count);
			tagsUpdated();
		}

		public void SetTag(T item, Tag tag)
		{
			AddTag(item, tag);
			tagsUpdated();
		}

		public Tag GetTag(T item)
		{
			// Throws KeyNotFoundException for an item that was never added.
			return m_tags[item].Item2.Data;
		}

		public Tag GetTag(int index)
		{
			var item = this[index];
			return GetTag(item);
		}

		private void AddTag(T item, Tag tag)
		{
			if (m_tags.ContainsKey(item))
			{
				// A duplicate item overwrites the shared tag for all of its copies and raises the
				// count by one.
				m_tags[item].Item2.Data = tag;
				m_tags[item].Item1.Data++;
			}
			else
			{
				m_tags.Add(item, new Tuple<Ref<int>,Ref<Tag>>(new Ref<int>(1), new Ref<Tag>(tag)));
			}
		}

		private void RemoveTag(T item)
		{
			if (m_tags.ContainsKey(item))
			{
				m_tags[item].Item1.Data--;
				// The entry goes only when the count reaches zero, for example after two Adds and
				// two Removes of the same item.
				if (m_tags[item].Item1.Data <= 0)
				{
					m_tags.Remove(item);
				}
			}
		}

		protected virtual void tagsUpdated()
		{
		}
	}
}
