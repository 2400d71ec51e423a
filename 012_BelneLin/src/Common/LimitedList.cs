using System;
using System.Collections;
using System.Collections.Generic;

namespace BelneLin.Common
{
    /// <summary>
    /// Лимитированный список, который не может содержать больше 
    /// чем определено свойством, полностью совместим с IList и умеет работать с базовым
    /// синхронизированным типом, у которого можно задавать критическую секцию явно
    /// </summary>
    public class LimitedList<T> : IList<T>, IList
    {
        /// <summary>
        /// Лимит на количество объектов в списке. Когда список полон, то всегда 
        /// можно удалять, но нельзя добавлять - при таких операциях будут сдвигаться индексы
        /// без вставки элемента, то есть в конце в результате будет просто удаление старого и добавление
        /// нового. Лимит, равный 0, значит, что ограничения нет
        /// </summary>
        int m_limit;
        public int Limit => m_limit;

        /// <summary>
        /// Список, который фактически хранит данные
        /// </summary>
        private readonly List<T> m_list = new List<T>();

        /// <summary>
        /// Конструктор, определяет лимит
        /// </summary>
        public LimitedList(int limit)
        {
            m_limit = limit;
        }

        /// <summary>
        /// The set list limit.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public void SetListLimit(int value)
        {
            if (m_limit == value)
            {
                return;
            }

            m_limit = value;
            RefreshList();
        }

        /// <summary>
        /// The refresh list.
        /// </summary>
        private void RefreshList()
        {
            // Trims from the end, keeping the first m_limit items; a limit of 0 keeps everything.
            while (m_limit != 0 && m_list.Count > m_limit)
            {
                m_list.RemoveAt(Count - 1);
            }
        }

        #region IList<T> Members

        /// <summary>
        /// См IList<T>.IndexOf
        /// </summary>
        public int IndexOf(T item)
        {
            return m_list.IndexOf(item);
        }

        /// <summary>
        /// См IList<T>.Insert.
        /// Если вставка не в начало и лимит исчерпан, то вставляем и удаляем первый элемент.
        /// Если вставка в начало и лимит исчерпан, то вставляем и удаляем последний элемент
        /// </summary>
        public void Insert(int index, T item)
        {
            // Indexes past the end are clamped to append; negative indexes are passed to List and
            // throw.
            if (index > Count)
            {
                index = Count;
            }

            m_list.Insert(index, item);

            // At most one item is dropped, since each Insert adds exactly one. Inserting at 0
            // drops the last item, so Push keeps the newest first; any other position drops the
            // first item. Example: limit 3, [a,b,c], Add(d) gives [b,c,d].
            if (m_limit != 0 && Count > m_limit)
            {
                RemoveAt(index == 0 ? Count - 1 : 0);
            }
        }

        /// <summary>
        /// Добавление элемента в начало списка, как это было в логе
        /// </summary>
        public void Push(T item)
        {
            Insert(0, item);
        }

        /// <summary>
        /// См IList<T>.RemoveAt
        /// </summary>
        public void RemoveAt(int index)
        {
            m_list.RemoveAt(index);
        }

        /// <summary>
        /// См IList<T>.Item
        /// </summary>
        public T this[int index]
        {
            get
            {
                return m_list[index];
            }
            set
            {
                m_list[index] = value;
            }
        }

        #endregion

        #region ICollection<T> Members

        /// <summary>
        /// См IList<T>.Add
        /// </summary>
        public void Add(T item)
        {
            // Through Insert, so a full list drops its first item instead of refusing the new one.
            Insert(Count, item);
        }

        public bool TryAdd(T item)
        {
            // Unlike Add, refuses a new item when full instead of dropping an old one.
            if (m_limit != 0 && Count + 1 > m_limit)
                return false;
            Add(item);
            return true;
        }

        /// <summary>
        /// См IList<T>.Clear
        /// </summary>
        public void Clear()
        {
            m_list.Clear();
        }

        /// <summary>
        /// См IList<T>.Contains
        /// </summary>
        public bool Contains(T item)
        {
            return m_list.Contains(item);
        }

        /// <summary>
        /// См IList<T>.CopyTo
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            m_list.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// См IList<T>.Count
        /// </summary>
        public int Count
        {
            get
            {
                return m_list.Count;
            }
        }

        /// <summary>
        /// См IList<T>.IsReadOnly
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return ((IList<T>)m_list).IsReadOnly;
            }
        }

        /// <summary>
        /// См IList<T>.Remove
        /// </summary>
        public bool Remove(T item)
        {
            return m_list.Remove(item);
        }

        #endregion

        #region IEnumerable<T> Members

        /// <summary>
        /// См IList<T>.GetEnumerator
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// См IList<T>.System.Collections.IEnumerable.GetEnumerator
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)m_list).GetEnumerator();
        }

        #endregion

        #region Additional Public Methods

        /// <summary>
        /// Добавление элементов коллекции <see cref="IEnumerable{T}"/>.
        /// После добавления лишние элементы удаляются с конца списка по лимиту.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            // The whole collection is added before trimming from the end, so with limit 3, [a,b]
            // plus [c,d] leaves [a,b,c] and d is lost, unlike Add.
            m_list.AddRange(collection);

            // вдруг лимит превышен - обновим список
            RefreshList();
        }

        /// <summary>
        /// Добавление элементов в список и сортировка с сохранением лимитов
        /// </summary>
        public void AddRangeAndSort(IEnumerable<T> collection, Comparison<T> comparison)
        {
            m_list.AddRange(collection);
            // Sorting before trimming keeps the first m_limit items in sort order rather than in
            // arrival order.
            m_list.Sort(comparison);

            // вдруг лимит превышен - обновим список
            RefreshList();
        }

        /// <summary>
        /// См IList<T>.RemoveAll
        /// </summary>
        public int RemoveAll(Predicate<T> match)
        {
            return m_list.RemoveAll(match);
        }

        /// <summary>
        /// Метод сортирует список. Сортировка выполняется
        /// с помощью <see cref="List{T}"/>.
        /// </summary>
        /// <param name="comparison">
        /// Метод сравнения <see cref="Comparison{T}"/>.
        /// </param>
        public void Sort(Comparison<T> comparison)
        {
            m_list.Sort(comparison);
        }

        #endregion

        #region IList Members

        int IList.Add(object value)
        {
            // The non-generic add always throws.
            throw new NotSupportedException();
        }

        bool IList.Contains(object value)
        {
            return ((IList)m_list).Contains(value);
        }

        int IList.IndexOf(object value)
        {
            return ((IList)m_list).IndexOf(value);
        }

        /// <summary>
        /// Goes straight to the inner list, so the limit is not enforced here.
        /// </summary>
        void IList.Insert(int index, object value)
        {
            ((IList)m_list).Insert(index, value);
        }

        bool IList.IsFixedSize
        {
            get
            {
                return ((IList)m_list).IsFixedSize;
            }
        }

        void IList.Remove(object value)
        {
            ((IList)m_list).Remove(value);
        }

        object IList.this[int index]
        {
            get
            {
                return ((IList)m_list)[index];
            }
            // Setting an item keeps Count the same, so it cannot exceed the limit.
            set
            {
                ((IList)m_list)[index] = value;
            }
        }

        #endregion

        #region ICollection Members

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)m_list).CopyTo(array, index);
        }

        bool ICollection.IsSynchronized
        {
            get
            {
                return ((ICollection)m_list).IsSynchronized;
            }
        }

        object ICollection.SyncRoot
        {
            get
            {
                return ((ICollection)m_list).SyncRoot;
            }
        }

        #endregion
    }
}
