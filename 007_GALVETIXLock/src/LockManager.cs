/*
 * Provides two locking schemes keyed by any object. The first is a polled read/write state kept
 * per object in a shared dictionary. The second is a set of monitor-based exclusive locks returned
 * as disposable LockItem values. BeginRead and BeginWrite loop: each pass takes the monitor on the
 * dictionary, checks or updates that object's LockInfo, and otherwise sleeps 2 ms until
 * C_LOCK_WAIT_TIMEOUT passes. EndRead and EndWrite undo one level. While TraceMode is on, each
 * held LockItem records its thread, so a waiter that times out can put that thread's stack into
 * the DeadlockException.
 */
using GALVETIX.Time;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace GALVETIX.Lock
{
  public static class LockManager
  {
    /// <summary>
    /// Five seconds. It is the default wait for Lock, the point where BeginRead and BeginWrite give
    /// up, and the wait used by both ReadWriteLocker classes.
    /// </summary>
    public static readonly TimeSpan C_LOCK_WAIT_TIMEOUT = new TimeSpan( 0, 0, 5 );

    /// <summary>
    /// Nothing here sets this event, so WaitOne always runs out its timeout and acts as a sleep.
    /// </summary>
    private static ManualResetEvent   m_sleepEvent         = new ManualResetEvent( false );

    private static void Sleep( int milliseconds )
    {
      // Zero or negative durations return at once without reaching WaitOne.
      if ( milliseconds > 0 )
        m_sleepEvent.WaitOne( milliseconds );  	
    }// Sleep

    private static bool                                    s_traceMode               = false;

    public static bool TraceMode
    {
      get
      {
        return s_traceMode;
      }// get
      set
      {
        s_traceMode = value;
        // Dispose removes an owner entry only while tracing is on, so turning tracing off drops
        // every recorded thread and leaves no stale entries behind.
        if ( !s_traceMode )
          lock ( m_objectLocks )
            m_objectLocks.Clear();
      }
    }// TraceMode

    /// <summary>
    /// Per-object state for BeginRead and BeginWrite. LockCount counts read holds, or write
    /// re-entries by WriteThreadId while State is Write.
    /// </summary>
    private class LockInfo
    {
      public LockState            State;
      public int                  LockCount;
      public int                  WriteThreadId;
    };// LockInfo

    /// <summary>
    /// WaitWrite means a writer is waiting for readers to drain, which blocks new readers.
    /// AllowWrite means the last reader left while a writer was waiting.
    /// </summary>
    private enum LockState
    {
      Empty                       = 0,
      Read                        ,
      WaitWrite                   ,
      AllowWrite                  ,
      Write                       ,
    };// LockState

    /// <summary>
    /// Entries are added on first use and never removed, and are touched only while holding the
    /// monitor on this dictionary.
    /// </summary>
    private static Dictionary<object, LockInfo> m_locks = new Dictionary<object, LockInfo>();

    private static object                                  m_audioSyncRoot           = new object();

    public static void BeginRead( object obj )
    {
      DateTimeEx start = DateTimeEx.Now;

      while ( true )
      {
        using ( LockItem it = Lock( m_locks ) )
        {
          LockInfo lck = getLockInfo( obj );

          // Only Empty, Read and a same-thread Write grant a read. WaitWrite, AllowWrite and
          // another thread's Write drop out of the switch and retry after a sleep, so new readers
          // cannot overtake a waiting writer.
          switch ( lck.State )
          {
            case LockState.Empty:
              {
                lck.State = LockState.Read;
                lck.LockCount = 1;
                return;
              }
            case LockState.Read:
              {
                ++lck.LockCount;
                return;
              }
            case LockState.Write:
              {
                // The write owner may also read. The extra count is released by EndRead, which
                // decrements in the Write state.
                if ( lck.WriteThreadId == Environment.CurrentManagedThreadId )
                {
                  ++lck.LockCount;
                  return;
                }
              }
              break;
          }// switch
        }// using

        // Time is measured from the first attempt, so a wait just over five seconds throws, and it
        // throws a plain Exception rather than a DeadlockException.
        if ( DateTimeEx.Now - start > C_LOCK_WAIT_TIMEOUT )
          throw new Exception( "Deadlock detected on object " + obj.GetType().FullName );

        Sleep( 2 );
      }// while
    }// BeginRead

    public static void BeginWrite( object obj )
    {
      DateTimeEx start = DateTimeEx.Now;

      while ( true )
      {
        using ( LockItem it = Lock( m_locks ) )
        {
          LockInfo lck = getLockInfo( obj );

          switch ( lck.State )
          {
            // AllowWrite is only reached after readers drained under a waiting writer, so
            // whichever waiting writer polls next takes the lock.
            case LockState.Empty:
            case LockState.AllowWrite:
              {
                lck.State        = LockState.Write;
                lck.WriteThreadId = Environment.CurrentManagedThreadId;
                lck.LockCount    = 1;

                return;
              }
            case LockState.Read:
              // Marks the writer's intent. Readers keep their count, and EndRead moves the state
              // to AllowWrite when the count reaches zero.
              lck.State = LockState.WaitWrite;
              break;
            case LockState.Write:
              {
                if ( lck.WriteThreadId == Environment.CurrentManagedThreadId )
                {
                  ++lck.LockCount;
                  return;
                }
              }
              break;
          }// switch
        }// using

        if ( DateTimeEx.Now - start > C_LOCK_WAIT_TIMEOUT )
        {
          // A writer that gives up hands the lock back to its readers (or frees it), so its wait
          // does not keep blocking new readers.
          using ( LockItem it = Lock( m_locks ) )
          {
            LockInfo lck = getLockInfo( obj );
            // Example: two readers hold the lock (LockCount 2, WaitWrite) and the writer times
            // out, so the state returns to Read with the count kept. If they had drained
            // (AllowWrite, count 0), the state would become Empty.
            if ( lck.State == LockState.WaitWrite || lck.State == LockState.AllowWrite )
              lck.State = lck.LockCount > 0 ? LockState.Read : LockState.Empty;
          }// using
          throw new Exception( "Deadlock detected on object " + obj.GetType().FullName );
        }// if

        Sleep( 2 );
      }// while
    }// BeginWrite

    public static void EndRead( object obj )
    {
      using ( LockItem it = Lock( m_locks ) )
      {
        LockInfo lck = getLockInfo( obj );
        // A call in the Empty or AllowWrite state changes nothing.
        switch ( lck.State )
        {
          case LockState.Read:
            {
              --lck.LockCount;
              if ( lck.LockCount == 0 )
                lck.State = LockState.Empty;
            }
            break;
          case LockState.WaitWrite:
            {
              --lck.LockCount;
              if ( lck.LockCount == 0 )
                lck.State   = LockState.AllowWrite;
            }
            break;
          case LockState.Write:
            {
              --lck.LockCount;
              if ( lck.LockCount == 0 )
              {
                lck.State        = LockState.Empty;
                lck.WriteThreadId = 0;
              }
            }
            break;
        }// switch
      }// using
    }// EndRead

    public static void EndWrite( object obj )
    {
      using ( LockItem it = Lock( m_locks ) )
      {
        LockInfo lck = getLockInfo( obj );

        // A call is ignored when the object is not in the Write state.
        if ( lck.State != LockState.Write )
          return;

        --lck.LockCount;

        if ( lck.LockCount == 0 )
        {
          lck.State        = LockState.Empty;
          lck.WriteThreadId = 0;
        }// if
      }// using
    }// EndWrite

    public static LockItem LockAudio()
    {
      // Uses a one-second timeout, shorter than the default.
      return Lock( m_audioSyncRoot, new TimeSpan( 0, 0, 1 ), "LockAudio.AudioSyncRoot" );
    }

    public static LockItem Lock( object obj )
    {
      return new LockItem( obj, C_LOCK_WAIT_TIMEOUT );
    }// Lock

    public static LockItem Lock( object obj, TimeSpan timeout )
    {
      return new LockItem( obj, timeout );
    }// Lock

    /// <summary>
    /// Acquires exactly as Lock(obj, timeout) does; the description does not reach the LockItem.
    /// </summary>
    public static LockItem Lock( object obj, TimeSpan timeout, string description )
    {
      return new LockItem( obj, timeout );
    }// Lock

    /// <summary>
    /// Maps each object held through LockItem to the thread holding it, and is filled only while
    /// TraceMode is on.
    /// </summary>
    private static Dictionary<object, Thread> m_objectLocks      = new Dictionary<object, Thread>();

    /// <summary>
    /// Creates an entry on the first lookup. Callers hold the monitor on m_locks, because
    /// Dictionary is not thread-safe.
    /// </summary>
    private static LockInfo getLockInfo( object obj )
    {
      LockInfo item;

      if ( !m_locks.TryGetValue( obj, out item ) )
      {
        item = new LockInfo();
        m_locks.Add( obj, item );
      }// if

      return item;
    }// getLockInfo

    /// <summary>
    /// Holds the monitor on an object from construction until Dispose, for use in a using block.
    /// </summary>
    public struct LockItem : IDisposable
    {
      public LockItem( object obj, TimeSpan timeout, string description ) : this( obj, timeout )
      {
      }// LockManager.LockItem

      public LockItem( object obj, TimeSpan timeout )
      {
        m_obj               = null;

        // A null object gives an item that holds nothing, and its Dispose does nothing.
        if ( obj == null )
          return;

        // On timeout this throws a DeadlockException. With tracing on, the exception also carries
        // this thread's stack and, when the holder is known, the holder's stack, which is read
        // while that thread is briefly suspended.
        if ( !Monitor.TryEnter( obj, timeout ) )
        {
          if ( s_traceMode )
          {
            string lckStack   = String.Empty;
            string currStack  = String.Empty;

            // Any failure while collecting stacks is swallowed, so the DeadlockException is still
            // thrown with whatever was gathered.
            try
            {
              if ( Thread.CurrentThread != null )
                lckStack = new StackTrace().ToString();

              Thread lkThread;
              lock ( m_objectLocks )
                m_objectLocks.TryGetValue( obj, out lkThread );

              if ( lkThread != null )
              {
                lkThread.Suspend();
                try
                {
                  currStack = new StackTrace( lkThread, false ).ToString();
                }
                finally
                {
                  lkThread.Resume();
                }
              }
            }
            catch
            {
            }// try

            throw new DeadlockException( obj, lckStack, currStack );
          }
          else
            throw new DeadlockException( obj );
        }// if

        m_obj = obj;

        if ( s_traceMode )
          lock ( m_objectLocks )
            m_objectLocks[ m_obj ] = Thread.CurrentThread;
      }// LockItem

      public void Dispose()
      {
        if ( m_obj != null )
        {
          if ( s_traceMode )
            lock ( m_objectLocks )
              m_objectLocks.Remove( m_obj );

          // Exceptions from Monitor.Exit are ignored, for example exiting on a thread that does
          // not own the monitor.
          try
          {
            Monitor.Exit( m_obj );
          }
          catch
          {
          }

          m_obj = null;
        }// if
      }// Dispose

      private object m_obj;
    }// LockItem
  }// LockManager
}
