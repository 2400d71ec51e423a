/*
 * Builds a reader/writer lock from counters guarded by a monitor, polled every 10 ms until
 * C_LOCK_WAIT_TIMEOUT. A writer first counts itself in m_writeWait so new readers hold back, then
 * enters once no reads or writes are held. The write holder may enter again for write or for read.
 * Releases only adjust counters, so unlike Monitor or ReaderWriterLockSlim, a handle may be
 * disposed on a different thread from the one that acquired it.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace GALVETIX.Lock
{
  public class ReadWriteLockerForAsync : IDisposable
  {
    public void Dispose()
    {
    }// Dispose

    private object m_sync = new object();

    private int    m_readCount;

    private int    m_writeCount;

    /// <summary>
    /// Number of writers currently polling. While it is above zero, threads that do not hold the
    /// write lock cannot start reading.
    /// </summary>
    private int    m_writeWait;

    private Thread m_writeThread;

    public IDisposable LockRead()
    {
      return new LockerAction( this, false );
    }

    public IDisposable LockWrite()
    {
      return new LockerAction( this, true );
    }

    private struct LockerAction : IDisposable
    {
      public LockerAction( ReadWriteLockerForAsync owner, bool lockWrite )
      {
        m_owner = owner;
        try
        {
          m_lockWrite = lockWrite;
          Stopwatch spt = Stopwatch.StartNew();

          if ( m_lockWrite )
          {
            lock ( m_owner.m_sync )
            {
              m_owner.m_writeWait++;
            }// lock

            try
            {
              while ( spt.Elapsed < LockManager.C_LOCK_WAIT_TIMEOUT )
              {
                lock ( m_owner.m_sync )
                {
                  // Example: a thread holding write (m_writeCount 1) asks again and m_writeCount
                  // becomes 2. Other threads keep polling until both holds are released.
                  if ( m_owner.m_writeCount  == 0 && m_owner.m_readCount == 0 ||
                       m_owner.m_writeCount  > 0  && m_owner.m_writeThread == Thread.CurrentThread )
                  {
                    m_owner.m_writeThread   = Thread.CurrentThread;
                    m_owner.m_writeCount++;
                    return;
                  }// if
                }// lock

                Thread.Sleep( 10 );
              }// while

              throw new DeadlockException( m_owner );
            }
            finally
            {
              // Runs on success and on timeout alike, so the waiting count always drops again.
              lock ( m_owner.m_sync )
              {
                m_owner.m_writeWait--;
              }// lock
            }// finally
          }

          while ( spt.Elapsed < LockManager.C_LOCK_WAIT_TIMEOUT )
          {
            lock ( m_owner.m_sync )
            {
              // Re-entry by the write holder counts as a read and ignores waiting writers. Other
              // threads wait until both writes and waiting writers are zero.
              if ( m_owner.m_writeCount  == 0 && m_owner.m_writeWait == 0 ||
                   m_owner.m_writeCount  > 0  && m_owner.m_writeThread == Thread.CurrentThread )
              {
                m_owner.m_readCount++;
                return;
              }// if
            }// lock

            Thread.Sleep( 10 );
          }// while

          throw new DeadlockException( m_owner );
        }
        catch
        {
          m_owner = null;
          throw;
        }
      }// LockerAction

      public void Dispose()
      {
        // The returned handle is boxed, so clearing m_owner makes a repeated Dispose on the same
        // handle do nothing.
        if ( m_owner != null )
        {
          lock ( m_owner.m_sync )
          {
            if ( m_lockWrite )
            {
              m_owner.m_writeCount--;
              // The write thread is kept until the last nested write is released.
              if ( m_owner.m_writeCount == 0 )
                m_owner.m_writeThread = null;
            }
            else
              m_owner.m_readCount--;
          }// lock

          m_owner = null;
        }// if
      }// Dispose

      private ReadWriteLockerForAsync m_owner;

      private bool                    m_lockWrite;
    }// LockerAction
  }// ReadWriteLockerForAsync
}
