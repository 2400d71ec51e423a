/*
 * Provides two locking tools keyed by object: LockItem, a disposable wrapper that takes a monitor
 * with a timeout, and a reader-writer lock kept as a per-object state machine in a shared
 * dictionary. Every state change happens while holding the monitor on that dictionary. A caller
 * that must wait releases it, sleeps 2 ms and retries, throwing after five seconds. A pending
 * writer blocks new readers until existing reads end, and the thread holding the write lock may
 * re-enter reads and writes, with each entry counted.
 */
using System;
using System.Collections.Generic;
using System.Threading;
namespace GALVETIX.Common.Threading
{
    /// <summary>
    /// 自旋锁，保证排他访问一个对象
    /// 当Read线程锁定时，其它线程可以Read，而Write则等待
    /// 当Write线程锁定时，其它线程的Read和Write都等待
    /// 当Write在等待Read结束时，新的Read也等待，当Read都结束后，Write才获得锁定
    /// </summary>
    public static class LockManager
    {
        /// <summary>
        /// Shared by all monitor and reader-writer waits unless a timeout is passed to Lock.
        /// </summary>
        public static readonly TimeSpan C_LOCK_WAIT_TIMEOUT = new TimeSpan(0, 0, 5);

        /// <summary>
        /// Empty and Read let readers in; WaitWrite means a writer waits for readers to drain;
        /// AllowWrite means they have drained, and the next BeginWrite takes the lock.
        /// </summary>
        enum LockState
        {
            Empty,
            Read,
            WaitWrite,
            AllowWrite,
            Write
        }
        class LockInfo
        {
            public LockState State;
            /// <summary>
            /// Number of outstanding reads, or of nested read and write entries held by the writing
            /// thread.
            /// </summary>
            public int LockCount;
            /// <summary>
            /// Set only in Write state, so that this thread can re-enter.
            /// </summary>
            public System.Threading.Thread WriteThread;
        }

        /// <summary>
        /// Entries are added on first use and never removed.
        /// </summary>
        static Dictionary<object, LockInfo> m_locks = new Dictionary<object, LockInfo>();

        //记录数据访问状态
        private static LockInfo getLockInfo(object obj)
        { 
            // Callers must hold the monitor on m_locks, since Dictionary isn't safe for concurrent
            // writes.
            LockInfo objLockInfo;
            if (!m_locks.TryGetValue(obj, out objLockInfo))
            {
                objLockInfo = new LockInfo();
                m_locks.Add(obj, objLockInfo);
            }
            return objLockInfo;
        }

        // 锁定当前线程的读权限，只有在当前线程获得写的情况，或没有线程获得写的情况下获得成功
        public static void BeginRead(object obj)
        {
            DateTime dtStart = DateTime.Now;
            while (true)
            {
                using (LockItem li = LockManager.Lock(m_locks))
                {
                    LockInfo objLockInfo = getLockInfo(obj);
                    // WaitWrite and AllowWrite fall to default, so new readers wait behind a
                    // queued writer.
                    switch (objLockInfo.State)
                    {
                        case LockState.Empty:
                            objLockInfo.State = LockState.Read;
                            objLockInfo.LockCount = 1;
                            return;//获得读
                        case LockState.Read:
                            objLockInfo.LockCount++;
                            return;//获得读
                        case LockState.Write:
                            // The writing thread may read its own data; the read is counted in the
                            // write's LockCount and released by EndRead.
                            if(objLockInfo.WriteThread ==System.Threading.Thread.CurrentThread)
                            {
                                objLockInfo.LockCount++;
                                return;//获得读
                            }
                            break;
                        default:
                            break;
                    }
                }
                // Waiting happens outside the dictionary lock so holders can release in the
                // meantime; after five seconds the wait fails.
                if (DateTime.Now - dtStart > C_LOCK_WAIT_TIMEOUT)
                {
                    throw new Exception("Deadlock detected on object " + obj.GetType().FullName);
                }
                System.Threading.Thread.Sleep(2);
            }
        }

