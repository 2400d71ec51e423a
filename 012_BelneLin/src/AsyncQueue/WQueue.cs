/*
 * A named first-in, first-out work queue that hands each item to a processing callback on
 * background workers started through ThreadManager, with at most ThreadMaxCount workers at once.
 * EnqueueItem adds to a list under m_syncObject and calls startProcessQueue, which reserves a
 * worker slot and schedules processQueue; each worker takes items from the head until the list is
 * empty, the queue is suspended, or the list is replaced. StartQueue must run first, since a null
 * list means stopped and every operation then returns early or false. Each start creates a new
 * list, and workers compare the list they captured with the current one to tell if the queue was
 * stopped or restarted under them. The queue registers itself with QueueManager on start and
 * unregisters on stop.
 */
using GALVETIX.Lock;
using static GALVETIX.Logger.Settings;
using BelneLin.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BelneLin.AsyncQueue
{
    /// <summary>
    /// Параллельная очередь
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class WQueue<T> : IQueue
        where T : class
    {
        #region Fields
        private string m_name;

        /// <summary>
        /// Null while the queue is stopped; StartQueue puts a new instance here each time, so a
        /// list reference identifies one run of the queue.
        /// </summary>
        private List<T> m_innerQueue;

        /// <summary>
        /// Called once per dequeued item, outside the lock, on a worker thread.
        /// </summary>
        private Action<T> m_itemProcessor;

        private object m_syncObject = new object();

        /// <summary>
        /// Number of reserved worker slots; volatile so the wait loop in StopQueue sees decrements
        /// made by workers without taking the lock.
        /// </summary>
        private volatile int m_threadCount;

        /// <summary>
        /// With the default of one, items are processed strictly one after another in enqueue
        /// order.
        /// </summary>
        private int m_threadMaxCount = 1;

        /// <summary>
        /// Read and written without the lock; workers check it only after finishing an item, so a
        /// suspension takes effect between items.
        /// </summary>
        private bool m_suspended;

        /// <summary>
        /// Runs only while suspended, so SuspendTime measures how long the current suspension has
        /// lasted.
        /// </summary>
        private Stopwatch m_suspendTime = new Stopwatch();

        private bool m_suspendOnError;

        private bool m_resumeOnEnqueue;

        #endregion

        #region Properties
        /// <summary>
        /// Идентификатор очереди
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="name">Имя очереди</param>
        /// <param name="queueProcessor">Обработчик очереди</param>
        public WQueue(string name, IAQueueItemProcessor<T> queueProcessor)
        {
            this.m_name = name;
            // Only Process is bound; the processor's Enqueue methods are not called by this class.
            this.m_itemProcessor = queueProcessor.Process;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="name">Имя очереди</param>
        /// <param name="itemProcessor">Обработчик элемента очереди</param>
        public WQueue(string name, Action<T> itemProcessor)
        {
            this.m_name = name;
            this.m_itemProcessor = itemProcessor;
        }

        /// <summary>
        /// Синхронизирующий объект
        /// </summary>
        public object SyncObject => this.m_syncObject;

        /// <summary>
        /// Тип очереди
        /// </summary>
        public string TypeName => nameof(WQueue<T>);

        /// <summary>
        /// Название очереди
        /// </summary>
        public string Name => this.m_name;

        /// <summary>
        /// Запущена ли очередь
        /// </summary>
        public bool Started
        {
            get
            {
                // Read without the lock, so the answer may already be stale when the caller uses
                // it.
                return this.m_innerQueue != null;
            }
        }

        /// <summary>
        /// Количество элементов
        /// </summary>
        public int ItemCount
        {
            get
            {
                using (LockManager.Lock(this.m_syncObject))
                {
                    if (this.m_innerQueue == null)
                    {
                        return 0;
                    }

                    return this.m_innerQueue.Count;
                }
            }
        }

        /// <summary>
        /// Кол-во обрабатываемых потоков
        /// </summary>
        public int ThreadCount { get => this.m_threadCount; }

        /// <summary>
        /// Максимальное число потоков
        /// </summary>
        public int ThreadMaxCount
        {
            get => this.m_threadMaxCount;
            // Values below one are raised to one, so 0 or -5 both give a single worker.
            set { this.m_threadMaxCount = Math.Max(1, value); }
        }

        /// <summary>
        /// Приостанавливать очередь в случает ошибки
        /// </summary>
        public bool SuspendOnError
        {
            get => this.m_suspendOnError;
            set { this.m_suspendOnError = value; }
        }

        /// <summary>
        /// Восстанавливать работу очереди в случает добавления элемента
        /// </summary>
        public bool ResumeOnEnqueue
        {
            get => this.m_resumeOnEnqueue;
            set { this.m_resumeOnEnqueue = value; }
        }

        /// <summary>
        /// Кол-во миллисекунд приостановки работы очереди
        /// </summary>
        public TimeSpan SuspendTime
        {
            get
            {
                // Returns zero rather than the stopwatch value whenever the queue is not
                // suspended.
                if (this.m_suspended)
                {
                    return this.m_suspendTime.Elapsed;
                }

                return TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Остановлена ли очередь
        /// </summary>
        public bool IsQueueSuspended { get => this.m_suspended; }

        /// <summary>
        /// Запущена ли очередь
        /// </summary>
        public bool IsStarted { get => this.m_innerQueue != null; }
        #endregion

        #region Methods
        /// <summary>
        /// Запуск очереди
        /// </summary>
        public void StartQueue()
        {
            try
            {
                using (LockManager.Lock(this.m_syncObject))
                {
                    // Discards any previous run first: pending items are cleared, the count is
                    // reset, and old workers see a different list and exit.
                    this.StopForce();

                    try
                    {
                        this.m_innerQueue = new List<T>();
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
                // Runs even if creating the list failed, so the queue is registered either way.
                QueueManager.Register(this);
            }
        }

        /// <summary>
        /// Остановка очереди
        /// </summary>
        public void StopQueue()
        {
            try
            {
                using (LockManager.Lock(this.m_syncObject))
                {
                    if (this.m_innerQueue == null)
                    {
                        // Returning here still passes through the outer finally, so an already
                        // stopped queue is unregistered again.
                        return;
                    }
                }

                try
                {
                    // The list is left in place while waiting, so running workers keep draining
                    // pending items; the wait ends once every worker has left or C_WAIT_STOP_QUEUE
                    // has passed, polling every 10 ms.
                    if (this.m_threadCount > 0)
                    {
                        var watch = new Stopwatch();
                        watch.Start();

                        while (this.m_threadCount > 0 && watch.Elapsed < Constants.C_WAIT_STOP_QUEUE)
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
                    using (LockManager.Lock(this.m_syncObject))
                    {
                        // Workers still running after the timeout find the list replaced by null
                        // and exit without touching the count reset here.
                        this.m_innerQueue = null;
                        this.m_threadCount = 0;
                    }
                }
            }
            finally
            {
                QueueManager.Unregister(this);
            }
        }
        /// <summary>
        /// Остановка очереди
        /// </summary>
        public void StopForce()
        {
            try
            {
                using (LockManager.Lock(this.m_syncObject))
                {
                    if (this.m_innerQueue == null)
                    {
                        return;
                    }

                    try
                    {
                        // Unlike StopQueue, pending items are dropped at once rather than drained.
                        this.m_innerQueue.Clear();
                    }
                    catch
                    {

                    }
                    finally
                    {
                        this.m_innerQueue = null;
                        this.m_threadCount = 0;
                    }
                }
            }
            finally
            {
                QueueManager.Unregister(this);
            }
        }

        /// <summary>
        /// Приостановить работу очереди
        /// </summary>
        public void SuspendQueue()
        {
            // Repeated calls keep the first start time, so SuspendTime counts from the earliest
            // suspension.
            if (this.m_suspended == false)
            {
                this.m_suspendTime.Restart();
                this.m_suspended = true;
            }
        }

        /// <summary>
        /// Продолжить работу очереди
        /// </summary>
        public void ResumeQueue()
        {
            if (this.m_suspended)
            {
                this.m_suspended = false;
                this.m_suspendTime.Reset();

                // Starts at most one worker; further workers up to the maximum start only on later
                // enqueues or when a worker finishes.
                if (this.m_innerQueue != null && this.ItemCount > 0)
                {
                    this.startProcessQueue();
                }
            }
        }
        /// <summary>
        /// Удалить элементы из очереди
        /// </summary>
        public void ClearPendingData()
        {
            using (LockManager.Lock(this.m_syncObject))
            {
                if (this.m_innerQueue == null)
                {
                    return;
                }

                this.m_innerQueue.Clear();
            }
        }
        /// <summary>
        /// Добавление элемента в обработку
        /// </summary>
        /// <param name="item">Добавляемый объект</param>
        public bool EnqueueItem(T item)
        {
            using (LockManager.Lock(this.m_syncObject))
            {
                if (this.m_innerQueue == null)
                {
                    return false;
                }

                this.m_innerQueue.Add(item);
            }

            // An enqueue lifts any suspension here, including one caused by a failed item under
            // SuspendOnError.
            if (this.m_resumeOnEnqueue)
            {
                this.m_suspended = false;
                this.m_suspendTime.Reset();
            }

            if (this.m_suspended == false)
            {
                // Each enqueue can add one worker, so with a maximum of 3 and five quick enqueues
                // up to three workers run together.
                this.startProcessQueue();
            }

            return true;
        }
        /// <summary>
        /// Удаление элемента из очереди на обработку
        /// </summary>
        /// <returns>Элемент очереди</returns>
        public T DequeueItem()
        {
            using (LockManager.Lock(this.m_syncObject))
            {
                if (this.m_innerQueue == null || this.m_innerQueue.Count == 0)
                {
                    // T is a reference type, so this returns null both when stopped and when
                    // empty.
                    return default(T);
                }

                // Removing index 0 shifts every remaining element, so each removal costs time
                // proportional to the list length.
                var item = this.m_innerQueue[0];
                this.m_innerQueue.RemoveAt(0);

                return item;
            }
        }

        /// <summary>
        /// Удаление элемента
        /// </summary>
        /// <param name="item">Удаляемый элемент</param>
        public void RemoveItem(T item)
        {
            using (LockManager.Lock(this.m_syncObject))
            {
                if (this.m_innerQueue == null || this.m_innerQueue.Count == 0)
                {
                    return;
                }

                // Removes only the first element equal to item under the type's default equality.
                this.m_innerQueue.Remove(item);
            }
        }

        /// <summary>
        /// Проверка нахождения элемента в очереди
        /// </summary>
        /// <param name="item">Проверяемый элемент очереди</param>
        /// <returns>true - элемент найден</returns>
        public bool Contains(T item)
        {
            using (LockManager.Lock(this.m_syncObject))
            {
                if (this.m_innerQueue == null)
                {
                    return false;
                }

                return this.m_innerQueue.Contains(item);
            }
        }

        /// <summary>
        /// Проверка нахождения элемента в очереди
        /// </summary>
        /// <param name="match">Функция проверки элемента очереди</param>
        /// <returns>true - элемент найден</returns>
        public bool Exists(Predicate<T> match)
        {
            using (LockManager.Lock(this.m_syncObject))
            {
                if (this.m_innerQueue == null)
                {
                    return false;
                }

                // The predicate runs while the lock is held, so it should not wait on other calls
                // to this queue.
                return this.m_innerQueue.Exists(match);
            }
        }

        /// <summary>
        /// Перебрать все элементы в очереди
        /// </summary>
        /// <returns>Enumerator</returns>
        public IEnumerable<T> EnumAllItems()
        {
            // In an iterator the lock is taken at the first MoveNext and held until the loop ends
            // or the enumerator is disposed, so the caller's loop body runs under it.
            using (LockManager.Lock(this.m_syncObject))
            {
                if (this.m_innerQueue == null)
                {
                    yield break;
                }

                foreach (var item in this.m_innerQueue)
                {
                    // Null elements stay in the list but are not yielded.
                    if (item != null)
                    {
                        yield return item;
                    }
                }
            }
        }
        #endregion

        #region Private methods
        private void startProcessQueue()
        {
            List<T> queue;

            using (LockManager.Lock(this.m_syncObject))
            {
                // A slot is reserved only when one is free and there is work; otherwise the
                // already running workers will pick up the new item.
                if (this.m_threadCount >= this.m_threadMaxCount || this.m_innerQueue == null || this.m_innerQueue.Count == 0)
                {
                    return;
                }

                this.m_threadCount++;
                // Captured under the lock so the worker and the failure handlers below can tell
                // whether a restart happened in the meantime.
                queue = this.m_innerQueue;
            }

            try
            {
                // The completion callback only acts on failure, releasing the slot reserved above
                // if the same run is still active.
                ThreadManager.QueueUserWorkItem("WQueue: " + this.m_name, () => this.processQueue(queue), null, (success, ex) =>
                {
                    if (success == false)
                    {
                        Logger.Settings.Logger.WriteLog(ex);
                        using (LockManager.Lock(this.m_syncObject))
                        {
                            if (this.m_innerQueue == queue && this.m_threadCount > 0)
                            {
                                this.m_threadCount--;
                            }
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.Settings.Logger.WriteLog(ex);

                using (LockManager.Lock(this.m_syncObject))
                {
                    // Scheduling itself threw, so no worker will ever release the slot reserved
                    // above.
                    if (this.m_innerQueue == queue && this.m_threadCount > 0)
                    {
                        this.m_threadCount--;
                    }
                }
            }
        }

        private void processQueue(List<T> queue)
        {
            // True while this worker still holds its slot; each path that releases the slot sets
            // it to false so the finally block does not release it twice.
            bool normalFinish = true;

            try
            {
                do
                {
                    T item;

                    using (LockManager.Lock(this.m_syncObject))
                    {
                        if (this.m_innerQueue != queue || this.m_innerQueue.Count == 0)
                        {
                            // Guarded because StopQueue and StopForce reset the count to zero while
                            // workers may still be running; a worker whose list was replaced holds no slot.
                            if (this.m_innerQueue == queue && this.m_threadCount > 0)
                            {
                                this.m_threadCount--;
                            }

                            normalFinish = false;
                            return;
                        }

                        // The item is taken under the lock but processed after the lock is
                        // released, so other threads can enqueue meanwhile.
                        item = this.m_innerQueue[0];
                        this.m_innerQueue.RemoveAt(0);
                    }

                    try
                    {
                        // With no processor set, dequeued items are simply discarded.
                        this.m_itemProcessor?.Invoke(item);
                    }
                    catch (Exception ex)
                    {
                        if (this.m_suspendOnError)
                        {
                            // With SuspendOnError the exception is not logged; the queue suspends
                            // and this worker leaves the loop after the item is put back.
                            this.m_suspendTime.Restart();
                            this.m_suspended = true;

                            using (LockManager.Lock(this.m_syncObject))
                            {
                                // The queue was stopped while the item ran; the item is dropped
                                // and the slot was already released by the stop.
                                if (this.m_innerQueue != queue)
                                {
                                    normalFinish = false;
                                    return;
                                }

                                // Put back at the head so the failed item is retried first once
                                // the queue resumes.
                                this.m_innerQueue.Insert(0, item);
                            }
                        }
                        else
                        {
                            // Without SuspendOnError the failed item is dropped after logging and
                            // the loop moves on.
                            Logger.Settings.Logger.WriteLog(ex);
                        }
                    }
                }
                while (this.m_suspended == false);

                using (LockManager.Lock(this.m_syncObject))
                {
                    // Leaving the loop because of suspension gives up the slot so that a later
                    // resume or enqueue can start a new worker.
                    if (this.m_innerQueue == queue && this.m_threadCount > 0)
                    {
                        this.m_threadCount--;
                    }

                    normalFinish = false;
                }

                // Resumed meanwhile: ResumeQueue found this worker's slot still taken and started none.
                if (!this.m_suspended)
                {
                    this.startProcessQueue();
                }
            }
            catch (Exception ex)
            {
                // Any exception that escapes the loop is logged here; the finally block then gives
                // up the slot if it is still held.
                Logger.Settings.Logger.WriteLog(ex);
            }
            finally
            {
                if (normalFinish)
                {
                    using (LockManager.Lock(this.m_syncObject))
                    {
                        if (this.m_innerQueue == queue && this.m_threadCount > 0)
                        {
                            this.m_threadCount--;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
