/*
 * Wraps Monitor locking with deadlock handling. A thread that enters an object gets a LockItem,
 * kept in a shared dictionary under that object until its entry count falls back to zero. If a
 * wait times out, LockInternal looks up the current holder, logs its details and stack, aborts the
 * holder's thread and tries again. After several such attempts it throws instead. Every successful
 * Lock call must be paired with Dispose on the returned item, which releases the monitor.
 */
namespace GALVETIX.Audio.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;
    using System.Threading;

    internal static class LockManager
    {
        #region Private Fields

        /// <summary>
        /// Maps each object currently entered to its LockItem; every read and write happens inside
        /// lock on the dictionary itself.
        /// </summary>
        private static Dictionary<object, LockItem> m_locks = new Dictionary<object, LockItem>();

        /// <summary>
        /// One second, the wait used by every overload except the one that takes a timeout.
        /// </summary>
        private static TimeSpan C_LOCK_WAIT_TIMEOUT = new TimeSpan(0, 0, 1);

        /// <summary>
        /// Private object entered only through LockAudio, so audio callers share one lock.
        /// </summary>
        private static object m_audioSyncRoot = new object();

        #endregion Private Fields

        #region Public Classes

        /// <summary>
        /// Handed back by Lock; its Dispose undoes one entry on the object.
        /// </summary>
        public class LockItem : IDisposable
        {
            #region Private Fields

            private object m_obj;

            /// <summary>
            /// Counts nested entries, since Monitor lets the holding thread enter the same object
            /// again; the dictionary entry is removed only when this reaches zero.
            /// </summary>
            private int m_linkCount;

            private DateTime m_createTime;

            private DateTime m_lastTime;

            /// <summary>
            /// The thread that made the most recent entry; it is the one aborted when another
            /// thread times out waiting.
            /// </summary>
            private Thread m_lockThread;

            #endregion Private Fields

            #region Public Constructors

            public LockItem(object obj)
            {
                this.m_obj = obj;
                this.m_createTime = DateTime.Now;
            }

            #endregion Public Constructors

            #region Public Methods

            public void Dispose()
            {
                if (this.m_obj != null)
                {
                    // Kept in a local because m_obj is set to null when the count reaches zero,
                    // yet Monitor.Exit still needs the object.
                    var obj = this.m_obj;
                    try
                    {
                        this.m_linkCount--;
                        if (this.m_linkCount == 0)
                        {
                            lock (LockManager.m_locks)
                            {
                                LockManager.m_locks.Remove(this.m_obj);
                                this.m_obj = null;
                            }
                        }
                    }
                    catch
                    {
                        // ignored
                    }

                    try
                    {
                        // Thread.ResetAbort cancels an abort already requested on the current
                        // thread, so a holder that was aborted and is now releasing can carry on.
                        // It applies only when the disposing thread is the recorded holder.
                        if ((this.m_lockThread == Thread.CurrentThread) && (Thread.CurrentThread.ThreadState & System.Threading.ThreadState.AbortRequested) != 0)
                        {
                            Thread.ResetAbort();
                            AudioLogger.WriteLog(AudioLogSeverity.Warning, string.Format("LockManager: Thread [{0}] ResetAbort", Thread.CurrentThread.ManagedThreadId));
                        }
                    }
                    catch
                    {
                        // ignored
                    }

                    try
                    {
                        // Each step has its own try, so a failure in bookkeeping or in ResetAbort
                        // does not stop the monitor from being released.
                        Monitor.Exit(obj);
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }

            #endregion Public Methods

            #region Internal Methods

            /// <summary>
            /// Called only after the monitor has been acquired, so the count, time and holder are
            /// updated by the owning thread.
            /// </summary>
            internal void MonitorEnter()
            {
                this.m_linkCount++;
                this.m_lastTime = DateTime.Now;
                this.m_lockThread = Thread.CurrentThread;
            }

            internal void KillLockingThread()
            {
                try
                {
                    this.m_lockThread.Abort();
                }
                catch
                {
                    // ignored
                }
            }

            /// <summary>
            /// Builds the text logged or thrown on a timeout. "Locked Thread" is the waiting caller
            /// and "Locking Thread" is the recorded holder.
            /// </summary>
            internal string GetCallDump()
            {
                var callDump = new StringBuilder();
                callDump.AppendLine("Lock Date: " + DateTime.Now.ToString("d") + " " + DateTime.Now.ToString("HH:mm:ss.fff"));
                callDump.AppendLine(string.Format("Locked Thread: [{0}] {1}", Thread.CurrentThread.ManagedThreadId, Thread.CurrentThread.Name));
                callDump.AppendLine(string.Format("Locking Thread: [{0}] {1}", this.m_lockThread.ManagedThreadId, this.m_lockThread.Name));

                callDump.AppendLine("Create Lock: " + this.m_createTime.ToString("d") + " " + this.m_createTime.ToString("HH:mm:ss.fff"));
                callDump.AppendLine("Last Lock: " + this.m_lastTime.ToString("d") + " " + this.m_lastTime.ToString("HH:mm:ss.fff"));
                callDump.AppendLine("------------- Locking Thread Call Stack Begin --------------");
                try
                {
                    // Reading another thread's stack can throw; the exception message is written
                    // in its place.
                    callDump.Append(new StackTrace(this.m_lockThread, false).ToString());
                }
                catch (Exception ex)
                {
                    callDump.AppendLine(ex.Message);
                }

                callDump.AppendLine("------------- Locking Thread Call Stack End --------------");
                return callDump.ToString();
            }

            #endregion Internal Methods
        }

        #endregion Public Classes

        #region Public Methods

        public static LockItem Lock(object obj)
        {
            // Uses the object's ToString as the description in log and exception text.
            return Lock(obj, C_LOCK_WAIT_TIMEOUT, obj?.ToString());
        }

        public static LockItem Lock(object obj, string description)
        {
            return Lock(obj, C_LOCK_WAIT_TIMEOUT, description);
        }

        public static LockItem LockAudio()
        {
            return Lock(m_audioSyncRoot, C_LOCK_WAIT_TIMEOUT, "LockAudio.AudioSyncRoot");
        }

        public static LockItem Lock(object obj, TimeSpan timeout, string description)
        {
            return LockInternal(obj, timeout, description, 1);
        }

        #endregion Public Methods

        #region Private Methods

        private static LockItem LockInternal(object obj, TimeSpan timeout, string description, int attemtNo)
        {
            if (obj == null)
            {
                throw new InvalidOperationException("NULL Locking object");
            }

            LockItem lockItem;
            // Timing out here is treated as a deadlock.
            if (!Monitor.TryEnter(obj, timeout))
            {
                lock (m_locks)
                {
                    m_locks.TryGetValue(obj, out lockItem);
                }

                if (lockItem != null)
                {
                    // Attempts 1 to 4 each abort the holder and retry, and attempt 5 throws. With
                    // the one-second default, a caller waits about five seconds in total before
                    // the exception.
                    if (attemtNo < 5)
                    {
                        AudioLogger.WriteLog(new Exception("Deadlock detected on object " + description + Environment.NewLine + "Abort locking thread" + Environment.NewLine + lockItem.GetCallDump()));
                        lockItem.KillLockingThread();
                        return LockInternal(obj, timeout, description, ++attemtNo);
                    }
                    else
                    {
                        throw new Exception("Deadlock detected on object " + description + Environment.NewLine + lockItem.GetCallDump());
                    }
                }
                else
                {
                    // No recorded holder means there is no thread to abort, so it fails at once.
                    throw new Exception("Deadlock detected on object " + description);
                }
            }
            else
            {
                lock (m_locks)
                {
                    // A nested entry by the same thread finds the existing item and reuses it, so
                    // one item can cover several entries.
                    if (!m_locks.TryGetValue(obj, out lockItem))
                    {
                        lockItem = new LockItem(obj);
                        m_locks.Add(obj, lockItem);
                    }
                }

                lockItem.MonitorEnter();
                return lockItem;
            }
        }

        #endregion Private Methods
    }
}
