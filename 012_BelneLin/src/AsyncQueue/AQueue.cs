using System;
using System.Collections.Generic;

namespace BelneLin.AsyncQueue
{
    /// <summary>
    /// Queue of one item type processed in order on its own worker thread; the single-type form
    /// of AMultiQueue. Items enqueued while the queue is stopped are dropped.
    /// </summary>
    public class AQueue<T> : AMultiQueueBase
    {
        private readonly Action<T> m_itemProcessor;

        public AQueue(string name, bool background, IAQueueItemProcessor<T> queueProcessor)
            : this(name, background, queueProcessor.Process)
        {
        }

        /// <summary>
        /// The worker is a background thread whatever background says, as in AQueue2.
        /// </summary>
        public AQueue(string name, bool background, Action<T> itemProcessor)
            : base(name)
        {
            m_itemProcessor = itemProcessor;
        }

        public void EnqueueItem(T item) => base.EnqueueItem(item);

        public void Remove(Predicate<T> match) => base.Remove(o => o is T && match((T)o));

        public new IEnumerable<T> EnumAllItems() => EnumAllItems<T>();

        protected override bool TryProcess(object record)
        {
            if (!(record is T)) return false;
            m_itemProcessor((T)record);
            return true;
        }
    }
}
