/*
 * Runs queued items on pool threads. Each item carries a sub-queue id: items with the same id run
 * one at a time in arrival order, while items with different ids run in parallel. m_innerQueue
 * holds pending items in order, m_subQueues tracks per-id counts and busy flags, and m_threadCount
 * counts workers; m_syncObject guards all three. EnqueueItem appends an item and calls
 * startProcessQueue, which may schedule a processQueue worker. Each worker takes the oldest item
 * whose sub-queue is idle, runs the processor outside the lock, and exits once nothing is
 * runnable. StartQueue must be called first, because a null m_innerQueue means stopped and makes
 * enqueues no-ops.
 */
namespace BelneLin.AsyncQueue
{
    using System;
    using System.Collections.Generic;

    using GALVETIX.Lock;
    using BelneLin.Common;

    /// <summary>
    /// Многопоточная, параллельная очередь
    /// </summary>
    public class WQueueMulti<T> : IQueue where T : class
    {
        #region Private Fields

        /// <summary>
        /// Returned by Name and used in each worker thread's label.
        /// </summary>
        private string                               m_name;

        /// <summary>
        /// Upper bound on concurrent workers; the setter never lets it drop below 1.
        /// </summary>
        private int                                  m_threadMaxCount = 1;
        private readonly object                      m_syncObject     = new object();
        /// <summary>
        /// Pending items in arrival order, each paired with its sub-queue id; null means the queue
        /// is stopped, which nearly every member checks first.
        /// </summary>
        private List<KeyValuePair<int, T>>           m_innerQueue;
        private Action<T>                            m_itemProcessor;
        /// <summary>
        /// Workers scheduled or running. The slot is reserved under the lock before scheduling and
        /// released when a worker finds nothing to do or fails to start. It is volatile so
        /// ThreadCount and StopQueue's polling can read it without the lock.
        /// </summary>
        private volatile int                         m_threadCount;
        /// <summary>
        /// An entry exists while its id has pending items or an item inside a worker; it is removed
        /// when its Count reaches zero.
        /// </summary>
        private Dictionary<int, SubQueueInfo>        m_subQueues = new Dictionary<int, SubQueueInfo>();

        /// <summary>
        /// Last id returned by NextQueueId.
        /// </summary>
        private volatile int m_lastSubQueue;

        #endregion

        /// <summary>
        /// Информация про саб очередь
        /// </summary>
        private class SubQueueInfo
        {
            public readonly int QueueNo;
            /// <summary>
            /// True while a worker runs an item of this sub-queue; the worker scan skips the
            /// sub-queue's other items, which serialises it.
            /// </summary>
            public          bool InProcess;
            /// <summary>
            /// Pending items plus the one in flight, if any.
            /// </summary>
            public          int  Count;

            public SubQueueInfo(int queueNo)
            {
                this.QueueNo = queueNo;
            }
        }

        /// <summary>
        /// GUID очередей
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();

        /// <summary>
        /// Создание очереди
        /// </summary>
        /// <param name="name">Имя очереди</param>
        /// <param name="queueProcessor">Обработчик</param>
        public WQueueMulti(string name, IAQueueItemProcessor<T> queueProcessor)
        {
            m_name = name;
            m_itemProcessor = queueProcessor.Process;
        }

        /// <summary>
        /// Создание очереди
        /// </summary>
        /// <param name="name">Имя очереди</param>
        /// <param name="itemProcessor">Обработчик</param>
        public WQueueMulti(string name, Action<T> itemProcessor)
        {
            m_name = name;
            // A null processor is allowed: processQueue then skips each item but still releases
            // its sub-queue.
            m_itemProcessor = itemProcessor;
        }

        #region IQueue Implementation

        /// <summary>
        /// Синхронизация
        /// </summary>
        public object SyncObject
        {
            get { return m_syncObject; }
        }

        /// <summary>
        /// Тип очереди
        /// </summary>
        public string TypeName
        {
            get { return "WQueueMulti"; }
        }

        /// <summary>
        /// Имя очереди
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// Признак запуска очереди
        /// </summary>
        public bool Started
        {
            get
            {
                return m_innerQueue != null;
            }
        }

