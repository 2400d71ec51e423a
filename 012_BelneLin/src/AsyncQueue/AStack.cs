/*
 * Runs a single background task that pops items from a SyncStack and passes each one to a
 * processing delegate. While the stack is empty, the worker polls every 2 ms instead of waiting on
 * an event. StartQueue always stops any previous run and creates a new stack. StopQueue and
 * StopForce push a null stop marker, wait with a timeout, and then null the stack, which also
 * releases a worker still waiting. The public members read m_innerStack into a local once, so a
 * concurrent stop cannot null it between the check and the call. Unlike AQueue2, this class does
 * not register with QueueManager.
 */
using GALVETIX.Lock;
using BelneLin.Common;
using GALVETIX.Time;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace BelneLin.AsyncQueue
{
    public class AStack<T> where T : class
    {
        private SyncStack<T> m_innerStack = null;
        private Task m_workTask = null;
        private Action<T> m_itemProcessor;
        private bool m_started = false;
        private object m_syncObject = new object();
        private bool m_background = false;
        private string m_name;

        public AStack(string name, bool background, IAQueueItemProcessor<T> queueProcessor)
        {
            m_name = name;
            m_background = background;
            m_itemProcessor = queueProcessor.Process;
        }

        public AStack(string name, bool background, Action<T> itemProcessor)
        {
            m_name = name;
            m_background = background;
            m_itemProcessor = itemProcessor;
        }

        public string Name => m_name;

        public void StartQueue()
        {
            using (LockManager.Lock(m_syncObject))
            {
                // Stops the previous worker and discards its stack before creating new ones, so a
                // restart never leaves two workers running.
                StopQueue();
                try
                {
                    m_started = true;
                    m_innerStack = new SyncStack<T>();
                    m_workTask = ThreadManager.StartTask("AStack: " + m_name, processQueue);
                }
                catch
                {
                    // On failure, the new stack and flag are torn down before the exception is
                    // rethrown.
                    StopQueue();
                    throw;
                }
            }
        }

        public void StopQueue()
        {
            using (LockManager.Lock(m_syncObject))
            {
                if (m_innerStack == null)
                    return;
                try
                {
                    if (m_workTask != null)
                    {
                        // постараемся нормально остановить поток
                        m_innerStack.Push(null);
                        DateTimeEx dtStart = DateTimeEx.Now;
                        while (!m_workTask.IsCompleted && DateTimeEx.Now - dtStart < Constants.C_WAIT_STOP_QUEUE)
                        {
                            ThreadManager.Sleep(10);
                        }
                    }
                }
                catch { }
                finally
                {
                    m_started = false;
                    m_innerStack = null;
                    m_workTask = null;
                }
            }
        }

        public void StopForce()
        {
            using (LockManager.Lock(m_syncObject))
            {
                if (m_innerStack == null)
                    return;
                try
                {
                    if (m_workTask != null)
                    {
                        // постараемся нормально остановить поток
                        using (LockManager.Lock(m_innerStack.SyncRoot))
                        {
                            // Clearing and pushing under the stack's SyncRoot leaves the marker as
                            // the only element, so the worker stops after its current item.
                            m_innerStack.Clear();
                            m_innerStack.Push(null);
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
                    m_innerStack = null;
                    m_workTask = null;
                }
            }
        }

        public void ClearPendingData()
        {
            // The stack is read once, because a stop can null m_innerStack at any moment.
            var stack = m_innerStack;
            if (stack == null)
                return;
            using (LockManager.Lock(stack.SyncRoot))
            {
                stack.Clear();
            }
        }

        /// <summary>
        /// Items are dropped when the stack is not started. Pushing null acts as a stop marker.
        /// </summary>
        public void EnqueueItem(T item)
        {
            var stack = m_innerStack;
            if (stack == null)
                return;
            stack.Push(item);
        }

        public void MoveTop(T item)
        {
            var stack = m_innerStack;
            if (stack == null)
                return;
            stack.MoveTop(item);
        }

        public bool Contains(T item)
        {
            var stack = m_innerStack;
            if (stack == null)
                return false;
            return stack.Contains(item);
        }

        public void Remove(T item)
        {
            var stack = m_innerStack;
            if (stack == null)
                return;
            stack.Remove(item);
        }


        private void processQueue()
        {
            while (true)
            {
                try
                {
                    // Polls every 2 ms while the stack is empty. The loop also exits when a stop
                    // clears m_started or nulls the stack.
                    while (m_started && m_innerStack != null && m_innerStack.Count == 0)
                    {
                        ThreadManager.Sleep(2);
                    }

                    if (!m_started)
                    {
                        ClearPendingData();
                        break;
                    }

                    // If a stop nulled the stack after the check above, the exception lands in the
                    // outer catch and the next pass sees m_started false.
                    T item = m_innerStack.Pop();
                    if (item == null)
                    {
                        m_started = false;
                        break;
                    }
                    try
                    {
                        // Processor exceptions are swallowed, so one failing item does not end the
                        // worker.
                        if (m_itemProcessor != null)
                            m_itemProcessor(item);
                    }
                    catch { }
                }
                catch { }
            }
        }

    }
}
