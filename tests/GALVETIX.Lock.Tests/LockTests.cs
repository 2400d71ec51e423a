using System;
using System.Threading;
using System.Threading.Tasks;
using GALVETIX.Lock;
using Xunit;

static class Run
{
    // Runs a on its own thread; the returned task shows whether it got through.
    public static Task Start(Action a) => Task.Factory.StartNew(a, TaskCreationOptions.LongRunning);

    // Holds the guard taken by take on another thread until release is set.
    public static ManualResetEventSlim Hold(Func<IDisposable> take, ManualResetEventSlim release)
    {
        var held = new ManualResetEventSlim();
        Start(() => { using (take()) { held.Set(); release.Wait(); } });
        held.Wait();
        return held;
    }
}

public class MonitorLockTests
{
    [Fact]
    public void LockTimesOutWithDeadlockExceptionWhileAnotherThreadHoldsIt()
    {
        var obj = new object();
        var release = new ManualResetEventSlim();
        Run.Hold(() => LockManager.Lock(obj), release);
        var ex = Assert.Throws<DeadlockException>(() => LockManager.Lock(obj, TimeSpan.FromMilliseconds(100)));
        Assert.Equal("Deadlock detected on object System.Object", ex.Message);
        release.Set();
        using (LockManager.Lock(obj, TimeSpan.FromSeconds(3))) { } // released by Dispose
    }

    [Fact]
    public void LockIsReentrantAndNullHoldsNothing()
    {
        var obj = new object();
        using (LockManager.Lock(obj))
        using (LockManager.Lock(obj, TimeSpan.Zero, "again"))
            Assert.True(Monitor.IsEntered(obj));
        Assert.False(Monitor.IsEntered(obj));
        using (LockManager.Lock(null)) { }
    }

    [Fact]
    public void TraceModeAddsTheCallStacks()
    {
        var obj = new object();
        var release = new ManualResetEventSlim();
        try
        {
            LockManager.TraceMode = true;
            Run.Hold(() => LockManager.Lock(obj), release);
            var ex = Assert.Throws<DeadlockException>(() => LockManager.Lock(obj, TimeSpan.FromMilliseconds(100)));
            Assert.Contains("Curr Thread CallStack:", ex.Message);
            Assert.Contains(nameof(TraceModeAddsTheCallStacks), ex.Message);
        }
        finally { LockManager.TraceMode = false; release.Set(); }
    }

    [Fact]
    public void LockAudioGivesUpAfterOneSecond()
    {
        var release = new ManualResetEventSlim();
        Run.Hold(() => LockManager.LockAudio(), release);
        var start = DateTime.UtcNow;
        Assert.Throws<DeadlockException>(() => LockManager.LockAudio());
        Assert.InRange((DateTime.UtcNow - start).TotalSeconds, 0.9, 3);
        release.Set();
    }
}

public class ManualReadWriteLockTests
{
    [Fact]
    public void ReadersShareAndAWaitingWriterBlocksNewReaders()
    {
        var key = new object();
        LockManager.BeginRead(key);
        Run.Start(() => LockManager.BeginRead(key)).Wait(); // a second reader gets in
        var writer = Run.Start(() => { LockManager.BeginWrite(key); LockManager.EndWrite(key); });
        Assert.False(writer.Wait(200));
        var lateReader = Run.Start(() => { LockManager.BeginRead(key); LockManager.EndRead(key); });
        Assert.False(lateReader.Wait(200));
        LockManager.EndRead(key);
        LockManager.EndRead(key);
        Assert.True(writer.Wait(3000));
        Assert.True(lateReader.Wait(3000));
    }

    [Fact]
    public void WriterThatTimesOutLetsLaterReadersIn()
    {
        var key = new object();
        LockManager.BeginRead(key);
        Assert.Throws<Exception>(() => LockManager.BeginWrite(key));
        LockManager.EndRead(key);
        LockManager.BeginRead(key); // a reader gets in once the writer has given up
        LockManager.EndRead(key);
    }

    [Fact]
    public void WriterMayReenterAndReadItsOwnLock()
    {
        var key = new object();
        LockManager.BeginWrite(key);
        LockManager.BeginWrite(key);
        LockManager.BeginRead(key);
        var other = Run.Start(() => { LockManager.BeginRead(key); LockManager.EndRead(key); });
        LockManager.EndRead(key);
        LockManager.EndWrite(key);
        Assert.False(other.Wait(200));
        LockManager.EndWrite(key);
        Assert.True(other.Wait(3000));
    }

    [Fact]
    public void ReadTimesOutAfterFiveSecondsWhileWriteIsHeld()
    {
        var key = new object();
        Run.Start(() => LockManager.BeginWrite(key)).Wait(); // never ended
        var ex = Assert.Throws<Exception>(() => LockManager.BeginRead(key));
        Assert.StartsWith("Deadlock detected on object", ex.Message);
    }
}

public class ReadWriteLockerTests
{
    [Fact]
    public void ReadersShareWriterWaitsAndTimesOutWithDeadlockException()
    {
        var locker = new ReadWriteLocker("owner");
        var release = new ManualResetEventSlim();
        Run.Hold(() => locker.LockRead(), release);
        using (locker.LockRead())
        using (locker.LockRead()) { } // recursion
        var ex = Assert.Throws<DeadlockException>(() => locker.LockWrite());
        Assert.Equal("Deadlock detected on object System.String: ReadWriteLocker (Write)", ex.Message);
        release.Set();
        Assert.True(Run.Start(() => { using (locker.LockWrite()) using (locker.LockWrite()) { } }).Wait(3000));
    }
}

public class ReadWriteLockerForAsyncTests
{
    [Fact]
    public void ReadLockMayBeReleasedOnAnotherThread()
    {
        var locker = new ReadWriteLockerForAsync();
        var read = locker.LockRead();
        var writer = Run.Start(() => { using (locker.LockWrite()) using (locker.LockWrite()) { } });
        Assert.False(writer.Wait(200));
        Run.Start(() => read.Dispose()).Wait();
        Assert.True(writer.Wait(3000));
    }

    [Fact]
    public void WaitingWriterBlocksNewReadersUntilItTimesOut()
    {
        var locker = new ReadWriteLockerForAsync();
        var read = locker.LockRead();
        var writer = Run.Start(() => Assert.Throws<DeadlockException>(() => locker.LockWrite()));
        Thread.Sleep(200);
        var reader = Run.Start(() => locker.LockRead().Dispose());
        Assert.False(reader.Wait(1000));
        writer.Wait();  // the writer gives up after five seconds ...
        Assert.True(reader.Wait(3000)); // ... and the reader gets in
        read.Dispose();
    }
}