        /// <summary>
        /// Количество элементов в очереди
        /// </summary>
        public int ItemCount
        {
            get
            {
                using (LockManager.Lock(m_syncObject))
                {
                    if (m_innerQueue == null)
                        return 0;
                    return m_innerQueue.Count;
                }
            }
        }

        /// <summary>
        /// Количество запущенных потоков
        /// </summary>
        public int ThreadCount
        {
            get
            {
                return m_threadCount;
            }
        }

        /// <summary>
        /// Максимальное количество потоков
        /// </summary>
        public int ThreadMaxCount
        {
            get
            {
                return m_threadMaxCount;
            }
            set
            {
                // For example, 0 or -5 becomes 1. Raising the limit starts no workers by itself;
                // extra workers appear only on later EnqueueItem calls.
                m_threadMaxCount = Math.Max(1, value);
            }
        }

        /// <summary>
        /// Признак запуска очереди
        /// </summary>
        public bool IsStarted
        {
            get
            {
                return m_innerQueue != null;
            }
        }

        /// <summary>
        /// Запустить очередь
        /// </summary>
        public void StartQueue()
        {
            try
            {
                using (LockManager.Lock(m_syncObject))
                {
                    // Restarting first discards any pending items and bookkeeping from an earlier
                    // run.
                    this.StopForce();

                    try
                    {
                        m_innerQueue = new List<KeyValuePair<int, T>>();
                    }
                    catch
                    {
                        this.StopForce();
                        throw;
                    }
                }
            }
            finally
            {
                // Registration runs in finally, so it happens even if allocating the list throws.
                QueueManager.Register(this);
            }
        }

