/*
 * Base for futures that run Work on a new background thread each time Start is called, and signal
 * manual-reset events for waiters. On success SuccessCompleted is set; on an exception the
 * exception is stored in Exception and ErrorCompleted is set. Either way Completed is set last.
 */
using System;
using System.Threading;

namespace BelneLin.Extensions.ThreadingExtensions
{
    public abstract class WaitFutureBase
    {
        private readonly ManualResetEvent _errorCompleted = new ManualResetEvent(false);

        private readonly ManualResetEvent _successCompleted = new ManualResetEvent(false);

        private readonly ManualResetEvent _completed = new ManualResetEvent(false);

        protected abstract void Work();

        private void ThreadEntry()
        {
            try
            {
                Work();

                _successCompleted.Set();
            }
            catch(Exception ex)
            {
                Exception = ex;
                _errorCompleted.Set();
            }
            finally
            {
                // Set in finally after the other event, so a waiter woken by Completed already
                // sees Exception stored.
                _completed.Set();
            }
        }

        public void Start()
        {
            Thread workThread = new Thread(ThreadEntry) { IsBackground = true, Name = GetType().Name + " Worker Thread" };
            workThread.Start();
        }

        public WaitHandle ErrorCompleted { get { return _errorCompleted; } }

        public WaitHandle SuccessCompleted { get { return _successCompleted; } }

        public WaitHandle Completed { get { return _completed; } }

        public Exception Exception { get; private set; }
    }    
}
