/*
 * Turns an event subscription into an awaitable result. Subscribe attaches a handler through the
 * caller's add delegate. The handler counts the events that pass the predicate, and once the count
 * reaches the limit it completes the task with that event and detaches itself through the remove
 * delegate. Callers wait with WaitResult or WaitResultAsync. Dispose or the finalizer detaches a
 * handler that is still attached and cancels a pending task, and the shared isDisposed flag keeps
 * the remove delegate from being invoked twice.
 */
namespace BelneLin.Helpers
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    using BelneLin.Common;

    public sealed class EventSubscriptionToken<T> : IDisposable where T : ISerializableObject
    {
        private bool isDisposed;
        private readonly Action<EventHandler<T>> addSubscription;
        private readonly Action<EventHandler<T>> removeSubscription;
        private EventHandler<T> eventHandler;
        private readonly Func<T, bool> completionPredicate;
        private readonly TaskCompletionSource<T> taskCompletionSource = new TaskCompletionSource<T>();
        /// <summary>
        /// The completing event is the one whose matching count reaches this value. With 3, the
        /// third matching event becomes the result. With 0 or a negative value, the first matching
        /// event completes the task.
        /// </summary>
        private readonly int maxEventsToCollect;

        public Task<T> Task => this.taskCompletionSource.Task;

        public bool IsCompleted => this.taskCompletionSource.Task.IsCompleted;

        public int CurrentEventCount { get; private set; }

        ~EventSubscriptionToken()
        {
            this.Dispose(false);
        }

        private EventSubscriptionToken(Action<EventHandler<T>> addSubscription, Action<EventHandler<T>> removeSubscription, Func<T, bool> completionPredicate, int maxEvents = 1)
        {
            this.addSubscription = addSubscription;
            this.removeSubscription = removeSubscription;
            this.completionPredicate = completionPredicate ?? throw new ArgumentNullException(nameof(completionPredicate));
            this.maxEventsToCollect = maxEvents;

            this.eventHandler = (s, e) =>
            {
                // Events after completion or disposal are dropped, and events rejected by the
                // predicate are not counted.
                if (this.taskCompletionSource.Task.IsCompleted || this.isDisposed || !this.completionPredicate.Invoke(e))
                {
                    return;
                }

                ++this.CurrentEventCount;

                if (this.CurrentEventCount >= maxEventsToCollect)
                {
                    this.taskCompletionSource.TrySetResult(e);
                    // The flag is set before the handler removes itself, so a later Dispose
                    // returns early instead of removing it a second time.
                    this.isDisposed = true;
                    this.removeSubscription.Invoke(this.eventHandler);
                }
            };
        }

        public static EventSubscriptionToken<T> Subscribe(Action<EventHandler<T>> addSubscription, Action<EventHandler<T>> removeSubscription, Func<T, bool> completionPredicate, int maxEvents = 1)
        {
            var eventSubscriptionToken = new EventSubscriptionToken<T>(addSubscription, removeSubscription, completionPredicate, maxEvents);
            // The constructor only builds the handler, so attaching here means no event can reach
            // it before the token is fully initialized.
            eventSubscriptionToken.addSubscription.Invoke(eventSubscriptionToken.eventHandler);

            return eventSubscriptionToken;
        }

        /// <summary>
        /// Blocks the calling thread. If Dispose has cancelled the task, Task.Wait throws an
        /// AggregateException rather than a TimeoutException.
        /// </summary>
        public T WaitResult(TimeSpan timeout)
        {
            if (!this.taskCompletionSource.Task.Wait(timeout))
            {
                throw new TimeoutException();
            }
            return this.taskCompletionSource.Task.Result;
        }

        public async Task<T> WaitResultAsync(CancellationToken cancellationToken, TimeSpan timeout)
        {
            // Use CancellationTokenSource for local timeout
            using (var combinedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
            {
                // The linked token is cancelled either by the caller's token or when the timeout
                // elapses, and both cases end the delay below.
                combinedCts.CancelAfter(timeout);

                try
                {
                    // WhenAny does not throw, and the infinite delay finishes only when the linked
                    // token is cancelled. Caller cancellation and timeout therefore both reach the
                    // else branch and surface as TimeoutException.
                    var finishedTask = await System.Threading.Tasks.Task.WhenAny(this.taskCompletionSource.Task, System.Threading.Tasks.Task.Delay(Timeout.Infinite, combinedCts.Token));

                    if (finishedTask == this.taskCompletionSource.Task)
                    {
                        // If Dispose cancelled the task, this await throws TaskCanceledException
                        // while the linked token is still uncancelled, so the catch filter below
                        // turns it into TimeoutException.
                        return await this.taskCompletionSource.Task;
                    }
                    else
                    {
                        // Timeout or cancellation occurred before taskCompletionSource completed
                        throw new TimeoutException();
                    }
                }
                catch (TaskCanceledException) when (!combinedCts.IsCancellationRequested)
                {
                    throw new TimeoutException();
                }
            }
        }

        void IDisposable.Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// The finalizer passes false, which skips GC.SuppressFinalize but still detaches the
        /// handler and cancels the task.
        /// </summary>
        private void Dispose(bool isDispose)
        {
            if (this.isDisposed)
            {
                return;
            }

            this.isDisposed = true;

            if (isDispose)
            {
                GC.SuppressFinalize(this);
            }

            if (this.eventHandler != null)
            {
                this.removeSubscription.Invoke(this.eventHandler);
            }

            if (!this.taskCompletionSource.Task.IsCompleted)
            {
                // Cancelling wakes any waiter, so callers blocked on the task do not hang after
                // disposal.
                this.taskCompletionSource.TrySetCanceled();
            }
        }
    }
}