        /// <summary>
        /// Остановить очередь
        /// </summary>
        public void StopQueue()
        {
            try
            {
                using (LockManager.Lock(m_syncObject))
                {
                    // Only the check is done under the lock; the lock is released so workers can
                    // keep taking it while this method waits.
                    if (m_innerQueue == null)
                        return;
                }

                try
                {
                    if (m_threadCount > 0)
                    {
                        var watch = new System.Diagnostics.Stopwatch();
                        watch.Start();

                        // Polls every 10 ms. The list is still live, so workers keep draining it,
                        // and pending items are processed unless C_WAIT_STOP_QUEUE runs out first.
                        while (m_threadCount > 0 && watch.Elapsed < Constants.C_WAIT_STOP_QUEUE)
                        {
                            ThreadManager.Sleep(10);
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    using (LockManager.Lock(m_syncObject))
                    {
                        // Anything still pending at this point is dropped; a worker still inside
                        // the processor will find the list null on its next scan and exit.
                        m_innerQueue = null;
                        m_threadCount = 0;
                        m_subQueues.Clear();
                    }
                }
            }
            finally
            {
                QueueManager.Unregister(this);
            }
        }

        /// <summary>
        /// Остановка принудительная
        /// </summary>
        public void StopForce()
        {
            try
            {
                using (LockManager.Lock(m_syncObject))
                {
                    // Already stopped: nothing to do, but the outer finally still unregisters.
                    if (m_innerQueue == null)
                        return;

                    try
                    {
                        // Does not wait for workers; one that is mid-item finishes that item and
                        // exits at its next scan.
                        m_innerQueue.Clear();
                    }
                    catch
                    {
                    }
                    finally
                    {
                        m_innerQueue = null;
                        m_threadCount = 0;
                        m_subQueues.Clear();
                    }
                }
            }
            finally
            {
                QueueManager.Unregister(this);
            }
        }

        /// <summary>
        /// Сброс очереди
        /// </summary>
        public void ClearPendingData()
        {
            using (LockManager.Lock(m_syncObject))
            {
                if (m_innerQueue == null)
                    return;

                m_innerQueue.Clear();

                // Sub-queues with an item in a worker keep a count of one for it; the rest are dropped.
                var idle = new List<int>();
                // A busy sub-queue keeps Count = 1 for its in-flight item, so the worker's
                // decrement brings it to zero and removes the entry.
                foreach (var kv in m_subQueues)
                {
                    if (kv.Value.InProcess)
                        kv.Value.Count = 1;
                    else
                        idle.Add(kv.Key);
                }
                foreach (var id in idle)
                    m_subQueues.Remove(id);
            }
        }

        /// <summary>
        /// Сброс очереди
        /// </summary>
        public void ClearPendingData(int queueId)
        {
            using (LockManager.Lock(m_syncObject))
            {
                if (m_innerQueue == null)
                    return;

                // Only pending entries are removed; an item already taken by a worker is no longer
                // in the list.
                var removed = m_innerQueue.RemoveAll(v => v.Key == queueId);

                SubQueueInfo sqinfo;
                if (removed > 0 && m_subQueues.TryGetValue(queueId, out sqinfo))
                {
                    sqinfo.Count -= removed;
                    // Example: Count 3 with one item in process and two pending; removing 2 leaves
                    // Count 1, and the entry stays for the worker to release.
                    if (sqinfo.Count <= 0 && !sqinfo.InProcess)
                        m_subQueues.Remove(queueId);
                }
            }
        }
        #endregion

        /// <summary>
        /// Сгенерировать новый идентификатор очереди
        /// </summary>
        public int NextQueueId()
        {
            using (LockManager.Lock(m_syncObject))
            {
                // After int.MaxValue the numbering wraps to 1, so this method never returns 0 or a
                // negative id.
                if (m_lastSubQueue == int.MaxValue)
                    m_lastSubQueue = 0;
                return ++m_lastSubQueue;
            }
        }

        /// <summary>
        /// Добавить в очередь
        /// </summary>
        /// <param name="queueId">Идентификатор очереди</param>
        /// <param name="item">Элемент</param>
        public void EnqueueItem(int queueId, T item)
        {
            using (LockManager.Lock(m_syncObject))
            {
                // Items enqueued while stopped are silently discarded.
                if (m_innerQueue == null)
                    return;
                m_innerQueue.Add(new KeyValuePair<int, T>(queueId, item));

                SubQueueInfo sqinfo;
                if (m_subQueues.TryGetValue(queueId, out sqinfo))
                {
                    sqinfo.Count++;
                }
                else m_subQueues.Add(queueId, new SubQueueInfo(queueId) { Count = 1});
            }

            // Called outside the lock; each call schedules at most one worker.
            startProcessQueue();
        }

        /// <summary>
        /// Проверить наличие элемента в очереди
        /// </summary>
        public bool Contains(T item)
        {
            using (LockManager.Lock(m_syncObject))
            {
                if (m_innerQueue == null)
                    return false;
                // With T constrained to class, == compares references, not values.
                return m_innerQueue.Exists(v => v.Value == item);
            }
        }

        /// <summary>
        /// Проверить наличие элемента в очереди
        /// </summary>
        public bool Contains(int queueId, T item)
        {
            using (LockManager.Lock(m_syncObject))
            {
                if (m_innerQueue == null)
                    return false;
                return m_innerQueue.Exists(v => v.Key == queueId && v.Value == item);
            }
        }

        /// <summary>
        /// Перечислить все элементы в заблокированном состоянии
        /// </summary>
        public IEnumerable<T> EnumAllItems()
        {
            // In an iterator, the lock is taken on the first MoveNext and held until enumeration
            // ends or is disposed, blocking workers and enqueues meanwhile. Null items are
            // skipped.
            using (LockManager.Lock(m_syncObject))
            {
                if (m_innerQueue != null)
                {
                    foreach (var kv in m_innerQueue)
                    {
                        if (kv.Value == null)
                            continue;
                        yield return kv.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Перечислить все элементы в заблокированном состоянии
        /// </summary>
        public IEnumerable<T> EnumAllItems(int subQueueId)
        {
            using (LockManager.Lock(m_syncObject))
            {
                if (m_innerQueue != null)
                {
                    foreach (var kv in m_innerQueue)
                    {
                        if (kv.Key != subQueueId)
                            continue;
                        if (kv.Value == null)
                            continue;
                        yield return kv.Value;
                    }
                }
            }
        }

        #region Private Methods

        /// <summary>
        /// Запустить поток
        /// </summary>
        private void startProcessQueue()
        {
            using (LockManager.Lock(m_syncObject))
            {
                // Workers are capped by both the maximum and the number of live sub-queues,
                // because each sub-queue runs serially. For example, with max 4 and 2 sub-queues,
                // at most 2 workers start.
                if (m_threadCount >= m_threadMaxCount || m_threadCount >= m_subQueues.Count)
                    return;
                // Reserving the slot inside the lock keeps concurrent enqueues from exceeding the
                // limit.
                ++m_threadCount;
            }

            try
            {
                // If the callback reports failure, the reserved slot is released here so later
                // enqueues can start a worker.
                ThreadManager.QueueUserWorkItem("WQueueMulti: " + m_name, processQueue, null, (success, ex) =>
                {
                    if (!success)
                    {
                        Logger.Settings.Logger.WriteLog(ex);
                        using (GALVETIX.Lock.LockManager.Lock(m_syncObject))
                        {
                            if (m_threadCount > 0)
                                --m_threadCount;
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // Scheduling threw synchronously: log it and give back the reserved slot.
                Logger.Settings.Logger.WriteLog(ex);
                using (LockManager.Lock(m_syncObject))
                {
                    if (m_threadCount > 0)
                        --m_threadCount;
                }
            }
        }

        /// <summary>
        /// Обработка очереди
        /// </summary>
        private void processQueue()
        {
            // Set to false on the "nothing found" exit, which has already released its slot; an
            // exception escaping the loop leaves it true so finally releases the slot.
            var normalExit = true;
            try
            {
                while (true)
                {
                    var item = default(T);
                    SubQueueInfo sqinfo = null;

                    using (LockManager.Lock(m_syncObject))
                    {
                        var has = false;
                        if (m_innerQueue != null && m_innerQueue.Count > 0)
                        {
                            // A linear scan from the head picks the oldest item whose sub-queue is
                            // idle; items of busy sub-queues are passed over and keep their place.
                            for (var i = 0; i < m_innerQueue.Count; ++i)
                            {
                                // Entries with no bookkeeping are skipped and left in the list.
                                if (!m_subQueues.TryGetValue(m_innerQueue[i].Key, out sqinfo))
                                    continue;

                                if (sqinfo.InProcess)
                                    continue;

                                item = m_innerQueue[i].Value;
                                sqinfo.InProcess = true;
                                // Removed inside the lock before processing, so no other worker
                                // can take the same item.
                                m_innerQueue.RemoveAt(i);
                                has = true;
                                break;
                            }
                        }

                        // Ничего не нашли. Выходим
                        if (!has)
                        {
                            // The slot is released in the same lock as the empty check. An enqueue
                            // arriving afterwards therefore sees the lower count and starts a new
                            // worker, so its item is not stranded.
                            if (m_threadCount > 0)
                                --m_threadCount;
                            normalExit = false;
                            break;
                        }
                    }

                    // Даже если и возникли исключения, продолжаем работать.
                    try
                    {
                        try
                        {
                            // continue still runs the finally below, so the sub-queue is released
                            // even with no processor.
                            if (m_itemProcessor == null)
                                continue;
                            // Runs outside the lock, so enqueues and other workers proceed in
                            // parallel.
                            m_itemProcessor(item);
                        }
                        catch (Exception ex)
                        {
                            // A failing item is logged and swallowed, so it neither stops the
                            // worker nor leaves its sub-queue marked busy.
                            Logger.Settings.Logger.WriteLog(ex);
                        }
                    }
                    finally
                    {
                        using (LockManager.Lock(m_syncObject))
                        {
                            // Clearing the flag lets this sub-queue's next item be picked. At
                            // Count zero the entry is dropped, and a later enqueue for the id
                            // recreates it.
                            sqinfo.InProcess = false;
                            sqinfo.Count--;
                            if (sqinfo.Count <= 0)
                                m_subQueues.Remove(sqinfo.QueueNo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Settings.Logger.WriteLog(ex);
            }
            finally
            {
                // Reached when an exception escaped the loop, so the slot has not yet been
                // released.
                if (normalExit)
                {
                    using (LockManager.Lock(m_syncObject))
                    {
                        if (m_threadCount > 0)
                            --m_threadCount;
                    }
                }
            }
        }

        #endregion
    }
}
