/*
 * Lets many logical queues share one worker. Every GQueue<T> with the same T uses a single static
 * AQueue, and each item is wrapped in a KeyValueClass whose Key is the owning GQueue. m_linkCount
 * counts started instances: the shared queue is started when the count goes from 0 to 1 and
 * force-stopped when it drops back to 0. processItem routes each wrapped item to its owner's
 * delegate and skips owners that are no longer started. The static fields are separate for each
 * closed generic type, so GQueue<A> and GQueue<B> share nothing.
 */
using GALVETIX.Lock;
using BelneLin.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelneLin.AsyncQueue
{
    public class GQueue<T> : IQueue where T : class
    {
        public Guid Id { get; } = Guid.NewGuid();

        /// <summary>
        /// Created on the first start and never set back to null, so later starts reuse the same
        /// instance.
        /// </summary>
        static AQueue<KeyValueClass<GQueue<T>, T>> m_innerQueue = null;
        static int m_linkCount = 0;

        Action<T> m_itemProcessor;
        bool m_started = false;
        string m_name;
        static object m_syncObject = new object();

        public GQueue(string name, IAQueueItemProcessor<T> queueProcessor)
        {
            m_name = name;
            m_itemProcessor = queueProcessor.Process;
        }

        public GQueue(string name, Action<T> itemProcessor)
        {
            m_name = name;
            m_itemProcessor = itemProcessor;
        }

        public string TypeName { get { return "GQueue"; } }
        public string Name { get { return m_name; } }
        public bool Started { get { return m_started; } }

        /// <summary>
        /// Counts by enumerating the shared queue, holding m_syncObject for the whole walk.
        /// </summary>
        public int ItemCount { get { return this.EnumAllItems().Count(); } }
        /// <summary>
        /// Zero because the instance owns no worker. The single shared worker belongs to the inner
        /// queue.
        /// </summary>
        public int ThreadCount { get { return 0; } }
        public int ThreadMaxCount { get { return 0; } }

        public void StartQueue()
        {
            try
            {
                using (LockManager.Lock(m_syncObject))
                {
                    // A started instance returns early, so m_linkCount is incremented at most once
                    // per start/stop cycle.
                    if (m_started)
                        return;
                    try
                    {
                        m_started = true;
                        if (m_innerQueue == null)
                            m_innerQueue = new AQueue<KeyValueClass<GQueue<T>, T>>("Global Queue", true, processItem);
                        if (m_linkCount == 0)
                            m_innerQueue.StartQueue();
                        m_linkCount++;
                    }
                    catch { }
                }
            }
            finally
            {
                QueueManager.Register(this);
            }
        }

        public void StopQueue()
        {
            try
            {
                using (LockManager.Lock(m_syncObject))
                {
                    if (m_innerQueue == null || !m_started)
                        return;
                    try
                    {
                        m_started = false;
                        if (m_linkCount > 0)
                        {
                            m_linkCount--;
                        }
                        // When the last started instance stops, the shared queue is force-stopped.
                        if (m_linkCount == 0)
                        {
                            m_innerQueue.StopForce();
                        }
                    }
                    catch { }
                }
            }
            finally
            {
                QueueManager.Unregister(this);
            }
        }

        public void ClearPendingData()
        {
            lock (m_syncObject)
            {
                var inner = m_innerQueue;
                if (inner == null)
                    return;
                // Removes only this instance's items. The casts to object make the check a
                // reference comparison, so items of other GQueue instances stay queued.
                inner.Remove((i) => { return ((object)i.Key) == this; });
            }
        }

        public void EnqueueItem(T item)
        {
            // Items are dropped silently while this instance is stopped.
            if (m_innerQueue == null || !m_started)
                return;
            m_innerQueue?.EnqueueItem(new KeyValueClass<GQueue<T>, T>(this, item));
        }


        public IEnumerable<T> EnumAllItems()
        {
            lock (m_syncObject)
            {
                if (m_innerQueue != null)
                {
                    // Yields only the values owned by this instance. m_syncObject stays held until
                    // enumeration ends.
                    foreach (var item in m_innerQueue.EnumAllItems().Where((i) => { return ((object)i.Key) == this; }))
                    {
                        yield return item.Value;
                    }
                }
            }
        }

        private static void processItem(KeyValueClass<GQueue<T>, T> item)
        {
            // Items already queued for an instance that has since stopped are discarded when they
            // reach the worker.
            if (!item.Key.m_started)
                return;
            item.Key.m_itemProcessor(item.Value);
        }

    }
}
