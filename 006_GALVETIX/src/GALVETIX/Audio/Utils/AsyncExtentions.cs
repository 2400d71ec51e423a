/*
 * Blocks on a task and returns its result, rethrowing a failure as the task's own exception
 * instead of the AggregateException wrapper.
 */
using System;
using System.Threading.Tasks;

namespace GALVETIX.Audio.Utils
{
    internal static class AsyncExtentions
    {
        public static TResult Sync<TResult>(this Task<TResult> task)
        {
            return Sync(task, int.MaxValue);
        }

        public static TResult Sync<TResult>(this Task<TResult> task, int waitTimeout)
        {
            try
            {
                task.Wait(waitTimeout);

                // Wait returns false on timeout rather than throwing, so an unfinished task
                // becomes a TimeoutException, which the catch below does not touch.
                if (task.IsCompleted == false)
                    throw new TimeoutException();
                if (task.IsFaulted == true)
                    throw task.Exception;

                return task.Result;
            }
            catch (AggregateException ex)
            {
                if (ex.InnerException != null)
                    throw ex.InnerException;
                if (ex.InnerExceptions.Count == 1)
                    throw ex.InnerExceptions[0];

                throw ex;
            }
        }

    }
}
