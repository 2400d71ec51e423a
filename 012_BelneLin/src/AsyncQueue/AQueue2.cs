/*
 * Runs a single background worker that hands queued items to a processing delegate, one at a time.
 * There are two lists: the worker always takes from m_innerQueue2 (filled by EnqueueItemForce)
 * before m_innerQueue1 (filled by EnqueueItem and EnqueueItemWithPriority). Producers add under
 * m_syncQueue and signal m_waitEvent. The worker waits on that event and resets it only when both
 * lists are empty. A null item is the stop marker: StopQueue and StopForce append it, then poll
 * until the task ends or a timeout passes. Start and stop are serialized by m_syncObject, and they
 * register or unregister the instance with QueueManager.
 */
using GALVETIX.Lock;
using BelneLin.Common;
using GALVETIX.Time;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace BelneLin.AsyncQueue
{
    public class AQueue2<T> : IQueue, IDisposable where T : class
    {
        /// <summary>
        /// Normal FIFO list. It also receives the null stop marker, so the worker reaches that
        /// marker only after every item already ahead of it.
        /// </summary>
        private List<T> m_innerQueue1 = null;
        /// <summary>
        /// Priority list. While it holds anything, the worker takes from it and leaves
        /// m_innerQueue1 alone.
        /// </summary>
        private List<T> m_innerQueue2 = null;
        private Task m_workTask = null;
        private Action<T> m_itemProcessor;
        private bool m_started = false;
        /// <summary>
        /// Serializes StartQueue, StopQueue and StopForce. m_syncQueue separately guards the two
        /// lists and the set or reset of the event.
        /// </summary>
        private object m_syncObject = new object();
        private bool m_background = false;
        private string m_name;
        /// <summary>
        /// Set by every add and reset by the worker when both lists are empty. A set that happens
        /// with no item waiting only costs the worker one empty pass.
        /// </summary>
        private ManualResetEvent m_waitEvent = new ManualResetEvent(false);
        private object m_syncQueue = new object();

        public Guid Id { get; } = Guid.NewGuid();

        public AQueue2(string name, bool background, IAQueueItemProcessor<T> queueProcessor)
        {
            m_name = name;
            m_background = background;
            m_itemProcessor = queueProcessor.Process;
        }

        public AQueue2(string name, bool background, Action<T> itemProcessor)
        {
            m_name = name;
            m_background = background;
            m_itemProcessor = itemProcessor;
        }


        /// <summary>
        /// StopForce discards pending items before the event is disposed. The lists then become
        /// null, so later enqueue calls return without doing anything.
        /// </summary>
        public void Dispose()
        {
            StopForce();
            if (m_waitEvent != null)
            {
                try
                {
                    m_waitEvent.Dispose();
                }
                catch { }
                m_waitEvent = null;
            }
        }

        public string Name { get { return m_name; } }
        public string TypeName { get { return "AQueue2"; } }
        public bool Started { get { return m_started; } }
        public int ItemCount
        {
            get
            {
                lock (m_syncQueue)
                {
                    // The count includes the null stop marker while a stop is waiting for the
                    // worker to finish.
                    return (m_innerQueue1 == null || m_innerQueue2 == null) ? 0 : m_innerQueue1.Count + m_innerQueue2.Count;
                }
            }
        }

        public int ThreadCount { get { return 1; } }
        public int ThreadMaxCount { get { return 1; } }

        /// <summary>
        /// Replaces both lists with fresh ones, so items from an earlier run are dropped on
        /// restart. The previous worker is stopped first, and a new task is then started for
        /// processQueue.
        /// </summary>
        public void StartQueue()
        {
            try
            {
                using (LockManager.Lock(m_syncObject))
                {
                    // This also unregisters the instance, which keeps the Register call in the
                    // finally block from adding a second entry with the same Id.
                    StopQueue();
                    try
                    {
                        m_started = true;
                        m_innerQueue1 = new List<T>();
                        m_innerQueue2 = new List<T>();
                        m_workTask = ThreadManager.StartTask("AQueue2: " + m_name, processQueue);
                    }
                    catch
                    {
                        // If starting the task fails, the fresh lists and the started flag are
                        // torn down again before the exception is rethrown.
                        StopQueue();
                        throw;
                    }
                }
            }
            finally
            {
                // Runs in a finally block, so the instance is registered even when starting
                // throws.
                QueueManager.Register(this);
            }
        }

        /// <summary>
        /// Graceful stop: items already queued are still processed before the marker. The wait is
        /// bounded by Constants.C_WAIT_STOP_QUEUE and polls every 10 ms. If nothing was started,
        /// only the unregister step runs.
        /// </summary>
        public void StopQueue()
        {
            try
            {
                using (LockManager.Lock(m_syncObject))
                {
                    if (m_innerQueue1 == null || m_innerQueue2 == null)
                        return;
                    try
                    {
                        if (m_workTask != null)
                        {
                            // постараемся нормально остановить поток
                            lock (m_syncQueue)
                            {
                                // The marker goes to the end of m_innerQueue1. Anything in
                                // m_innerQueue2, including items forced in after this point, is
                                // therefore still processed first.
                                m_innerQueue1.Add(null);
                                m_waitEvent.Set();
                            }
                            Stopwatch sw = new Stopwatch();
                            sw.Start();
                            while (!m_workTask.IsCompleted && sw.Elapsed < Constants.C_WAIT_STOP_QUEUE)
                            {
                                ThreadManager.Sleep(10);
                            }
                        }
                    }
                    catch { }
                    finally
                    {
                        // Runs whether or not the worker finished in time. A worker still running
                        // finds the lists null on its next pass and leaves its loop.
                        m_started = false;
                        lock (m_syncQueue)
                        {
                            m_innerQueue1 = null;
                            m_innerQueue2 = null;
                        }
                        m_workTask = null;
                    }
                }
            }
            finally
            {
                QueueManager.Unregister(this);
            }
        }

        public void StopForce()
        {
            try
            {
                using (LockManager.Lock(m_syncObject))
                {
                    if (m_innerQueue1 == null || m_innerQueue2 == null)
                        return;
                    try
                    {
                        if (m_workTask != null)
                        {
                            // постараемся нормально остановить поток
                            lock (m_syncQueue)
                            {
                                // Unlike StopQueue, pending items are discarded, so the marker is
                                // the only entry and the worker stops after its current item.
                                m_innerQueue1.Clear();
                                m_innerQueue2.Clear();
                                m_innerQueue1.Add(null);
                                m_waitEvent.Set();
                            }
                            DateTimeEx dtStart = DateTimeEx.Now;
                            while (!m_workTask.IsCompleted && DateTimeEx.Now - dtStart < Constants.C_WAIT_STOP_QUEUE_FORCE)
                            {
                                ThreadManager.Sleep(10);
                            }
                        }
                    }
                    catch { }
                    finally
                    {
                        m_started = false;
                        lock (m_syncQueue)
                        {
                            m_innerQueue1 = null;
                            m_innerQueue2 = null;
                        }
                        m_workTask = null;
                    }
                }
            }
            finally
            {
                QueueManager.Unregister(this);
            }
        }

        /// <summary>
        /// Empties both lists but keeps the queue running. The event stays set until the worker's
        /// next pass resets it.
        /// </summary>
        public void ClearPendingData()
        {
            lock (m_syncQueue)
            {
                if (m_innerQueue1 == null || m_innerQueue2 == null)
                    return;
                m_innerQueue1.Clear();
                m_innerQueue2.Clear();
            }
        }

        /// <summary>
        /// The item is dropped silently when the queue is not started. Passing null acts as a stop
        /// marker and ends the worker.
        /// </summary>
        public void EnqueueItem(T item)
        {
            lock (m_syncQueue)
            {
                if (m_innerQueue1 == null)
                    return;
                m_innerQueue1.Add(item);
                m_waitEvent.Set();
            }
        }

        public void EnqueueItemWithPriority(T item, Comparison<T> priorityComparer)
        {
            lock (m_syncQueue)
            {
                if (m_innerQueue1 == null)
                    return;
                bool added = false;
                // The item goes before the first element that the comparer ranks after it, so
                // equal items keep their arrival order. Example with an ascending comparer:
                // [1,3,3,5] plus a new 3 compares >0, 0, 0, then <0 against 5, so it is inserted
                // at index 3.
                for (int i = 0; i < m_innerQueue1.Count; i++)
                {
                    if (priorityComparer(item, m_innerQueue1[i]) < 0)
                    {
                        m_innerQueue1.Insert(i, item);
                        added = true;
                        break;
                    }
                }
                if (!added)
                {
                    m_innerQueue1.Add(item);
                }
                m_waitEvent.Set();
            }
        }

        /// <summary>
        /// Items added here bypass m_innerQueue1 entirely and are taken before any of its items,
        /// including a pending stop marker.
        /// </summary>
        public void EnqueueItemForce(T item)
        {
            lock (m_syncQueue)
            {
                if (m_innerQueue2 == null)
                    return;
                m_innerQueue2.Add(item);
                m_waitEvent.Set();
            }
        }

        public bool Contains(T item)
        {
            lock (m_syncQueue)
            {
                if (m_innerQueue1 == null || m_innerQueue2 == null)
                    return false;
                return m_innerQueue1.Contains(item) || m_innerQueue2.Contains(item);
            }
        }

        /// <summary>
        /// Removes the first equal occurrence from each list and does nothing when the item is
        /// absent.
        /// </summary>
        public void Remove(T item)
        {
            lock (m_syncQueue)
            {
                if (m_innerQueue1 != null)
                    m_innerQueue1.Remove(item);
                if (m_innerQueue2 != null)
                    m_innerQueue2.Remove(item);
            }
        }

        /// <summary>
        /// выдает все элементы, блокируя очередь на это время!
        /// </summary>
        /// <returns></returns>
        public IEnumerable<T> EnumAllItems()
        {
            // Because this is an iterator, the lock is taken on the first MoveNext and held until
            // enumeration completes or the enumerator is disposed. Items are yielded in processing
            // order, and the null marker is skipped.
            lock (m_syncQueue)
            {
                if (m_innerQueue2 != null)
                {
                    foreach (var item in m_innerQueue2)
                    {
                        if (item != null)
                            yield return item;
                    }
                }
                if (m_innerQueue1 != null)
                {
                    foreach (var item in m_innerQueue1)
                    {
                        if (item != null)
                            yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// Worker loop. Each pass waits for the signal, takes at most one item and processes it
        /// outside the lock, so producers are never blocked by the processor.
        /// </summary>
        private void processQueue()
        {
            while (true)
            {
                try
                {
                    if (!m_started)
                    {
                        ClearPendingData();
                        break;
                    }

                    // The 10-second timeout only bounds the wait. On timeout the pass continues
                    // and finds the lists empty.
                    m_waitEvent.WaitOne(10000);

                    T item = null;
                    try
                    {
                        if (!m_started || m_innerQueue1 == null || m_innerQueue2 == null)
                            break;
                        bool hasItem = true;
                        lock (m_syncQueue)
                        {
                            if (m_innerQueue2.Count > 0)
                            {
                                item = m_innerQueue2[0];
                                m_innerQueue2.RemoveAt(0);
                            }
                            else if (m_innerQueue1.Count > 0)
                            {
                                item = m_innerQueue1[0];
                                m_innerQueue1.RemoveAt(0);
                            }
                            else
                            {
                                hasItem = false;
                            }
                        }
                        if (hasItem)
                        {
                            // The stop marker clears m_started, so the checks at the top of the
                            // loop also end any later pass.
                            if (item == null)
                            {
                                m_started = false;
                                break;
                            }
                            try
                            {
                                // Processor exceptions are swallowed, so one failing item does not
                                // stop the worker.
                                if (m_itemProcessor != null)
                                    m_itemProcessor(item);
                            }
                            catch { }
                        }
                    }
                    finally
                    {
                        // The emptiness check and the reset share the lock with the producers'
                        // add-and-set. This means an item added concurrently cannot have its
                        // signal cleared.
                        lock (m_syncQueue)
                        {
                            if ((m_innerQueue1?.Count ?? 0) == 0 && (m_innerQueue2?.Count ?? 0) == 0)
                            {
                                m_waitEvent?.Reset();
                            }
                        }
                    }
                }
                catch
                {
                    // After an unexpected exception, the loop continues only while the queue is
                    // still marked as started.
                    if (!m_started)
                        break;
                }
            }
        }

    }
}
