using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BelneLin.Common
{
    /// <summary>
    /// Starts named tasks, pool items and timers and swallows their exceptions, so a failing
    /// worker never takes the process down. SyncTime is a monotonic clock for time-outs.
    /// </summary>
    public static class ThreadManager
    {
        /// <summary>
        /// A timer created stopped whose Elapsed runs one action; failures of the action are
        /// swallowed.
        /// </summary>
        public class Timer : System.Timers.Timer
        {
            public Timer(string name, Action method)
            {
                Name = name;
                AutoReset = true;
                Elapsed += (s, e) =>
                {
                    try { method(); }
                    catch { }
                };
            }

            public string Name { get; }
        }

        private static readonly Stopwatch s_clock = Stopwatch.StartNew();

        /// <summary>
        /// Time since the process loaded this class; it never goes back with the wall clock.
        /// </summary>
        public static TimeSpan SyncTime => s_clock.Elapsed;

        public static void Sleep(int milliseconds) => Thread.Sleep(milliseconds);

        public static void Sleep(TimeSpan timeout) => Thread.Sleep(timeout);

        /// <summary>
        /// Runs the method on a dedicated thread. Exceptions are swallowed, so the task never
        /// faults.
        /// </summary>
        public static Task StartTask(string name, Action method)
        {
            return Task.Factory.StartNew(() =>
            {
                if (Thread.CurrentThread.Name == null)
                {
                    try { Thread.CurrentThread.Name = name; } catch { }
                }
                try { method(); }
                catch { }
            }, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        public static void QueueUserWorkItem(string name, Action method)
        {
            QueueUserWorkItem(name, method, null, null);
        }

        /// <summary>
        /// Runs the method on the pool, then calls completed with true, or with false and the
        /// exception the method threw.
        /// </summary>
        public static void QueueUserWorkItem(string name, Action method, object state, Action<bool, Exception> completed)
        {
            ThreadPool.QueueUserWorkItem(s =>
            {
                Exception error = null;
                try { method(); }
                catch (Exception ex) { error = ex; }
                try { completed?.Invoke(error == null, error); }
                catch { }
            }, state);
        }

        public static Timer CreateTimer(string name, Action method)
        {
            return new Timer(name, method);
        }

        /// <summary>
        /// Describes a thread for logs: id, name and state. A thread's stack can't be read from
        /// outside it, so only the header is given.
        /// </summary>
        public static string DumpThread(Thread thread)
        {
            if (thread == null) return "(no thread)";
            StringBuilder sb = new StringBuilder();
            sb.Append("Thread ").Append(thread.ManagedThreadId);
            if (!string.IsNullOrEmpty(thread.Name)) sb.Append(" \"").Append(thread.Name).Append('"');
            sb.Append(" (").Append(thread.ThreadState).Append(')');
            return sb.ToString();
        }
    }
}
