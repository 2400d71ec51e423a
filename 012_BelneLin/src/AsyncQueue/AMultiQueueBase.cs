/*
 * Runs one background worker that drains a FIFO list of records and passes each to the subclass's
 * TryProcess. EnqueueItem appends under m_syncQueue and sets m_waitEvent. The worker waits on that
 * event, removes the head under the same lock, processes it outside the lock, and resets the event
 * only when the list is empty. Start and stop are serialized on m_syncObject through LockManager.
 * Stopping appends a null marker that TryProcess rejects, which ends the loop, and then the list,
 * task and flag are cleared. ForkWorkThread hands the loop to a new task; the old loop exits once
 * m_workThreadId no longer matches its thread.
 */
using GALVETIX.Lock;
using static GALVETIX.Logger.Settings;
using BelneLin.Common;
using GALVETIX.Time;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace BelneLin.AsyncQueue
{
    /// <summary>
    /// Queue that processes incoming recordings in a separate thread.
    /// </summary>
    public abstract class AMultiQueueBase : IQueue, IDisposable
    {
        /// <summary>
        /// Pending records in arrival order. The field is null while the queue is stopped, and the
        /// public members treat null as nothing to do. A null entry in the list is the stop marker.
        /// </summary>
        private List<object> m_innerQueue;
        /// <summary>
        /// Serializes StartQueue, StopQueue and StopForce. It is also exposed as SyncObject.
        /// </summary>
        private readonly object m_syncObject = new object();
        /// <summary>
        /// Guards m_innerQueue and every Set/Reset of m_waitEvent. Because the worker's empty check
        /// and Reset happen under this lock, a Set from an enqueue cannot be lost between them.
        /// </summary>
        private readonly object m_syncQueue = new object();
        /// <summary>
        /// Manual reset: the event stays signaled while items remain, so the worker keeps looping
        /// without blocking until the list drains.
        /// </summary>
        private ManualResetEvent m_waitEvent = new ManualResetEvent(false);
        
        private System.Threading.Tasks.Task m_workTask;
        /// <summary>
        /// Managed thread id of the task that currently owns the loop. ProcessQueue sets it on
        /// entry, and an older loop compares against it to learn that it has been replaced.
        /// </summary>
        private int m_workThreadId;

        private bool m_started;
        public Guid Id { get; } = Guid.NewGuid();

        private string m_name;

        protected AMultiQueueBase(string name, uint maxItems = uint.MaxValue)
        {
            m_name = name;
            MaxItems = maxItems;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // StopForce ends the worker before the event it waits on is disposed. ProcessQueue
            // reaches the event only through ?., so the null assigned below is tolerated.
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

        /// <summary>
        /// Return false to stop the queue. If this throws, the exception is logged, the record is
        /// lost and the worker continues.
        /// </summary>
        protected abstract bool TryProcess(object record);

        /// <summary>
        /// inherited description.
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
        }

        /// <summary>
        /// inherited description.
        /// </summary>
        public string TypeName { get { return "AQueue"; } }

        /// <summary>
        /// inherited description.
        /// </summary>
        public object SyncObject { get { return m_syncObject; } }

        /// <summary>
        /// inherited description.
        /// </summary>
         public bool Started { get { return m_started; } }

        /// <summary>
        /// inherited description.
        /// </summary>
        public uint MaxItems { get; }

        /// <summary>
        /// inherited description.
        /// </summary>
        public int ItemCount { get { lock (m_syncQueue) { return m_innerQueue?.Count ?? 0; } } }

        /// <summary>
        /// inherited description.
        /// </summary>
        public int ThreadCount { get { return 1; } }

        /// <summary>
        /// inherited description.
        /// </summary>
        public int ThreadMaxCount { get { return 1; } }

        /// <summary>
        /// Any running worker is stopped first. Its queued items get handled up to the stop timeout
        /// and are then discarded along with the old list, before a fresh list and task are
        /// created.
        /// </summary>
        public void StartQueue()
        {
            try
            {
                using (LockManager.Lock(m_syncObject))
                {
                    StopQueue();

                    try
                    {
                        // m_started must be true before the task starts. Otherwise ProcessQueue
                        // would see false on its first check, clear the list and exit.
                        m_started = true;
                        m_innerQueue = new List<object>();

                        m_workTask = ThreadManager.StartTask("AQueue: " + m_name, ProcessQueue);
                    }
                    catch
                    {
                        StopQueue();
                        throw;
                    }
                }
            }
            finally
            {
                // Registration sits in finally, so it runs even when starting throws.
                QueueManager.Register(this);
            }
        }

        /// <summary>
        /// Graceful stop. It returns at once when already stopped, which is detected by the null
        /// list.
        /// </summary>
        public void StopQueue()
        {
            try
            {
                using (LockManager.Lock(m_syncObject))
                {
                    if (m_innerQueue == null) return;
                    
                    try
                    {
                        if (m_workTask != null)
                        {
                            lock (m_syncQueue)
                            {
                                // The marker is appended behind existing items, so the worker
                                // handles everything queued earlier before TryProcess rejects the
                                // null and the loop ends.
                                m_innerQueue.Add(null);
                                m_waitEvent.Set();
                            }

                            Stopwatch waiter = new Stopwatch();
                            waiter.Start();
                            // Polls every 10 ms for up to Constants.C_WAIT_STOP_QUEUE. If the
                            // limit passes, a warning is logged and the fields are reset anyway;
                            // the old task leaves once it next checks its flags.
                            while ((!m_workTask.IsCompleted) && (waiter.Elapsed < Constants.C_WAIT_STOP_QUEUE))
                            {
                                ThreadManager.Sleep(10);
                            }

                            if (!m_workTask.IsCompleted)
                            {
                                Logger.Settings.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Warning, "The queue " + m_name + " is not stopped");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Settings.Logger.WriteLog(ex);
                    }
                    finally
                    {
                        // Runs even after an error, so the queue always ends in the stopped state.
                        m_started = false;
                        m_innerQueue = null;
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
        /// Like StopQueue, but it discards pending records first, waits up to
        /// Constants.C_WAIT_STOP_QUEUE_FORCE, and swallows errors without logging them.
        /// </summary>
        public void StopForce()
        {
            try
            {
                using (LockManager.Lock(m_syncObject))
                {
                    if (m_innerQueue == null) return;

                    try
                    {
                        if (m_workTask != null)
                        {
                            lock (m_syncQueue)
                            {
                                // Clearing before adding the marker makes the null the only entry.
                                // The worker then stops after at most the record it is currently
                                // handling.
                                m_innerQueue.Clear();
                                m_innerQueue.Add(null);
                                m_waitEvent.Set();
                            }

                            DateTimeEx start = DateTimeEx.Now;
                            while ((!m_workTask.IsCompleted) && (DateTimeEx.Now - start < Constants.C_WAIT_STOP_QUEUE_FORCE))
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
                        m_started = false;
                        m_innerQueue = null;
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
        /// The unlocked null check is only a shortcut. The ?. inside the lock covers a stop that
        /// nulls the list in between.
        /// </summary>
        public void ClearPendingData()
        {
            if (m_innerQueue != null)
            {
                lock (m_syncQueue)
                {
                    m_innerQueue?.Clear();
                }
            }
        }

        /// <summary>
        /// Starts a replacement worker task. Without force it acts only when called on the current
        /// worker's own thread, such as from inside a handler. The old loop then exits after its
        /// current record, when it sees that m_workThreadId has changed.
        /// </summary>
        public void ForkWorkThread(bool force)
        {
            if (!m_started) return;
            if (m_workTask == null) return;

            if ((!force) && (m_workThreadId != Thread.CurrentThread.ManagedThreadId))
            {
                return;
            }

            m_workTask = ThreadManager.StartTask("AQueue: " + m_name, ProcessQueue);
            lock (m_syncQueue)
            {
                // Re-signals so the new worker takes waiting items at once instead of after its 10
                // s wait timeout.
                if ((m_innerQueue?.Count ?? 0) > 0)
                {
                    m_waitEvent.Set();
                }
            } 
        }

        /// <summary>
        /// Items are silently ignored while the queue is stopped. At MaxItems the oldest entry is
        /// dropped: with MaxItems 3 and [a, b, c], enqueueing d leaves [b, c, d].
        /// </summary>
        public void EnqueueItem(object item)
        {
            if (m_innerQueue == null) return;
            lock (m_syncQueue)
            {
                // Re-checked under the lock because a stop may have nulled the list after the
                // first check.
                if (m_innerQueue == null) return;
                
                if (m_innerQueue.Count >= MaxItems)
                {
                    m_innerQueue.RemoveAt(0);
                }

                m_innerQueue.Add(item);
                // Set under the same lock the worker uses for Reset, so the wakeup cannot be
                // undone before the worker sees the item.
                m_waitEvent.Set();
            }
        }

        public bool Contains(object item)
        {
            if (m_innerQueue == null) return false;
            
            lock (m_syncQueue)
            {
                // List.Contains compares with Equals, whereas Remove(object) matches by reference.
                return m_innerQueue?.Contains(item) ?? false;
            }
        }
        
        public bool Exists(Predicate<object> match)
        {
            if (m_innerQueue == null) return false;

            lock (m_syncQueue)
            {
                return m_innerQueue?.Exists(match) ?? false;
            }
        }
        
        public void Remove(object item)
        {
            if (m_innerQueue == null) return;
            lock (m_syncQueue)
            {
                // == on object compares references, so an equal but distinct instance is not
                // removed.
                m_innerQueue?.RemoveAll(i => i == item);
            }
        }

        public void Remove(Predicate<object> match)
        {
            if (m_innerQueue == null) return;

            lock (m_syncQueue)
            {
                m_innerQueue?.RemoveAll(match);
            }
        }

        /// <summary>
        /// The lock is taken on the first MoveNext and held until enumeration ends or the
        /// enumerator is disposed. Meanwhile enqueues and the worker are blocked. The null stop
        /// marker is skipped.
        /// </summary>
        public System.Collections.Generic.IEnumerable<object> EnumAllItems()
        {
            lock (m_syncQueue)
            {
                if (m_innerQueue != null)
                {
                    foreach (object rec in m_innerQueue)
                    {
                        if (rec != null)
                        {
                            yield return rec;
                        }
                    }
                }
            }
        }
        
        public System.Collections.Generic.IEnumerable<T> EnumAllItems<T>()
        {
            lock (m_syncQueue)
            {
                if (m_innerQueue != null)
                {
                    // OfType<T> yields only non-null items of type T, so the stop marker never
                    // appears.
                    foreach (T rec in m_innerQueue.OfType<T>())
                    {
                        yield return rec;
                    }
                }
            }
        }

        private void ProcessQueue()
        {
            // Claims ownership of the loop; any earlier loop now sees a different id and exits.
            m_workThreadId = Thread.CurrentThread.ManagedThreadId;
            while (true)
            {
                try
                {
                    // Reached after a stop or a rejected record; any leftover records are cleared.
                    if (!m_started)
                    {
                        ClearPendingData();
                        break;
                    }
                    if (m_workThreadId != Thread.CurrentThread.ManagedThreadId)
                    {
                        break;
                    }

                    // The 10 s timeout makes the loop re-check its flags periodically even when no
                    // signal arrives.
                    m_waitEvent?.WaitOne(10000);

                    object item;
                    bool itemPresent;
                    try
                    {
                        if (!m_started) break;
                        if ((m_innerQueue == null)) break;
                        if (m_workThreadId != Thread.CurrentThread.ManagedThreadId)
                        {
                            break;
                        }

                        item = null;
                        itemPresent = true;
                        lock (m_syncQueue)
                        {
                            // When woken with an empty list, by timeout or after draining, the
                            // loop only resets the event below and waits again.
                            if ((m_innerQueue?.Count ?? 0) > 0)
                            {
                                try
                                {
                                    item = m_innerQueue[0];
                                    m_innerQueue.RemoveAt(0);
                                }
                                catch (Exception ex)
                                {
                                    // A failure while removing the head clears m_started and
                                    // leaves the loop.
                                    m_started = false;
                                    Logger.Settings.Logger.WriteLog(ex);
                                    break;
                                }
                            }
                            else
                            {
                                itemPresent = false;
                            }
                        }

                        if (itemPresent)
                        {
                            try
                            {
                                // Runs outside m_syncQueue, so enqueueing and the other list
                                // operations are not blocked while a record is handled.
                                if (!TryProcess(item))
                                {
                                    m_started = false;
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A throwing handler loses only that record; the loop goes on.
                                Logger.Settings.Logger.WriteLog(ex);
                            }
                        }
                    }
                    finally
                    {
                        // Only the current owner resets the event, so a replaced loop cannot clear
                        // a signal meant for its successor. Resetting only on an empty list keeps
                        // the event set while work remains.
                        if (m_workThreadId == Thread.CurrentThread.ManagedThreadId)
                        {
                            lock (m_syncQueue)
                            {
                                if ((m_innerQueue?.Count ?? 0) == 0)
                                {
                                    m_waitEvent?.Reset();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception after a stop ends the loop; otherwise it is logged and the loop
                    // continues.
                    if (!m_started)
                    {
                        break;
                    }

                    Logger.Settings.Logger.WriteLog(ex);
                }
            }
        }
    }
}
