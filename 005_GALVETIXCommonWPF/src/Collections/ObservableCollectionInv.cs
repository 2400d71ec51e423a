/*
 * A list that takes items only through AddRange, places them at the front and trims the oldest
 * from the end to stay within a fixed limit, raising CollectionChanged itself. Add, Clear and
 * AddRange hide List members rather than override them. Calls made through a List<T> or interface
 * reference therefore reach the base list and raise no events.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace GALVETIX.Common.WPF.Collections
{
    /// <summary>
    /// Коллекция, которая добавляет элементы в начало,
    /// старые сами удаляются, когда превышается размер limit
    /// </summary> 
    public class ObservableCollectionInv<T> : List<T>, INotifyCollectionChanged, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// A ushort, so the limit is at most 65535; with 0, every added item is trimmed away again.
        /// </summary>
        private readonly ushort m_limit;

        public ObservableCollectionInv(ushort limit)
        {
            m_limit = limit;
        }

        public new void Add(T item)
        {
            throw new InvalidOperationException();
        }

        public void AddRange(IEnumerable<T> items)
        {
            // Materialising once keeps a lazy sequence from being enumerated twice.
            T[] result = items as T[] ?? items.ToArray();
            // Reversing puts the last input item first: adding [x, y] to [a] gives [y, x, a].
            List<T> evtArgsItems = result.Reverse().ToList();
            InsertRange(0, evtArgsItems);

            //Для каждого вновь добавл. элемента генерируется свое событие
            foreach (T item in result)
            {
                // Events are raised after the whole batch is inserted, each as an Add at index 0
                // in input order. Applied one by one this rebuilds the final order: x at 0, then y
                // at 0, gives [y, x, a].
                CollectionChanged?.Invoke(this,
                    new NotifyCollectionChangedEventArgs(
                        NotifyCollectionChangedAction.Add,
                        item,
                        0));
            }

            //Дай-ка я тебе старье выкину
            if (Count > m_limit)
            {
                // With limit 2 and [y, x, a], the range from index 2 to the end holds one item, a,
                // which is removed.
                List<T> itemsRemoved = GetRange(m_limit, Count - m_limit);
                RemoveRange(m_limit, Count - m_limit);

                //Для каждого удаленного элемента генерируется свое событие
                foreach (T item in itemsRemoved)
                {
                    // Each removal reports index m_limit, because once the earlier removals are
                    // applied the next stale item has shifted into that position.
                    CollectionChanged?.Invoke(this,
                        new NotifyCollectionChangedEventArgs(
                            NotifyCollectionChangedAction.Remove,
                            item,
                            m_limit));
                }
            }
        }

        public new void Clear()
        {
            base.Clear();
            // Clear reports a Reset, which carries no item list.
            OnReset();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private void OnReset()
        {
            CollectionChanged?.Invoke(this,
                new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void OnAdd(IEnumerable<T> items)
        {
            CollectionChanged?.Invoke(this,
                new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, items, 0));
        }

        private void OnRemove(IEnumerable<T> items, int index)
        {
            CollectionChanged?.Invoke(this,
                new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, items, index));
        }

        #region INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
