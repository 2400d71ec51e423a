using GALVETIX.Lock;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;


namespace GALVETIX.Audio.Enterprise.WpfPlayer.Logic
{
    /// <summary>
    /// Queue of work.
    /// Each queue has a limited number of threads (one ... many) reading data from the queue.
    /// </summary>
    /// <typeparam name="T">Type of processed item..</typeparam>
    public class WQueue<T> where T : class
    {
        /// <summary>
        /// A name for debug purposes.
        /// </summary>
        private string m_name;

        /// <summary>
        /// Items data.
        /// </summary>
        private List<T> m_innerQueue;

        /// <summary>
        /// The worker routine to be called.
        /// </summary>
        private Action<T> m_itemProcessor;


        // locker
        private object m_syncObject = new object();

        /// <summary>
        /// Current number of process threads.
        /// </summary>
        private int m_threadCount;
        /// <summary>
        /// Max number of process threads.
        /// </summary>
        private int m_threadMaxCount = 1;

      
        /// <summary>
        /// true = the worker process are not runs.
        /// </summary>
        private bool m_suspended;

        /// <summary>
        /// If true, after an process exception the work procedure is suspended afther re-insert the process item into the queue.
        /// </summary>
        private bool m_suspendOnError;


        /// <summary>
        /// If true, on queue enqueue, we start immediately to process the queue.
        /// </summary>
        private bool m_resumeOnEnqueue;
        

        /// <summary>
        /// Complete queue suspension time.
        /// </summary>
        private System.Diagnostics.Stopwatch m_suspendTime = new Stopwatch();

        /// <summary>
        /// Nothing can be enqueued until StartQueue creates the list. With a null itemProcessor,
        /// workers still remove items and drop them.
        /// </summary>
        public WQueue(string name, Action<T> itemProcessor)
        {
            m_name = name;
            m_itemProcessor = itemProcessor;
        }

        /// <summary>
        /// Object used to sync threads.
        /// </summary>
        public object SyncObject
        {
            get
            {
                // Exposed so callers can use the same lock the queue takes around every access to
                // its list.
                return m_syncObject;
            }
        }

        /// <summary>
        /// Items pending from last StartQueue.
        /// </summary>
        public int Count
        {
            get
            {
                using (LockManager.Lock(m_syncObject))
                {
                    if (this.m_innerQueue == null)
                        return 0;
                    return this.m_innerQueue.Count;
                }
            }
        }

        /// <summary>
        /// Max number of process threads.
        /// </summary>
        public int ThreadMaxCount
        {
            get
            {
                return this.m_threadMaxCount;
            }
            set
            {
                // Clamped to at least one, so 0 or -5 becomes 1. Lowering it does not stop running
                // workers; it only limits new starts.
                m_threadMaxCount = Math.Max(1, value);
            }
        }

        /// <summary>
        /// If true, after an process exception the work procedure is suspended afther re-insert the process item into the queue.
        /// </summary>
        public bool SuspendOnError
        {
            get
            {
                return this.m_suspendOnError;
            }
            set
            {
                this.m_suspendOnError = value;
            }
        }

        /// <summary>
        /// If true, on queue enqueue, we start immediately to process the queue.
        /// </summary>
        public bool ResumeOnEnqueue
        {
            get
            {
                return this.m_resumeOnEnqueue;
            }
            set
            {
                this.m_resumeOnEnqueue = value;
            }
        }

        /// <summary>
        /// Complete queue suspension time.
        /// </summary>
        public TimeSpan SuspendTime
        {
            get
            {
                // Zero whenever not suspended; the stopwatch is restarted on each suspension, so
                // this measures only the current one.
                if (m_suspended)
                    return this.m_suspendTime.Elapsed;

                return TimeSpan.Zero;
            }
        }

        /// <summary>
        /// true = the worker process are not runs.
        /// </summary>
        public bool IsQueueSuspended
        {
            get
            {
                return this.m_suspended;
            }
        }

        /// <summary>
        /// If true, the queue are created, if null is not initialized.
        /// </summary>
        public bool IsStarted
        {
            get
            {
                return this.m_innerQueue != null;
            }
        }

        /// <summary>
        /// Initialize the process queue and start the process.
        /// </summary>
        public void StartQueue()
        {
            // if is already started it stop .
            using (LockManager.Lock(m_syncObject))
            {
                // Pending items of a previous run are discarded. Workers still running read the
                // field on each pass, so they go on taking items from the new list.
                StopForce();
                try
                {
                    // create the queue.
                    this.m_innerQueue = new List<T>();
                }
                catch
                {
                    this.StopForce();
                    throw;
                }
            }
        }

