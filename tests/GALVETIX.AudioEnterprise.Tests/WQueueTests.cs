using System;
using System.Collections.Generic;
using System.Threading;
using GALVETIX.Audio.Enterprise.WpfPlayer.Logic;
using Xunit;

namespace GALVETIX.AudioEnterprise.Tests
{
    public class WQueueTests
    {
        [Fact]
        public void FailedItemSuspendsTheQueueAndRunsFirstOnResume()
        {
            var done = new List<string>();
            bool fail = true;
            var q = new WQueue<string>("test", s =>
            {
                if (s == "bad" && fail) { fail = false; throw new Exception("once"); }
                lock (done) done.Add(s);
            }) { SuspendOnError = true };
            q.StartQueue();
            q.EnqueueItem("a");
            q.EnqueueItem("bad");
            q.EnqueueItem("c");
            for (int i = 0; i < 100 && !q.IsQueueSuspended; i++) Thread.Sleep(10);
            Assert.True(q.IsQueueSuspended);
            Assert.Equal(2, q.Count);                     // "bad" back in front of "c"
            q.ResumeQueue();
            for (int i = 0; i < 100 && q.Count > 0; i++) Thread.Sleep(10);
            Thread.Sleep(50);
            lock (done) Assert.Equal(new[] { "a", "bad", "c" }, done);
        }
    }
}
