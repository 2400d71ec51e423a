using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace BelneLin.Extensions
{
    /// <summary>
    /// Waits for a task from synchronous code and rethrows its own exception rather than the
    /// AggregateException wrapper.
    /// </summary>
    public static class TaskExtensions
    {
        public static void Sync(this Task task)
        {
            try
            {
                task.Wait();
            }
            catch (AggregateException ex) when (ex.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        public static TResult Sync<TResult>(this Task<TResult> task)
        {
            Sync((Task)task);
            return task.Result;
        }

        /// <summary>
        /// Throws TimeoutException when the task has not finished within the time.
        /// </summary>
        public static TResult Sync<TResult>(this Task<TResult> task, int millisecondsTimeout)
        {
            try
            {
                if (!task.Wait(millisecondsTimeout))
                    throw new TimeoutException();
            }
            catch (AggregateException ex) when (ex.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
            return task.Result;
        }
    }
}