        /// <summary>
        /// Try to stop the workers and destroy the queue. THIS CAN HANGS.
        /// </summary>
        public void StopQueue()
        {
            // use lock for safe read.
            using (LockManager.Lock(m_syncObject))
            {
                // if is not strted return.
                if (this.m_innerQueue == null)
                    return;
            }

            // try to suspends and wait the threads.
            try
            {
                // This waits at most 360 ms in 10 ms steps without suspending the workers. After
                // the timeout the list is dropped anyway, and a worker exits at its next check
                // once it sees null.
                if (this.m_threadCount > 0)
                {     
                    var watcher = new Stopwatch();
                    watcher.Start();
                    // wait max 360ms.
                    while (this.m_threadCount > 0 && watcher.ElapsedMilliseconds < 360)
                    {
                        // until timeout wait for worker threads terminate.
                        Thread.Sleep(10);
                    }

                }
            }
            catch
            {
                // error = process threads should be terminated.
            }
            finally
            {
                // destroy queue.
                using (LockManager.Lock(m_syncObject))
                {
                    this.m_innerQueue = null;
                }
            }
        }

        /// <summary>
        /// Destroy pending items in the queue. THIS NOT DESTROY ACTIVE PROCESS FROM THE QUEUE.
        /// </summary>
        public void StopForce()
        {
            // use lock for safe read.
            using (LockManager.Lock(m_syncObject))
            {
                // if is not strted return.
                if (this.m_innerQueue == null)
                    return;

                // destroy queue forced.
                try
                {
                    // clear the queue content.
                    this.m_innerQueue.Clear();
                }
                catch
                {
                }
                finally
                {
                    // destroy queue.
                    this.m_innerQueue = null;
                }
            }
        }

        /// <summary>
        /// Suspend the queue execution.
        /// </summary>
        public void SuspendQueue()
        {
            // already suspended = nothing todo.
            if (m_suspended == false)
            {
                // Suspension takes effect only between items: each worker finishes its current
                // item, then leaves the loop.
                this.m_suspendTime.Restart();
                this.m_suspended = true;
            }
        }

        /// <summary>
        /// Resume the suspended queue.
        /// </summary>
        public void ResumeQueue()
        {
            // already not suspended no thing to do.
            if (m_suspended == true)
            {
                this.m_suspended = false;
                this.m_suspendTime.Reset();

                // if some is queued.
                if (this.m_innerQueue != null && this.Count > 0)
                {
                    // try to get the thread processing if is suspended and has item to process.
                    startProcessQueue();
                }
            }
        }

        /// <summary>
        /// Clear all the pending item from the queue.
        /// Can concide with an item still in process (by another thread).
        /// </summary>
        public void ClearPendingData()
        {
            // use lock for safe read.
            using (LockManager.Lock(m_syncObject))
            {
                // if is not strted return.
                if (this.m_innerQueue == null)
                    return;

                // clear the queue content.
                this.m_innerQueue.Clear();
            }
        }

        /// <summary>
        /// Enqueue a new item to process.
        /// </summary>
        public void EnqueueItem(T item)
        {
            // add the item to the queue.

            // use lock for safe read/write.
            using (LockManager.Lock(m_syncObject))
            {
                // don't create the queue, if not started return.
                if (this.m_innerQueue == null)
                    return;

                // Null items are accepted; they reach the processor, are skipped by EnumAllItems
                // and are indistinguishable from "empty" in DequeueItem.
                this.m_innerQueue.Add(item);
            }

            // RESUME QUEUE if requested.
            if (this.m_resumeOnEnqueue)
            {
                // force state.
                this.m_suspended = false;
                // This also clears a suspension set after a processing error, so the item put back
                // at the front is retried.
                this.m_suspendTime.Reset();
            }

            // if THE QUEUE IS RESUMED (I can process).
            if (this.m_suspended == false)
                startProcessQueue();
            // else the queue is suspended so don't process.
        }

        /// <summary>
        /// Takes from the same list the workers read, so the caller competes with them. Returns
        /// null when the queue is empty or not started.
        /// </summary>
        public T DequeueItem()
        {
            // use lock for safe read.
            using (LockManager.Lock(m_syncObject))
            {
                // if queue exists.
                if (this.m_innerQueue != null)
                {
                    // get the first item from the queue and delete it.
                    if (this.m_innerQueue.Count > 0)
                    {
                        T item = this.m_innerQueue[0];
                        // RemoveAt(0) shifts every remaining item, so each removal costs time
                        // linear in the queue length.
                        this.m_innerQueue.RemoveAt(0);
                        return item;
                    }
                }  
            }
            return default(T);
        }

        /// <summary>
        /// true if the item is preset in the queue.
        /// </summary>
        public bool Contains(T item)
        {
            // use lock for safe read.
            using (LockManager.Lock(m_syncObject))
            {
                if (this.m_innerQueue == null)
                    return false;

                return this.m_innerQueue.Contains(item);
            }
        }

