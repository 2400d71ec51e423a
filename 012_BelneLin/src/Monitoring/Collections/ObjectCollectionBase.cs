/*
 * Holds a list of monitored objects, an ID index kept in step with it, an optional size cap and
 * change events. Inserts, removals, replacements and clears go through the Collection<T>
 * overrides. Those overrides update the index, subscribe or unsubscribe each item's ObjectChanged,
 * and raise CollectionChanged unless bulk-change mode is on; inserts, removals and clears also set
 * or clear the item's Collection reference. Item changes are forwarded as ItemChanged events.
 * BeginMuchChanges and EndMuchChanges nest, and ending the outermost one raises a single
 * MuchChanges event with a null object.
 */
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Exceptions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BelneLin.Monitoring.Collections
{
    public class ObjectCollectionBase<T> : Collection<T>, IObjectCollectionBase, IEnumerable<ObjectBase> where T : ObjectBase
    {
        /// <summary>
        /// Size of collection. 0 - unlimited
        /// </summary>
        private int m_limitCount = 0;
        /// <summary>
        /// Maximum number of items, where 0 means no cap. Changing the value does not trim existing
        /// items; the cap is applied only on the next insert.
        /// </summary>
        public int LimitCount { get { return m_limitCount; } set { m_limitCount = value; } }

        /// <summary>
        /// Maps ID to item for FindById. Two items sharing an ID leave only the later one indexed,
        /// and removing either of them removes the key.
        /// </summary>
        private Dictionary<ulong, T> m_index = new Dictionary<ulong, T>();
        private EventHandler<BindableCollectionEventArgs2<T>> e_collectionChanged;

        public ObjectCollectionBase(int limitCount)
        {
            m_limitCount = limitCount;
        }

        /// <summary>
        /// Nesting depth of BeginMuchChanges calls; any value above zero suppresses the
        /// collection's own Add, Remove and clear events.
        /// </summary>
        private int m_muchChangesCount = 0;
        public bool MuchChangesMode
        {
            get { return m_muchChangesCount > 0; }
        }

        public ObjectCollectionBase()
        {
        }

        /// <summary>
        /// base.Add still dispatches to the InsertItem override, so each item is indexed, linked
        /// and subscribed; no handlers are attached yet, so the Add events reach no one.
        /// </summary>
        public ObjectCollectionBase(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                base.Add(item);
            }
        }

        #region Overrided

        protected override void ClearItems()
        {
            using (LockManager.Lock(this))
            {
                // The list is emptied first, but the index still holds every former item, so the
                // loop detaches them through it.
                base.ClearItems();

                bool asChanged = false;

                foreach (var obj in m_index)
                {
                    obj.Value.ObjectChanged -= item_ObjectChanged;
                    obj.Value.Collection = null;
                    asChanged = true;
                }
                m_index.Clear();

                // One MuchChanges event with a null object replaces per-item Remove events. It is
                // raised only if something was removed and never in bulk mode.
                if (asChanged && m_muchChangesCount <= 0)
                    OnCollectionChanged(new BindableCollectionEventArgs2<T>(null, ChangeAction.MuchChanges));
            }
        }

        protected override void InsertItem(int index, T item)
        {
            using (LockManager.Lock(this))
            {
                // An index beyond the end is clamped to Count, so the item is appended.
                if (index > Count) index = Count;

                base.InsertItem(index, item);
                m_index[item.ID] = item;
                item.Collection = this;

                item.ObjectChanged += item_ObjectChanged;

                // When the cap is exceeded, one item is evicted from the end opposite the insert:
                // an insert at the front drops the last item, and any other position drops the
                // first. Example: with cap 3 and items [a,b,c], Add(d) gives [a,b,c,d] and then
                // evicts index 0, leaving [b,c,d]. The eviction raises no Remove event.
                if (m_limitCount != 0 && Count > m_limitCount)
                {
                    int i;
                    if (index == 0) i = Count - 1;
                    else i = 0;

                    T evicted = base[i];
                    evicted.ObjectChanged -= item_ObjectChanged;
                    base.RemoveItem(i);
                    m_index.Remove(evicted.ID);
                    evicted.Collection = null;
                }

                // The Add event reports the inserted item even when another item was evicted.
                if (m_muchChangesCount <= 0)
                    OnCollectionChanged(new BindableCollectionEventArgs2<T>(item, ChangeAction.Add));
            }
        }

        protected override void RemoveItem(int index)
        {
            using (LockManager.Lock(this))
            {
                T obj = base[index];

                base.RemoveItem(index);
                m_index.Remove(obj.ID);
                obj.Collection = null;

                obj.ObjectChanged -= item_ObjectChanged;

                if (m_muchChangesCount <= 0)
                    OnCollectionChanged(new BindableCollectionEventArgs2<T>(obj, ChangeAction.Remove));
            }
        }

        /// <summary>
        /// A replacement updates the index and event subscriptions and is reported as an Add of the
        /// new item; no Remove event is raised for the old one.
        /// </summary>
        protected override void SetItem(int index, T item)
        {
            using (LockManager.Lock(this))
            {
                T oldObj = base[index];
                m_index.Remove(oldObj.ID);
                oldObj.ObjectChanged -= item_ObjectChanged;

                item.ObjectChanged += item_ObjectChanged;
                base.SetItem(index, item);
                m_index[item.ID] = item;

                if (m_muchChangesCount <= 0)
                    OnCollectionChanged(new BindableCollectionEventArgs2<T>(item, ChangeAction.Add));
            }
        }

        #endregion Overrided

        /// <summary>
        /// Finds the stored item with the same ID and copies the given item's data into it through
        /// ObjectBase.Update, so the stored instance keeps its identity and subscriptions. The
        /// resulting ObjectChanged surfaces as an ItemChanged event. Throws ObjectNotFoundException
        /// for an unknown ID.
        /// </summary>
        public virtual void Update(T item)
        {
            using (LockManager.Lock(this))
            {
                T t = FindById(item.ID);
                if (t == null)
                    throw new ObjectNotFoundException();

                t.Update(item);
            }
        }

        /// <summary>
        /// Rebuilds the index from the list; needed after IDs change in place, because the index is
        /// keyed by each item's ID at insert time.
        /// </summary>
        public void RefreshIndexes()
        {
            m_index.Clear();
            foreach (T o in this)
            {
                m_index[o.ID] = o;
            }
        }

        /// <summary>
        /// Returns null rather than throwing for an unknown ID.
        /// </summary>
        public T FindById(ulong id)
        {
            using (LockManager.Lock(this))
            {
                if (m_index.TryGetValue(id, out T o))
                {
                    return o;
                }

                return null;
            }
        }

        /// <summary>
        /// Returns a new list taken under the lock, so callers can iterate it while the collection
        /// changes.
        /// </summary>
        public List<T> Export()
        {
            using (LockManager.Lock(this))
            {
                List<T> lst = new List<T>();
                lst.AddRange(this);
                return lst;
            }
        }

        #region List Members

        /// <summary>
        /// A linear scan, unlike FindById; the predicate runs while the lock is held.
        /// </summary>
        public bool Exists(Predicate<T> predicate)
        {
            using (LockManager.Lock(this))
            {
                foreach (T item in this)
                {
                    // ReSharper disable once PossibleMultipleEnumeration
                    if (predicate(item))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the first match in list order, or null.
        /// </summary>
        public T Find(Predicate<T> predicate)
        {
            using (LockManager.Lock(this))
            {
                foreach (T item in this)
                {
                    // ReSharper disable once PossibleMultipleEnumeration
                    if (predicate(item))
                        return item;
                }
                return null;
            }
        }

        public List<T> FindAll(Predicate<T> predicate)
        {
            using (LockManager.Lock(this))
            {
                List<T> result = new List<T>();

                foreach (T item in this)
                {
                    // ReSharper disable once PossibleMultipleEnumeration
                    if (predicate(item))
                        result.Add(item);
                }
                return result;
            }
        }

        /// <summary>
        /// Sorts with ObjectBase ordering, by Name unless overridden, then rebuilds the list
        /// through the base-class methods and bypasses the overrides. The index, item links and
        /// subscriptions stay as they are, and no CollectionChanged event is raised.
        /// </summary>
        public void Sort()
        {
            using (LockManager.Lock(this))
            {
                List<T> items = new List<T>(this);
                items.Sort();

                base.ClearItems();

                for (int i = 0; i < items.Count; i++)
                {
                    base.InsertItem(i, items[i]);
                }
            }
        }

        /// <summary>
        /// Same as Sort() but uses the caller's comparison; it also raises no event.
        /// </summary>
        public void Sort(Comparison<T> comparision)
        {
            using (LockManager.Lock(this))
            {
                List<T> items = new List<T>(this);
                items.Sort(comparision);

                base.ClearItems();

                for (int i = 0; i < items.Count; i++)
                {
                    base.InsertItem(i, items[i]);
                }
            }
        }

        #endregion List Members

        #region Locking

        /// <summary>
        /// Explicit reader and writer locking for callers that group several operations; each Begin
        /// call must be matched by the corresponding End call.
        /// </summary>
        public void BeginRead()
        {
            LockManager.BeginRead(this);
        }

        public void BeginWrite()
        {
            LockManager.BeginWrite(this);
        }

        public void EndRead()
        {
            LockManager.EndRead(this);
        }

        public void EndWrite()
        {
            LockManager.EndWrite(this);
        }

        #endregion Locking

        #region IEnumerable<ObjectBase> Members

        /// <summary>
        /// Lets the collection be enumerated as ObjectBase through IEnumerable&lt;ObjectBase&gt;.
        /// </summary>
        IEnumerator<ObjectBase> IEnumerable<ObjectBase>.GetEnumerator()
        {
            foreach (ObjectBase obj in this)
            {
                yield return obj;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion IEnumerable<ObjectBase> Members

        #region IObjectCollectionBase Members

        int IObjectCollectionBase.Count
        {
            get { return Count; }
        }

        void IObjectCollectionBase.Clear()
        {
            Clear();
        }

        /// <summary>
        /// The cast throws InvalidCastException when the item is not a T.
        /// </summary>
        void IObjectCollectionBase.Add(ObjectBase item)
        {
            Add((T)item);
        }

        void IObjectCollectionBase.Update(ObjectBase item)
        {
            Update((T)item);
        }

        void IObjectCollectionBase.Remove(ObjectBase item)
        {
            // Removal matches by ObjectBase equality (same runtime type and ID), so a different
            // instance with the same ID removes the stored one.
            Remove((T)item);
        }

        ObjectBase IObjectCollectionBase.FindById(ulong id)
        {
            return FindById(id);
        }

        #endregion IObjectCollectionBase Members

        #region Events

        protected virtual void OnCollectionChanged(BindableCollectionEventArgs2<T> e)
        {
            if (e_collectionChanged != null)
                e_collectionChanged(this, e);
        }

        public event EventHandler<BindableCollectionEventArgs2<T>> CollectionChanged
        {
            add { e_collectionChanged += value; }
            remove { e_collectionChanged -= value; }
        }

        /// <summary>
        /// Forwards regardless of bulk mode, but ObjectBase itself withholds ObjectChanged while
        /// its collection is in bulk mode.
        /// </summary>
        private void item_ObjectChanged(object sender, EventArgs e)
        {
            OnCollectionChanged(new BindableCollectionEventArgs2<T>(sender as T, ChangeAction.ItemChanged));
        }

        #endregion Events

        /// <summary>
        /// Calls nest and must be paired with EndMuchChanges. Example: Begin, Begin, Add, End, End
        /// raises no Add event and raises one MuchChanges event on the last End.
        /// </summary>
        public void BeginMuchChanges()
        {
            m_muchChangesCount++;
        }

        public void EndMuchChanges()
        {
            if (m_muchChangesCount > 0)
            {
                m_muchChangesCount--;
                if (m_muchChangesCount == 0)
                    OnCollectionChanged(new BindableCollectionEventArgs2<T>(null, ChangeAction.MuchChanges));
            }
        }

        /// <summary>
        /// Returns a copy sorted by Name; the collection's own order is unchanged.
        /// </summary>
        public List<T> GetSortedByName()
        {
            using (LockManager.Lock(this))
            {
                List<T> items = new List<T>(this);
                items.Sort((x, y) => x.Name.CompareTo(y.Name));

                return items;
            }
        }
    }
}
