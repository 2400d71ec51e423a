/*
 * Keeps a process-wide registry of queues keyed by their Id. The registry supports restarting or
 * clearing one queue or all of them, and producing a text summary. Each operation copies the
 * matching queues into an array under m_syncRoot and then works outside the lock. StopQueue and
 * StartQueue themselves unregister and register, which changes the dictionary, so this order is
 * needed.
 */
using static GALVETIX.Logger.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BelneLin.AsyncQueue
{
    public static class QueueManager
    {
        private static object m_syncRoot = new object();
        private static Dictionary<Guid, IQueue> m_queues = new Dictionary<Guid, IQueue>();

        public static void Register(IQueue queue)
        {
            lock (m_syncRoot)
            {
                // Dictionary.Add throws ArgumentException if the same Id is already registered.
                m_queues.Add(queue.Id, queue);
            }
        }

        public static void Unregister(IQueue queue)
        {
            lock (m_syncRoot)
            {
                // An Id that is not registered is ignored.
                m_queues.Remove(queue.Id);
            }
        }

        public static void RestartQueue(Guid id)
        {
            IQueue[] queues;
            lock (m_syncRoot)
            {
                // Guid.Empty selects every registered queue. An unknown Id selects none, so the
                // call does nothing.
                if (id.Equals(Guid.Empty))
                {
                    queues = m_queues.Values.ToArray();
                }
                else if (m_queues.TryGetValue(id, out var queue))
                {
                    queues = new IQueue[] { queue };
                }
                else
                {
                    queues = new IQueue[0];
                }
            }
            foreach (var queue in queues)
            {
                try
                {
                    try
                    {
                        queue.StopQueue();
                    }
                    finally
                    {
                        // Runs in a finally block, so the queue is started again even when its
                        // stop throws. A failure is logged, and the remaining queues are still
                        // processed.
                        queue.StartQueue();
                    }
                }
                catch (Exception ex)
                {
                    GALVETIX.Logger.Settings.Logger.WriteLog(ex);
                }
            }
        }

        public static void ClearQueue(Guid id)
        {
            IQueue[] queues;
            lock (m_syncRoot)
            {
                if (id.Equals(Guid.Empty))
                {
                    queues = m_queues.Values.ToArray();
                }
                else if (m_queues.TryGetValue(id, out var queue))
                {
                    queues = new IQueue[] { queue };
                }
                else
                {
                    queues = new IQueue[0];
                }
            }
            foreach (var queue in queues)
            {
                try
                {
                    // Exceptions are logged per queue, so one failing queue does not stop the
                    // others from being cleared.
                    queue.ClearPendingData();
                }
                catch (Exception ex)
                {
                    GALVETIX.Logger.Settings.Logger.WriteLog(ex);
                }
            }
        }

        public static string Dump()
        {
            StringBuilder sbDump = new StringBuilder();
            IQueue[] queues;
            lock (m_syncRoot)
            {
                queues = m_queues.Values.ToArray();
            }
            int totalItemCount = 0;
            int totalThreadCount = 0;
            // Counts are read outside the lock, so the totals describe a moment that may already
            // have changed. Example: an AQueue2 with 3 items and 1 thread plus a GQueue with 2
            // items and 0 threads gives "Total: 2 queues, 5 items, 1 threads".
            foreach (var queue in queues)
            {
                int itemCount = queue.ItemCount;
                int threadCount = queue.ThreadCount;
                int threadMaxCount = queue.ThreadMaxCount;
                totalItemCount += itemCount;
                totalThreadCount += threadCount;
                sbDump.AppendLine($"{queue.TypeName} '{queue.Name}': {itemCount} items, {threadCount} of {threadMaxCount} threads, id={queue.Id}");
            }
            return $"Total: {queues.Length} queues, {totalItemCount} items, {totalThreadCount} threads" + Environment.NewLine + sbDump.ToString();
        }
    }
}