        /// <summary>
        /// This method try to enumerate all the items in the queue.
        /// </summary>
        public IEnumerable<T> EnumAllItems()
        {
            // As an iterator, the lock scope opens on the first MoveNext and stays open until
            // enumeration ends or the enumerator is disposed, holding off enqueues and workers
            // meanwhile.
            using (LockManager.Lock(m_syncObject))
            {
                if (this.m_innerQueue != null)
                {
                    foreach (var item in this.m_innerQueue)
                    {
                        if (item != null)
                            yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// Active the thread if possible.
        /// </summary>
        private void startProcessQueue()
        {
            // LOCK THE QUEUE.
            using (LockManager.Lock(m_syncObject))
            {
                // if i can process one or more item more and i have something to process.
                if (this.m_threadCount < this.m_threadMaxCount && this.m_innerQueue != null && this.m_innerQueue.Count > 0)
                {
                    // reserve a thread.
                    this.m_threadCount++;
                }
                else
                {
                    // EXIT HERE.
                    return;
                }
            }

            // issue the new thread.
            try
            {
                // The count is reserved under the lock before the thread is requested, so
                // concurrent callers cannot exceed ThreadMaxCount; if queuing fails, the catch
                // gives the slot back.
                ThreadPool.QueueUserWorkItem(this.processQueue);
            }
            catch
            {
                // LOCK THE QUEUE.
                using (LockManager.Lock(m_syncObject))
                {
                    // restore m_threadCount.
                    if (this.m_threadCount > 0)
                        this.m_threadCount--;
                }
            }
        }

        /// <summary>
        /// Process the content of the queue.
        /// If there are more items, the next will be processed.
        /// </summary>
        private void processQueue(object state)
        {
            // Makes sure the worker count drops exactly once. Every normal exit clears this flag
            // after decrementing, and the finally covers exceptions thrown outside the per-item
            // catch. The > 0 guards keep the count from going negative.
            bool decreaseWorkerThreadCount = true;
            try
            {
                T item;
                do
                {
                    // LOCK THE QUEUE.
                    using (LockManager.Lock(m_syncObject))
                    {
                        // if the queue is null, or i don't have more item to process EXIT HERE.
                        if (this.m_innerQueue == null || this.m_innerQueue.Count == 0)
                        {
                            // i am the last worker thread so signal to starter that all is finsihed.
                            if (this.m_threadCount > 0)
                                this.m_threadCount--;

                            // worker thread count resolved here.
                            decreaseWorkerThreadCount = false;
                            return;
                        }
                        // get an item from the queue.
                        item = this.m_innerQueue[0];
                        // The item is removed before processing, so Contains and Count no longer
                        // see it while it runs.
                        this.m_innerQueue.RemoveAt(0);
                    }
                    // Without SuspendOnError a failing item is dropped and the loop moves on to
                    // the next one.
                    try
                    {
                        // PROCESS THE ITEM.
                        this.m_itemProcessor?.Invoke(item);
                    }
                    // process queue item error.
                    catch (Exception)
                    {
                        // suspend process on error.
                        if (this.m_suspendOnError)
                        {
                            // ENQUEUE THE ITEM be processed when ResumeQueue is called.
                            this.m_suspendTime.Restart();
                            // The flag is set before the item is put back, so the other workers
                            // also stop after their current item.
                            this.m_suspended = true;

                            // LOCK THE QUEUE.
                            using (LockManager.Lock(m_syncObject))
                            {
                                // if the queue is destroyed exit here.
                                if (this.m_innerQueue == null)
                                {
                                    // i am the last worker thread so signal to starter that all is finsihed.
                                    if (this.m_threadCount > 0)
                                        this.m_threadCount--;

                                    // worker thread count resolved here.
                                    decreaseWorkerThreadCount = false;
                                    // If the queue was destroyed meanwhile, the failed item is not
                                    // kept anywhere.
                                    return;
                                }
                                // Put back at the front so it is the first item retried after a
                                // resume.
                                this.m_innerQueue.Insert(0, item);
                            }
                        }
                        // skip the error and process the next item.
                    }
                } //  WHILE IS NOT SUSPENDED KEEP PROCESSING.
                while (this.m_suspended == false);

                // THE PROCESS QUEUE IS SUSPENDED - EXIT HERE.
                
                // LOCK THE QUEUE.
                using (LockManager.Lock(m_syncObject))
                {
                    // i am the last worker thread so signal to starter that all is finsihed.
                    if (this.m_threadCount > 0)
                        this.m_threadCount--;

                    // worker thread count resolved here.
                    decreaseWorkerThreadCount = false;
                }

                // resumed meanwhile: restart the processing of pending items.
                if (this.m_suspended == false)
                    startProcessQueue();
            }
            finally
            {
                // if worker thread count is not resoled exit from queue resolve the worker thread counter.
                if (decreaseWorkerThreadCount)
                {
                    // LOCK THE QUEUE.
                    using (LockManager.Lock(m_syncObject))
                    {
                        // i am the last worker thread so signal to starter that all is finsihed.
                        if (this.m_threadCount > 0)
                            this.m_threadCount--;
                    }
                }
            }
        }
    }
}
