using System;
using System.Threading;
using System.Threading.Tasks;
using GALVETIX.Audio.Utils;
using Xunit;

namespace GALVETIX.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void QueueRunsItemsOnAtMostThreadMaxCountWorkers()
        {
            int running = 0, most = 0, done = 0;
            var q = new WQueueAsync<int>(async i =>
            {
                int now = Interlocked.Increment(ref running);
                lock (this) most = Math.Max(most, now);
                await Task.Delay(50);
                Interlocked.Decrement(ref running);
                Interlocked.Increment(ref done);
                if (i == 3) throw new Exception("swallowed");
            }) { ThreadMaxCount = 3 };
            q.EnqueueItem(-1);                  // not started: dropped
            q.StartQueue();
            for (int i = 0; i < 12; i++) q.EnqueueItem(i);
            for (int i = 0; i < 100 && Volatile.Read(ref done) < 12; i++) Thread.Sleep(20);
            Assert.Equal(12, done);
            Assert.Equal(3, most);
            Assert.Equal(0, q.ItemCount);
        }

        [Fact]
        public void ThreadHelpersRunAndSwallowFaults()
        {
            var task = ThreadManager.StartTask("fails", () => throw new Exception("swallowed"));
            Assert.True(task.Wait(2000));
            Assert.False(task.IsFaulted);

            int fired = 0;
            using (var t = ThreadManager.CreateTimer("once", () => Interlocked.Increment(ref fired)))
            {
                t.AutoReset = false;
                t.Interval = 10;
                t.Start();
                Thread.Sleep(200);
            }
            Assert.Equal(1, fired);

            var ran = new ManualResetEventSlim();
            ThreadManager.QueueUserWorkItem("pool", ran.Set);
            Assert.True(ran.Wait(2000));

            // A traced thread that dumps the threads gets its own current stack and goes on.
            ThreadManager.TraceMode = true;
            var dump = new System.Text.StringBuilder();
            var dumped = ThreadManager.StartTask("dump", () => ThreadManager.DumpThreads(dump));
            bool finished = dumped.Wait(2000);
            if (finished)
                ThreadManager.TraceMode = false;    // a thread stuck in the dump keeps the trace lock
            Assert.True(finished);
            Assert.Contains("(Thread): dump", dump.ToString());
            Assert.Contains("ThreadManager.DumpThreads", dump.ToString());
        }

        [Fact]
        public void LockTakenFromAStuckHolderAfterTimeout()
        {
            var obj = new object();
            var held = new ManualResetEventSlim();
            var holder = new Thread(() =>
            {
                try
                {
                    using (LockManager.Lock(obj, "test"))
                    {
                        held.Set();
                        Thread.Sleep(Timeout.Infinite);
                    }
                }
                catch (ThreadAbortException) { }
            });
            holder.Start();
            held.Wait();
            // The holder is aborted and gives the lock up; the waiter gets it on a retry.
            using (LockManager.Lock(obj, TimeSpan.FromMilliseconds(200), "test"))
                Assert.True(holder.Join(2000));
        }
    }
}
