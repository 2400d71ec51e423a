/*
 * Feeds queued items in arrival order to an async processor on at most ThreadMaxCount concurrent
 * workers. Nothing is accepted until StartQueue creates the list, and each EnqueueItem then tries
 * to start a worker. A worker removes items one at a time under the lock, awaits the processor
 * outside it, and exits when the list is empty or gone. m_threadCount counts workers: a slot is
 * reserved before one starts and released when it exits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GALVETIX.Lock;

namespace GALVETIX.Audio.Utils
{
    public class WQueueAsync<T>
    {
        public Guid Id { get; } = Guid.NewGuid();
        private object m_syncObject = new object();
        private List<T> m_innerQueue;
        private Func<T, Task> m_itemProcessor;
        private int m_threadMaxCount = 1;
        /// <summary>
        /// Volatile so StopQueue can poll it outside the lock.
        /// </summary>
        private volatile int m_threadCount;


        public WQueueAsync(Func<T, Task> itemProcessor)
        {
            m_itemProcessor = itemProcessor;
        }

        public object SyncObject { get { return m_syncObject; } }
        public string TypeName { get { return "WQueueAsync"; } }
        public bool Started { get { return m_innerQueue != null; } }
        public int ItemCount { get { using (LockManager.LockItem l = LockManager.Lock(m_syncObject)) return m_innerQueue == null ? 0 : m_innerQueue.Count; } }
        public int ThreadCount { get { return m_threadCount; } }
        /// <summary>
        /// Clamped to at least 1, so 0 or -3 become 1. With more than one worker, items are taken
        /// in order but may finish out of order.
        /// </summary>
        public int ThreadMaxCount { get { return m_threadMaxCount; } set { m_threadMaxCount = Math.Max(1, value); } }

        public void StartQueue()
        {
            using (LockManager.LockItem l = LockManager.Lock(m_syncObject))
            {
                // Restarting discards any pending items and resets the worker count.
                StopForce();
                try
                {
                    m_innerQueue = new List<T>();
                }
                catch
                {
                    StopForce();
                    throw;
                }
            }
        }

        public void StopQueue()
        {
            using (LockManager.LockItem l = LockManager.Lock(m_syncObject))
            {
                if (m_innerQueue == null)
                    return;
            }

            try
            {
                // Workers keep draining while this polls every 10 ms for up to about one second.
                // Afterwards the list is dropped regardless, and running workers exit at their
                // next check.
                if (m_threadCount > 0)
                {
                    Stopwatch sw = new Stopwatch();
                    sw.Start();
                    while (m_threadCount > 0 && sw.ElapsedMilliseconds < 1000)
                        ThreadManager.Sleep(10);
                }
            }
            catch
            {
            }
            finally
            {
                using (LockManager.LockItem l = LockManager.Lock(m_syncObject))
                {
                    m_innerQueue = null;
                    // Reset because workers still running may not have released their slots; their
                    // later decrements check for a positive count first, so it never goes
                    // negative.
                    m_threadCount = 0;
                }
            }
        }

        public void StopForce()
        {
            using (LockManager.LockItem l = LockManager.Lock(m_syncObject))
            {
                if (m_innerQueue == null)
                    return;

                try
                {
                    m_innerQueue.Clear();
                }
                catch
                {
                }
                finally
                {
                    m_innerQueue = null;
                    m_threadCount = 0;
                }
            }
        }

        public void ClearPendingData()
        {
            using (LockManager.LockItem l = LockManager.Lock(m_syncObject))
            {
                if (m_innerQueue == null)
                    return;

                m_innerQueue.Clear();
            }
        }

        public void EnqueueItem(T item)
        {
            using (LockManager.LockItem l = LockManager.Lock(m_syncObject))
            {
                if (m_innerQueue == null)
                    return;

                m_innerQueue.Add(item);
            }

            // Called after the lock is released. A worker checks for emptiness and gives up its
            // slot under the same lock, so either it sees the new item or this call finds a free
            // slot.
            startProcessQueue();
        }

        private void startProcessQueue()
        {
            using (LockManager.LockItem l = LockManager.Lock(m_syncObject))
            {
                if (m_threadCount >= m_threadMaxCount || m_innerQueue == null || m_innerQueue.Count == 0)
                    return;
                m_threadCount++;
            }

            try
            {
                // processQueue returns void, so this task completes when processQueue first yields
                // at an await, not when the worker ends. The worker releases its own slot; the
                // continuation releases it only if the task faults, and the catch only if Task.Run
                // throws.
                Task.Run(() => processQueue()).ContinueWith(t =>
                {
                    try
                    {
                        if (t.IsFaulted == true)
                        {
                            using (LockManager.LockItem l = LockManager.Lock(m_syncObject))
                            {
                                if (m_threadCount > 0)
                                    m_threadCount--;
                            }
                        }
                    }
                    catch
                    {
                    }
                });
            }
            catch
            {
                using (LockManager.LockItem l = LockManager.Lock(m_syncObject))
                {
                    if (m_threadCount > 0)
                        m_threadCount--;
                }
            }
        }

        private async void processQueue()
        {
            bool releaseThread = true;
            try
            {
                while (true)
                {
                    T item;

                    using (LockManager.LockItem l = LockManager.Lock(m_syncObject))
                    {
                        if (m_innerQueue == null || m_innerQueue.Count == 0)
                        {
                            if (m_threadCount > 0)
                                m_threadCount--;
                            // The slot was released just above, so the finally must not release it
                            // again.
                            releaseThread = false;
                            break;
                        }

                        item = m_innerQueue[0];
                        m_innerQueue.RemoveAt(0);
                    }

                    try
                    {
                        // Processor exceptions are swallowed and the loop continues. Awaiting a
                        // null processor's result throws too, so with no processor the items are
                        // removed unprocessed.
                        await m_itemProcessor?.Invoke(item);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (releaseThread)
                {
                    using (LockManager.LockItem l = LockManager.Lock(m_syncObject))
                    {
                        if (m_threadCount > 0)
                            m_threadCount--;
                    }
                }
            }
        }
    }
}
