using System;
using System.Collections.Generic;
using GALVETIX.Lock;

namespace BelneLin.Common
{
    /// <summary>
    /// Класс работки очеред.
    /// </summary>
    /// <typeparam name="T">Тип элемента очереди.</typeparam>
    public class SyncQueue<T>
    {
        /// <summary>
        /// Backed by a List so Contains and Remove can search any position; the cost is that
        /// Dequeue shifts every remaining item left, O(n) per call.
        /// </summary>
        private List<T> m_innerList = new List<T>();
        /// <summary>
        /// Private lock object shared by every member; exposed through SyncRoot so callers can hold
        /// it across several calls, e.g. Count followed by Dequeue.
        /// </summary>
        private object m_syncRoot = new object();

        /// <summary>
        /// Получает объект, который может быть использован для синхронизации доступа к очереди.
        /// </summary>
        /// <value>Объект, который может быть использован для синхронизации доступа к очереди.</value>
        public object SyncRoot
        {
            get
            {
                return m_syncRoot;
            }
        }

        /// <summary>
        /// Получает число элементов, содержащихся в очереди.
        /// </summary>
        /// <value>Число элементов, содержащихся в очереди.</value>
        public int Count
        {
            get
            {
                using (LockManager.Lock(m_syncRoot))
                {
                    return m_innerList.Count;
                }
            }
        }

        /// <summary>
        /// Помещает объект в конец очереди.
        /// </summary>
        /// <param name="item">Объект, помещаемый в очередь.</param>
        public void Enqueue(T item)
        {
            using (LockManager.Lock(m_syncRoot))
            {
                m_innerList.Add(item);
            }
        }

        /// <summary>
        /// Удаляет и возвращает объект в начале очереди.
        /// </summary>
        /// <returns>Объект, удаленный из начала очереди.</returns>
        public T Dequeue()
        {
            using (LockManager.Lock(m_syncRoot))
            {
                // An empty queue throws instead of returning default(T); another thread may empty
                // it between a caller's Count check and this call unless the caller holds
                // SyncRoot.
                if (m_innerList.Count == 0)
                {
                    throw new InvalidOperationException();
                }
                // The head is read before RemoveAt(0), inside the same lock, so no other thread
                // can take the same item.
                T item = m_innerList[0];
                m_innerList.RemoveAt(0);
                return item;
            }
        }

        /// <summary>
        /// Возвращает объект в начале очереди, не удаляя его.
        /// </summary>
        /// <returns>Объект, который лежит в начале очереди.</returns>
        public T Peek()
        {
            using (LockManager.Lock(m_syncRoot))
            {
                if (m_innerList.Count == 0)
                {
                    throw new InvalidOperationException();
                }
                return m_innerList[0];
            }
        }

        /// <summary>
        /// Определяет, входит ли элемент в очередь.
        /// </summary>
        /// <param name="item">Объект, расположение которого в очереди проверяется. Для ссылочных типов это значение может быть равно <see langword="null"/>.</param>
        /// <returns><see langword="true"/>, если значение <paramref name="item"/> найдено в очереди, в противном случае — <see langword="false"/>.</returns>
        public bool Contains(T item)
        {
            using (LockManager.Lock(m_syncRoot))
            {
                // Uses the default equality comparer for T, so a null item matches a null entry.
                return m_innerList.Contains(item);
            }
        }

        /// <summary>
        /// Удаляет первое вхождение указанного объекта из очереди.
        /// </summary>
        /// <param name="item">Объект, который нужно удалить из <see cref="SyncQueue{T}"/>. Для ссылочных типов это значение может быть равно <see langword="null"/>.</param>
        /// <returns><see langword="true"/>, если <paramref name="item"/> успешно удалён; в противном случае — <see langword="false"/>.</returns>
        public bool Remove(T item)
        {
            using (LockManager.Lock(m_syncRoot))
            {
                // Removes only the first match from the head end; duplicates further back stay in
                // place, and false means nothing changed.
                return m_innerList.Remove(item);
            }
        }

        /// <summary>
        /// Удаляет все элементы из этой очереди.
        /// </summary>
        public void Clear()
        {
            using (LockManager.Lock(m_syncRoot))
            {
                m_innerList.Clear();
            }
        }
    }
}
