using System.Collections.Generic;

namespace BelneLin.Common
{
    /// <summary>
    /// Keeps up to capacity released arrays of arrayLength elements for reuse. Alloc hands out a
    /// kept array or a new one; Release keeps an array of the pool's length while there is room.
    /// </summary>
    public class ArrayPool<T>
    {
        private readonly Stack<T[]> m_free = new Stack<T[]>();
        private readonly int m_capacity;
        private readonly int m_arrayLength;

        public ArrayPool(int capacity, int arrayLength)
        {
            m_capacity = capacity;
            m_arrayLength = arrayLength;
        }

        public T[] Alloc()
        {
            lock (m_free)
            {
                if (m_free.Count > 0) return m_free.Pop();
            }
            return new T[m_arrayLength];
        }

        public void Release(T[] array)
        {
            if (array == null || array.Length != m_arrayLength) return;
            lock (m_free)
            {
                if (m_free.Count < m_capacity) m_free.Push(array);
            }
        }
    }
}