        //锁定当前线程的写权限，只有在当前线程获得写的情况，或没有线程获得写和读的情况下获得成功
        public static void BeginWrite(object obj)
        {
            DateTime dtStart = DateTime.Now;
            while (true)
            {
                using (LockItem li = LockManager.Lock(m_locks))
                {
                    LockInfo objLockInfo = getLockInfo(obj);
                    switch (objLockInfo.State)
                    {
                        case LockState.Empty:
                        case LockState.AllowWrite:
                            objLockInfo.State = LockState.Write;
                            objLockInfo.WriteThread = System.Threading.Thread.CurrentThread;
                            objLockInfo.LockCount = 1;
                            return;//获得写
                        case LockState.Read:
                            // Marks a queued writer; later loops see WaitWrite and keep waiting
                            // until EndRead drops the count to zero and sets AllowWrite.
                            objLockInfo.State = LockState.WaitWrite;
                            break;
                        case LockState.Write:
                            if (objLockInfo.WriteThread == System.Threading.Thread.CurrentThread)
                            {
                                objLockInfo.LockCount++;
                                return;//获得写
                            }
                            // Another thread's write, or a WaitWrite state left by any writer,
                            // keeps this caller waiting.
                            break;
                        default:
                            break;
                    }
                }
                if (DateTime.Now - dtStart > C_LOCK_WAIT_TIMEOUT)
                {
                    // On timeout the queued-writer mark is rolled back so readers aren't blocked:
                    // WaitWrite returns to Read and AllowWrite to Empty.
                    using (LockItem li = LockManager.Lock(m_locks))
                    {
                        LockInfo objLockInfo = getLockInfo(obj);
                        if (objLockInfo.State == LockState.WaitWrite)
                        {
                            objLockInfo.State = LockState.Read;
                        }
                        else if (objLockInfo.State == LockState.AllowWrite)
                        {
                            objLockInfo.State = LockState.Empty;
                        }
                    }
                    throw new Exception("Deadlock detected on object " + obj.GetType().FullName);
                }
                System.Threading.Thread.Sleep(2);
            }
        }

        //释放读锁
        public static void EndRead(object obj)
        {
            using (LockItem li = LockManager.Lock(m_locks))
            {
                LockInfo objLockInfo = getLockInfo(obj);
                // Example: two readers and then BeginWrite give WaitWrite with a count of 2; one
                // EndRead leaves 1, and the second sets AllowWrite.
                switch (objLockInfo.State)
                {
                    case LockState.Read:
                        objLockInfo.LockCount--;
                        if (objLockInfo.LockCount == 0)
                        {
                            objLockInfo.State = LockState.Empty;
                        }
                        break;
                    case LockState.WaitWrite:
                        objLockInfo.LockCount--;
                        if (objLockInfo.LockCount == 0)
                        {
                            objLockInfo.State = LockState.AllowWrite;
                        }
                        break;
                    // This is a read taken by the writing thread; releasing the last entry here
                    // frees the write lock just as EndWrite would.
                    case LockState.Write:
                        objLockInfo.LockCount--;
                        if (objLockInfo.LockCount == 0)
                        {
                            objLockInfo.State = LockState.Empty;
                            objLockInfo.WriteThread = null;
                        }
                        break;
                }
            }
        }
        
        //释放写锁定
        public static void EndWrite(object obj)
        {
            using (LockItem li = LockManager.Lock(m_locks))
            {
                LockInfo objLockInfo = getLockInfo(obj);
                // Calls made in any other state are ignored.
                switch (objLockInfo.State)
                {
                    case LockState.Write:
                        objLockInfo.LockCount--;
                        if (objLockInfo.LockCount == 0)
                        {
                            objLockInfo.State = LockState.Empty;
                            objLockInfo.WriteThread = null;
                        }
                        break;
                }
            }
        }

        public static LockItem Lock(object obj) 
        {
            return new LockItem(obj, C_LOCK_WAIT_TIMEOUT);
        }

        public static LockItem Lock(object obj, TimeSpan timeout) 
        {
            return new LockItem(obj, timeout);
        }
        public struct LockItem : IDisposable
        {
            object m_obj ;
            public LockItem(object obj, TimeSpan timeout)
            {
                m_obj = null;
                // A null object takes no lock, and Dispose then does nothing.
                if (obj == null) return;
                if (System.Threading.Monitor.TryEnter(obj, timeout))
                {
                    m_obj = obj;
                }
                else
                {
                    // Thrown from the constructor, so a using statement never runs Dispose and no
                    // monitor is held.
                    throw new Exception("Deadlock detected on object " + obj.GetType().FullName);
                }
            }
            /// <summary>
            /// Exit must run on the thread that entered; clearing m_obj makes a second Dispose on
            /// this copy do nothing.
            /// </summary>
            public void Dispose()
            {
                if (m_obj != null)
                {
                    try
                    {
                        System.Threading.Monitor.Exit(m_obj);
                    }
                    catch { }
                    m_obj = null;
                }
            }
        }
    }
}
