/*
 * Runs a list of task factories one after another until one yields a result meeting a condition,
 * and extracts readable messages from faulted tasks. ContinueChainIfNotSuccessed starts only the
 * first factory. Each continuation judges the finished task and either completes a shared
 * TaskCompletionSource or invokes the next factory, so a later task starts only after the earlier
 * one fails the condition. If none passes, the default value becomes the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BelneLin.Common;
using BelneLin.Common.Delegates;

namespace BelneLin.Helpers
{
    public static class TaskExtension
    {
        public static Task<T> ContinueChainIfNotSuccessed<T>(List<Func<Task<T>>> tasks, Predicate<T> successCondition, T defaultValue )
        {
            if (tasks == null)
            {
                // A null list is reported through a faulted task, so callers see the error when
                // awaiting rather than at the call.
                return Task.FromException<T>( new NullReferenceException(nameof(tasks)));
            }

            if (tasks.Count == 0)
            {
               return Task.FromResult(defaultValue);
            }

            if (tasks.Count ==1)
            {
                // With one factory, successCondition is not checked: a task that did not fault
                // passes its result through, and a faulted one gives defaultValue.
                return tasks[0].Invoke().ContinueWith((t)=>   Task.FromResult(t.IsFaulted ? defaultValue : t.Result)).Unwrap();
            }
            
            var taskCompletion = new TaskCompletionSource<T>();

            // Only the first factory is invoked here; every later one is started from a
            // continuation, and the shared completion source receives exactly one result.
            tasks.First().Invoke().ContinueIfNotSuccessed(taskCompletion, tasks, 0, successCondition, defaultValue);

            return taskCompletion.Task;
        }

        /// <summary>
        /// idx is the list position of the factory that produced task. Each call attaches one
        /// continuation and recurses only when that task fails the condition.
        /// </summary>
        static Task<T> ContinueIfNotSuccessed<T>(this Task<T> task, TaskCompletionSource<T> taskCompletion, List<Func<Task<T>>> list, int idx, Predicate<T> successCondition, T defaultValue)
        {
            // ExecuteSynchronously lets the decision run on the thread that completed the task
            // where possible, and Unwrap flattens the task returned from the lambda.
            return task.ContinueWith(t =>
            {
                // A cancelled task is not faulted, so only a task that ran to completion is read, and
                // a successCondition that throws counts as not passed.
                bool passed;
                try
                {
                    passed = t.Status == TaskStatus.RanToCompletion && successCondition.Invoke(t.Result);
                }
                catch (Exception)
                {
                    passed = false;
                }

                if (passed)
                {
                    taskCompletion.SetResult(t.Result);
                    return taskCompletion.Task;                  
                }

                // With three factories that all fail, idx becomes 1, then 2, then 3, which equals
                // Count, so defaultValue completes the chain.
                if (++idx == list.Count)
                {
                    taskCompletion.SetResult(defaultValue);
                    return taskCompletion.Task;
                }
                else
                {
                    Task<T> next;
                    try
                    {
                        // A factory that throws at once is turned into a faulted task, so the
                        // chain moves on to the next factory instead of stopping.
                        next = list[idx].Invoke();
                    }
                    catch (Exception e)
                    {
                        next = Task.FromException<T>(e);
                    }
                    return next.ContinueIfNotSuccessed(taskCompletion, list, idx, successCondition, defaultValue);
                }            
            },TaskContinuationOptions.ExecuteSynchronously).Unwrap();
        }

        /// <summary>
        /// Returns an empty string for a task still running, one that did not fault, or one with no
        /// exception; otherwise it returns the messages of its exceptions.
        /// </summary>
        public static string GetExceptionMessage(this Task t)
        {
            if (!t.IsCompleted) 
                return string.Empty;
            if (!t.IsFaulted) 
                return string.Empty;
            
            if (t.Exception == null)
                return string.Empty;

            return getExceptionMessage(t.Exception);
        }

        static string getExceptionMessage(Exception e)
        {
            AggregateException aggException = e as AggregateException;
            if (aggException != null)
            {
                // An aggregate is opened recursively, so nested aggregates contribute the messages
                // of their innermost exceptions, which are handed to ConverterString.ListToString
                // with Environment.NewLine as the separator.
                return ConverterString.ListToString(
                    aggException.InnerExceptions,
                    (Function<string, Exception>) ((e1) => getExceptionMessage(e1)), Environment.NewLine);
            }
            
            return e.Message;
        }
    }
}
