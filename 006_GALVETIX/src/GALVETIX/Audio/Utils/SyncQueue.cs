/*
 * Wraps Queue<T> so each call runs under one lock. SyncObject exposes that lock so callers can
 * hold it across Count and Dequeue, which could otherwise interleave with another thread.
 */
using System.Collections;
using System.Collections.Generic;

namespace GALVETIX.Audio.Utils
{
    internal class SyncQueue<T>
    {
        Queue<T> m_innerQueue = new Queue<T>();
        object m_syncObject = new object();

        public object SyncObject { get { return m_syncObject; } }
        public int Count { get { lock (m_syncObject) return m_innerQueue.Count; } }

        public void Enqueue(T item)
        {
            lock (m_syncObject)
            {
                m_innerQueue.Enqueue(item);
            }
        }

        public T Dequeue()
        {
            lock (m_syncObject)
            {
                // Throws InvalidOperationException on an empty queue, as Queue<T> does.
                return m_innerQueue.Dequeue();
            }
        }

        public void Clear()
        {
            lock (m_syncObject)
            {
                m_innerQueue.Clear();
            }
        }
    }
}
