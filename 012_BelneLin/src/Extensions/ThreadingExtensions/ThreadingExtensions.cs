/*
 * Runs work on dedicated threads and waits for it with a timeout. ProcessQueue copies a sequence
 * into a concurrent queue and starts several workers that drain it; the workers run through
 * Wait.All, and that call is itself wrapped in an outer Wait.One with the same timeout. Wait wraps
 * delegates in ActionWaitFuture or FunctionWaitFuture, starts them and blocks on their events: One
 * waits for a single future, All for every future, and Any for the first success or for all to
 * fail. A timeout raises WaitTimeoutException, and worker exceptions come back wrapped in
 * AggregateException.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace BelneLin.Extensions.ThreadingExtensions
{
    public static class ThreadingExtensions
    {
        /// <summary>
        /// IEnumerable processing in multiple threads
        /// </summary>
        /// <typeparam name="TSource">Input objects type.</typeparam>
        /// <typeparam name="TResult">Return objects type.</typeparam>
        /// <param name="objects">Processed data sequence.</param>
        /// <param name="func">User method for processing objects.</param>
        /// <param name="threadsCount">Number of workers.</param>
        /// <param name="timeout">Processing timeout.</param>
        public static IEnumerable<TResult> ProcessQueue<TSource, TResult>(this IEnumerable<TSource> objects, Func<TSource, TResult> func, int threadsCount, TimeSpan timeout)
        {
            // The sequence is enumerated once here, so the workers see a fixed snapshot; an empty
            // queue returns at once because Wait.All throws on an empty list.
            ConcurrentQueue<TSource> queue = new ConcurrentQueue<TSource>(objects);
            if (queue.Count == 0)
            {
                return Enumerable.Empty<TResult>();
            }

            // ConcurrentBag keeps no order, so results do not follow the input order.
            ConcurrentBag<TResult> retLst = new ConcurrentBag<TResult>();
            // Every worker loops until TryDequeue fails, so items are handed out as workers free
            // up and a fast worker takes more of them.
            Action threadAction = () =>
            {
                TSource item;
                while (queue.TryDequeue(out item))
                {
                    // If func throws, only this worker stops while the others keep draining; the
                    // error comes out of Wait.All inside the outer future, and Wait.One wraps it
                    // in another AggregateException.
                    retLst.Add(func.Invoke(item));
                }
            };
            Wait.One(() =>
            {
                // Every worker runs the same threadAction over the shared queue; on timeout
                // nothing stops them, so these background threads keep consuming items.
                Wait.All(Enumerable.Range(0, LinqExtensions.YieldIf(threadsCount, queue.Count).Min()).Select(b => threadAction).ToList(), timeout);
            }, timeout);
            // Reached only when no wait threw, so every worker has finished, the queue is empty
            // and the bag holds one result per item.
            return retLst;
        }

        /// <summary>
        /// IEnumerable processing in multiple threads
        /// </summary>
        /// <typeparam name="TSource">Input objects type.</typeparam>
        /// <param name="objects">Processed data sequence.</param>
        /// <param name="action">User method for processing objects.</param>
        /// <param name="threadsCount">Number of workers.</param>
        /// <param name="timeout">Processing timeout.</param>
        public static void ProcessQueue<TSource>(this IEnumerable<TSource> objects, Action<TSource> action, int threadsCount, TimeSpan timeout)
        {
            // Same scheme as the overload above, without collecting results.
            ConcurrentQueue<TSource> queue = new ConcurrentQueue<TSource>(objects);
            if(queue.Count == 0)
            {
                return;
            }

            Action threadAction = () =>
            {
                TSource item;
                while(queue.TryDequeue(out item))
                {
                    action.Invoke(item);
                }
            };
            Wait.One(() =>
            {
                Wait.All(Enumerable.Range(0, LinqExtensions.YieldIf(threadsCount, queue.Count).Min()).Select(b => threadAction).ToList(), timeout);
            }, timeout);
        }
    }

    public static class Wait
    {
        #region Functions

        /// <summary>
        /// Value is read only after One returns without throwing, so it is the result of a
        /// completed func.
        /// </summary>
        public static TResult One<TResult>(Func<TResult> func, TimeSpan timeout)
        {
            FunctionWaitFuture<TResult> future = new FunctionWaitFuture<TResult>(func);
            One(future, timeout);
            return future.Value;
        }

        #endregion

        #region Actions

        public static void One(Action action, TimeSpan timeout)
        {
            One(new ActionWaitFuture(action), timeout);
        }

        #endregion

        #region Base

        /// <summary>
        /// Starts the future and blocks on Completed for up to timeout. On timeout it throws
        /// WaitTimeoutException with whatever exception the future has stored so far as the inner
        /// exception; a failed Work is rethrown wrapped in AggregateException.
        /// </summary>
        public static void One<TWaitFuture>(TWaitFuture waitFuture, TimeSpan timeout) where TWaitFuture : WaitFutureBase
        {
            if(object.Equals(waitFuture, null))
            {
                throw new ArgumentNullException("waitFuture");
            }
            waitFuture.Start();
            if(!waitFuture.Completed.WaitOne(timeout))
            {
                throw new WaitTimeoutException("WaitOne timeout", waitFuture.Exception);
            }
            if(waitFuture.Exception != null)
            {
                throw new AggregateException(waitFuture.Exception);
            }
        }

        #endregion

        #region Wait All

        /// <summary>
        /// Results keep the order of funcs, because the futures are materialized into a list before
        /// they start.
        /// </summary>
        public static List<TResult> All<TResult>(IEnumerable<Func<TResult>> funcs, TimeSpan timeout)
        {
            var futures = funcs.Select(t => new FunctionWaitFuture<TResult>(t)).ToList();

            All(futures, timeout);

            return futures.Select(f => f.Value).ToList();
        }

        public static void All(IEnumerable<Action> actions, TimeSpan timeout)
        {
            All(actions.Select(t => new ActionWaitFuture(t)), timeout);
        }

        public static void All<TWaitFuture>(IEnumerable<TWaitFuture> waitFutures, TimeSpan timeout) where TWaitFuture : WaitFutureBase
        {
            // Materialized once so the same future objects are started and later inspected;
            // enumerating a lazy Select again would create new futures that were never started.
            var futures = waitFutures.ToArray();
            if(!futures.Any())
            {
                throw new InvalidOperationException("Sequence waitFutures contains no elements");
            }

            var handles = futures.Select(f => f.Completed).ToArray();

            futures.ForEach(f => f.Start());
            if(WaitAllHandles(handles, timeout))
            {
                // Any failed future makes the whole wait throw one AggregateException, even when
                // the other futures succeeded.
                var exceptions = futures.Where(t => t.Exception != null).Select(t => t.Exception).ToList();
                if(exceptions.Any())
                {
                    throw new AggregateException(exceptions);
                }
            }
            else
            {
                // Only errors recorded so far are attached; futures that are still running carry
                // on in the background.
                var exceptions = futures.Where(t => t.Exception != null).Select(t => t.Exception).ToList();
                throw new WaitTimeoutException("WaitAll timeout", exceptions.Any() ? new AggregateException(exceptions) : null);
            }
        }

        /// <summary>
        /// WaitHandle.WaitAll accepts at most 64 handles, so larger sets are waited on one by one.
        /// With a finite timeout the remaining budget shrinks as time passes: for a 5 s timeout
        /// where the first handle takes 3 s, the second gets 2 s, and once the budget is spent the
        /// remaining handles are only polled with zero.
        /// </summary>
        private static bool WaitAllHandles(WaitHandle[] handles, TimeSpan timeout)
        {
            if(handles.Length <= 64)
            {
                return WaitHandle.WaitAll(handles, timeout);
            }
            // Minus one millisecond means an infinite wait, so each handle is waited on without
            // limit.
            if(timeout == TimeSpan.FromMilliseconds(-1))
            {
                return handles.All(h => h.WaitOne());
            }
            Stopwatch watch = Stopwatch.StartNew();
            foreach(var handle in handles)
            {
                TimeSpan remaining = timeout - watch.Elapsed;
                if(!handle.WaitOne(remaining < TimeSpan.Zero ? TimeSpan.Zero : remaining))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region Wait Any

        public static TResult Any<TResult>(IEnumerable<Func<TResult>> funcs, TimeSpan timeout)
        {
            return Wait.Any(funcs.Select(t => new FunctionWaitFuture<TResult>(t)), timeout).Value;
        }

        public static void Any(IEnumerable<Action> actions, TimeSpan timeout)
        {
            Wait.Any(actions.Select(t => new ActionWaitFuture(t)), timeout);
        }

        /// <summary>
        /// Two dispatcher futures race. anyDispatcher waits for the first SuccessCompleted among
        /// the futures and returns its index, and allDispatcher waits for every ErrorCompleted,
        /// which means all of them failed. The caller waits on the dispatchers' own
        /// SuccessCompleted, and each dispatcher gets 10 extra seconds so that it does not give up
        /// before the caller does.
        /// </summary>
        public static TWaitFuture Any<TWaitFuture>(IEnumerable<TWaitFuture> waitFutures, TimeSpan timeout) where TWaitFuture : WaitFutureBase
        {
            var futures = waitFutures.ToArray();
            if(!futures.Any())
            {
                throw new InvalidOperationException("Sequence waitFutures contains no elements");
            }

            FunctionWaitFuture<int> anyDispatcher = new FunctionWaitFuture<int>(() => WaitHandle.WaitAny(futures.Select(f => f.SuccessCompleted).ToArray(), timeout.Add(TimeSpan.FromSeconds(10))));
            FunctionWaitFuture<bool> allDispatcher = new FunctionWaitFuture<bool>(() => WaitAllHandles(futures.Select(f => f.ErrorCompleted).ToArray(), timeout.Add(TimeSpan.FromSeconds(10))));

            // anyDispatcher sits at index 0 and allDispatcher at index 1; OfType lets both generic
            // future types share one array.
            var handles = anyDispatcher.Yield().OfType<WaitFutureBase>().Concat(allDispatcher.Yield()).ToArray();

            futures.ForEach(f => f.Start());
            handles.ForEach(f => f.Start());
            int index = WaitHandle.WaitAny(handles.Select(t => t.SuccessCompleted).ToArray(), timeout);

            // WaitAny returns WaitHandle.WaitTimeout when nothing is signalled, and that value
            // lies outside the array bounds.
            if(index < 0 || index >= handles.Length)
            {
                var exceptions = futures.Where(t => t.Exception != null).Select(t => t.Exception).ToList();
                throw new WaitTimeoutException("WaitAny timeout", exceptions.Any() ? new AggregateException(exceptions) : null);
            }
            // anyDispatcher's Value is the index of the first future to succeed; otherwise
            // allDispatcher won, so every future failed and all their errors are thrown together.
            if(handles[index] == anyDispatcher)
            {
                return futures[anyDispatcher.Value];
            }
            throw new AggregateException(futures.Where(t => t.Exception != null).Select(t => t.Exception).ToList());
        }

        #endregion
    } 
}
