/*
 * Wraps a recursive ReaderWriterLockSlim so callers take read or write access through disposable
 * handles, and remembers which thread holds write access. A wait longer than C_LOCK_WAIT_TIMEOUT
 * throws a DeadlockException naming the owner object's type. With TraceMode on, the exception also
 * carries the waiting thread's stack and the write holder's stack.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace GALVETIX.Lock
{
  public class ReadWriteLocker : IDisposable
  {
    public ReadWriteLocker( object owner )
    {
      m_owner = owner;
    }// ReadWriteLocker

    public void Dispose()
    {
      m_locker?.Dispose();
      m_locker      = null;
      m_owner       = null;
      m_writeThread = null;
    }// Dispose

    private object                     m_owner;

    /// <summary>
    /// SupportsRecursion lets a thread that already holds a lock enter it again, for example taking
    /// a read lock inside its own write lock.
    /// </summary>
    private ReaderWriterLockSlim       m_locker      = new ReaderWriterLockSlim( LockRecursionPolicy.SupportsRecursion );

    /// <summary>
    /// Set after a write lock is acquired and cleared before it is released. It is read only to
    /// capture a stack trace on timeout.
    /// </summary>
    private Thread                     m_writeThread;

    public IDisposable LockRead()
    {
      return new LockerAction( this, false );
    }

    public IDisposable LockWrite()
    {
      return new LockerAction( this, true );
    }

    /// <summary>
    /// A handle must be disposed by the thread that acquired it, because ReaderWriterLockSlim
    /// throws when a lock is exited on another thread.
    /// </summary>
    private struct LockerAction : IDisposable
    {
      public LockerAction( ReadWriteLocker owner, bool lockWrite )
      {
        m_owner     = owner;
        m_lockWrite = lockWrite;

        bool ok;

        if ( m_lockWrite )
          ok = m_owner.m_locker.TryEnterWriteLock( LockManager.C_LOCK_WAIT_TIMEOUT );
        else
          ok = m_owner.m_locker.TryEnterReadLock( LockManager.C_LOCK_WAIT_TIMEOUT );

        if ( !ok )
        {
          if ( LockManager.TraceMode )
          {
            string currThread   = String.Empty;
            string lockTread    = String.Empty;

            try
            {
              if ( Thread.CurrentThread != null )
                currThread = new StackTrace().ToString();

              Thread writeThread = m_owner.m_writeThread;

              if ( writeThread != null )
              {
                writeThread.Suspend();
                try
                {
                  lockTread = new StackTrace( writeThread, false ).ToString();
                }
                finally
                {
                  writeThread.Resume();
                }
              }
            }
            catch
            {
            }// try

            throw new DeadlockException( m_owner.m_owner, "ReadWriteLocker (" + ( lockWrite ? "Write" : "Read" ) + ")", currThread, lockTread );
          }
          else
            throw new DeadlockException( m_owner.m_owner, "ReadWriteLocker (" + ( lockWrite ? "Write" : "Read" ) + ")" );
        }

        // Recorded only after a successful acquire, so a failed attempt leaves the previous holder
        // in place.
        if ( m_lockWrite )
          m_owner.m_writeThread = Thread.CurrentThread;
      }// LockerAction

      public void Dispose()
      {
        if ( m_lockWrite )
        {
          m_owner.m_writeThread = null;
          m_owner.m_locker.ExitWriteLock();
        }
        else
          m_owner.m_locker.ExitReadLock();
      }// Dispose

      private ReadWriteLocker  m_owner;

      private bool             m_lockWrite;
    }// LockerAction
  }// ReadWriteLocker
}
