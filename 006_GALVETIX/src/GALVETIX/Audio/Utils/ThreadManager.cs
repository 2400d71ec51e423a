/*
 * Central place to start work on dedicated tasks, pool threads and timers. Each wrapper swallows
 * exceptions from the supplied delegate and brackets it with traceThreadStart and traceThreadStop,
 * which keep per-kind running counts. When TraceMode is on, those calls also record the running
 * thread and the stack where the work was created. DumpThreads prints the counts and, in trace
 * mode, each recorded thread's creation and current stacks. Sleep offers a timed wait through a
 * shared event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GALVETIX.Audio.Utils
{
    public static class ThreadManager
    {
        /// <summary>
        /// Wrapper over System.Threading.Timer that is created stopped and keeps the interval and
        /// AutoReset locally, applying them only when Start is called.
        /// </summary>
        public class Timer : IDisposable
        {
            private System.Threading.Timer m_timer;
            private bool m_autoReset = true;
            private int m_interval = 100;

            public Timer(TimerCallback callback)
            {
                // Due time and period are both Infinite, so nothing fires until Start.
                m_timer = new System.Threading.Timer(callback, null, Timeout.Infinite, Timeout.Infinite);
            }

            public bool AutoReset 
            {
                get { return m_autoReset; }
                set { m_autoReset = value; }
            }

            public int Interval 
            {
                get { return m_interval; }
                set { m_interval = value; }
            }

            public void Start()
            {
                // The interval serves as the first delay and, with AutoReset, as the period; with
                // AutoReset false the timer fires once. Changing Interval afterwards has no effect
                // until Start is called again.
                m_timer.Change(m_interval, m_autoReset ? m_interval : Timeout.Infinite);
            }

            public void Stop()
            {
                m_timer.Change(Timeout.Infinite, Timeout.Infinite);
            }

            public void Dispose()
            {
                m_timer.Dispose();
            }
        }


        #region Diagnostics

        private enum ThreadType
        {
            Thread,
            ThreadPool,
            Timer
        }

        /// <summary>
        /// Per-thread record kept only in trace mode: the kind, the name given at creation, the
        /// thread object and the stack captured when the work was created, which is null if trace
        /// mode was off at that time.
        /// </summary>
        private class ThreadTrace
        {
            private ThreadType m_type;
            private string m_name;
            private Thread m_thread;
            private System.Diagnostics.StackTrace m_createStack;

            public ThreadTrace(ThreadType type, string name, Thread thread, System.Diagnostics.StackTrace createStack)
            {
                m_type = type;
                m_name = name;
                m_thread = thread;
                m_createStack = createStack;
            }

            public ThreadType Type { get { return m_type; } }
            public string TypeStr 
            { 
                get 
                { 
                    switch (m_type)
                    {
                        case ThreadType.Thread: return "Thread";
                        case ThreadType.ThreadPool: return "ThreadPool";
                        case ThreadType.Timer: return "Timer";
                        default: return m_type.ToString();
                    }
                }
            }
            public string Name { get { return m_name; } }
            public Thread Thread { get { return m_thread; } }
            public System.Diagnostics.StackTrace CreateStack { get { return m_createStack; } }
            /// <summary>
            /// Captures the thread's present stack, directly for the calling thread and otherwise
            /// by suspending the target thread around the capture and resuming it in finally. Any
            /// failure, such as a thread that is no longer running, yields null, which dumpStack
            /// prints as nothing.
            /// </summary>
            public System.Diagnostics.StackTrace CurrentStack
            {
                get
                {
                    try
                    {
                        if (m_thread == Thread.CurrentThread)
                            return new System.Diagnostics.StackTrace(false);
                        m_thread.Suspend();
                        try
                        {
                            return new System.Diagnostics.StackTrace(m_thread, false);
                        }
                        finally
                        {
                            m_thread.Resume();
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
        }

        #endregion



        /// <summary>
        /// Only m_threads is guarded by m_syncRoot; the counters change through Interlocked, and
        /// this flag is read and written without a lock.
        /// </summary>
        private static bool s_traceMode = false;
        /// <summary>
        /// Never set anywhere in this class, so Sleep always waits the full timeout.
        /// </summary>
        private static ManualResetEvent m_sleepEvent = new ManualResetEvent(false);
        private static int m_countThread = 0;
        private static int m_countThreadPool = 0;
        private static int m_countTimer = 0;
        /// <summary>
        /// Keyed by ManagedThreadId, so it holds at most one record per thread at a time.
        /// </summary>
        private static Dictionary<int, ThreadTrace> m_threads = new Dictionary<int, ThreadTrace>();
        private static object m_syncRoot = new object();

        public static bool TraceMode
        {
            get { return s_traceMode; }
            set
            {
                // Any change clears the records, so work already running when trace mode is
                // switched on is not listed, and its later stop finds nothing to remove.
                if (s_traceMode != value)
                {
                    s_traceMode = value;
                    lock (m_syncRoot) 
                    {
                        m_threads.Clear();
                    }
                }
            }
        }

        public static void Sleep(int milliseconds)
        {
            m_sleepEvent.WaitOne(milliseconds);
        }

        public static void Sleep(TimeSpan timeout)
        {
            m_sleepEvent.WaitOne(timeout);
        }

        /// <summary>
        /// The stack is captured on the calling thread before the task exists, so the dump can show
        /// who created the work. The returned task is not started; StartTask starts it. LongRunning
        /// hints to the scheduler that the task should get a dedicated thread.
        /// </summary>
        public static Task CreateTask(string name, Action method)
        {
            System.Diagnostics.StackTrace createTrace = null;
            if (s_traceMode == true)
            {
                try { createTrace = new System.Diagnostics.StackTrace(); }
                catch { }
            }

            return new Task(
                () => {
                    traceThreadStart(ThreadType.Thread, name, createTrace);
                    try { method(); }
                    catch { }
                    finally { traceThreadStop(ThreadType.Thread); }
                },
                TaskCreationOptions.LongRunning
                );
        }

        public static Task StartTask(string name, Action method)
        {
            Task task = CreateTask(name, method);
            task.Start();
            return task;
        }

        /// <summary>
        /// Exceptions from queuing itself are swallowed too, so a failure to queue goes unreported.
        /// </summary>
        public static void QueueUserWorkItem(string name, Action method)
        {
            System.Diagnostics.StackTrace createTrace = null;
            if (s_traceMode == true)
            {
                try { createTrace = new System.Diagnostics.StackTrace(); }
                catch { }
            }

            try
            {
                ThreadPool.QueueUserWorkItem(
                    (a) => {
                        traceThreadStart(ThreadType.ThreadPool, name, createTrace);
                        try { method(); }
                        catch { }
                        finally { traceThreadStop(ThreadType.ThreadPool); }
                    }
                    );
            }
            catch { }
        }

        /// <summary>
        /// The returned Timer stays stopped until Start. Callbacks that run longer than the
        /// interval can overlap on different pool threads, and each one counts separately.
        /// </summary>
        public static Timer CreateTimer(string name, Action method)
        {
            System.Diagnostics.StackTrace createTrace = null;
            if (s_traceMode == true)
            {
                try { createTrace = new System.Diagnostics.StackTrace(); }
                catch { }
            }

            return new Timer(
                    (state) => {
                        traceThreadStart(ThreadType.Timer, name, createTrace);
                        try { method(); }
                        catch { }
                        finally { traceThreadStop(ThreadType.Timer); }
                    }
                    );
        }



        public static void DumpThreads(StringBuilder sb)
        {
            try
            {
                // Totals are printed whether or not trace mode is on; they count wrappers running
                // at this moment, not every one ever created.
                sb.AppendLine("Totals: Thread: " + m_countThread + ", ThreadPool: " + m_countThreadPool + ", Timer: " + m_countTimer);
                sb.AppendLine();

                if (s_traceMode == false )
                    return;

                lock (m_syncRoot)
                {
                    // Iterating under the lock keeps tracked threads from starting or stopping
                    // until the dump ends, so the collection cannot change mid-enumeration.
                    foreach (ThreadTrace t in m_threads.Values)
                    {
                        sb.AppendLine(t.Thread.ManagedThreadId + " (" + t.TypeStr + "): " + t.Name);
                        sb.AppendLine("Create Stack:");
                        try { dumpStack(sb, t.CreateStack); }
                        catch (Exception ex) { sb.AppendLine("Error: " + ex.Message); }
                        sb.AppendLine("Current Stack:");
                        try { dumpStack(sb, t.CurrentStack); }
                        catch (Exception ex) { sb.AppendLine("Error: " + ex.Message); }
                        sb.AppendLine();
                    }
                }
                sb.AppendLine();
            }
            catch (Exception ex)
            {
                sb.AppendLine(ex.Message);
            }
        }

        private static void dumpStack(StringBuilder sb, System.Diagnostics.StackTrace stackTrace)
        {
            if (stackTrace == null)
                return;

            for (int i = 0; i < stackTrace.FrameCount; i++)
            {
                System.Diagnostics.StackFrame sf = stackTrace.GetFrame(i);
                if (sf == null)
                    continue;
                MethodBase mi = sf.GetMethod();
                if (mi == null)
                    continue;
                // Writes one line per frame as the type name and method name, skipping frames
                // without a method. Any exception is caught by DumpThreads and written as an Error
                // line.
                sb.AppendLine("\t" + mi.ReflectedType.FullName + "." + mi.Name);
            }
        }

        private static void traceThreadStart(ThreadType type, string name, System.Diagnostics.StackTrace trace)
        {
            try
            {
                switch (type)
                {
                    case ThreadType.Thread: Interlocked.Increment(ref m_countThread); break;
                    case ThreadType.ThreadPool: Interlocked.Increment(ref m_countThreadPool); break;
                    case ThreadType.Timer: Interlocked.Increment(ref m_countTimer); break;
                }

                if (s_traceMode == true)
                {
                    try
                    {
                        lock (m_syncRoot)
                        {
                            // Add throws on a duplicate thread id; that exception is swallowed,
                            // leaving the earlier record in place.
                            m_threads.Add(Thread.CurrentThread.ManagedThreadId, new ThreadTrace(type, name, Thread.CurrentThread, trace));
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }

        private static void traceThreadStop(ThreadType type)
        {
            try
            {
                switch (type)
                {
                    // Runs in the wrappers' finally blocks, so each counted start is matched by
                    // one decrement even when the delegate throws.
                    case ThreadType.Thread: Interlocked.Decrement(ref m_countThread); break;
                    case ThreadType.ThreadPool: Interlocked.Decrement(ref m_countThreadPool); break;
                    case ThreadType.Timer: Interlocked.Decrement(ref m_countTimer); break;
                }

                if (s_traceMode == true)
                {
                    try
                    {
                        lock (m_syncRoot)
                        {
                            m_threads.Remove(Thread.CurrentThread.ManagedThreadId);
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }

    }
}
