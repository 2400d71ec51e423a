/*
 * Dispatches dequeued records to per-type handlers, for queues of two to six record types. Each
 * arity extends the previous one and adds one handler. The worker loop in AMultiQueueBase hands
 * every dequeued record to TryProcess. Each override asks its base first, so types are tried in
 * order T1, T2, and so on, and the first type that matches and has a non-null handler consumes the
 * record. A false result makes the worker mark the queue stopped and end its loop; this happens
 * for a null record or one that no handler accepts.
 */
using System;

namespace BelneLin.AsyncQueue
{
    public class AMultiQueue<T1, T2> : AMultiQueueBase
    {

        /// <summary>
        /// Handler for T1 records. It may be null; a T1 record then falls through to the later type
        /// checks instead of being consumed here.
        /// </summary>
        private readonly Action<T1> m_itemProcessor1;
        private readonly Action<T2> m_itemProcessor2;

        /// <summary>
        /// maxItems bounds the pending list. Once the limit is reached, AMultiQueueBase.EnqueueItem
        /// drops the oldest record to make room.
        /// </summary>
        public AMultiQueue(string name, Action<T1> itemProcessor1, Action<T2> itemProcessor2, uint maxItems = uint.MaxValue)
            : base(name, maxItems)
        {
            m_itemProcessor1 = itemProcessor1;
            m_itemProcessor2 = itemProcessor2;
        }

        /// <summary>
        /// Binds each Process overload of one processor object as a separate handler. The overload
        /// is chosen by the Action&lt;T&gt; type that each parameter expects.
        /// </summary>
        public AMultiQueue(string name, IAQueueItemProcessor<T1, T2> queueProcessor, uint maxItems = uint.MaxValue)
            : this(name, queueProcessor.Process, queueProcessor.Process, maxItems)
        {

        }

        /// <summary>
        /// T1 is checked before T2. A record that is both, for example when T2 derives from T1,
        /// goes to the T1 handler whenever that handler is set.
        /// </summary>
        protected override bool TryProcess(object record)
        {
            // A null record matches no 'is' test. The null stop marker queued by StopQueue and
            // StopForce therefore reaches the final return false.
            if (record is T1)
            {
                T1 t1 = (T1)record;

                if (m_itemProcessor1 != null)
                {
                    m_itemProcessor1(t1);
                    return true;
                }
            }

            if (record is T2)
            {
                T2 t2 = (T2)record;

                if (m_itemProcessor2 != null)
                {
                    m_itemProcessor2(t2);
                    return true;
                }
            }

            // False makes ProcessQueue clear m_started and leave the worker loop.
            return false;
        }
    }

    /// <summary>
    /// Queue that processes incomming recordings in a separate thread.
    /// </summary>
    public class AMultiQueue<T1, T2, T3> : AMultiQueue<T1, T2>
    {
        
        /// <summary>
        /// Handler for T3, consulted only after T1 and T2 have both declined the record.
        /// </summary>
        private readonly Action<T3> m_itemProcessor3;

        public AMultiQueue(string name, Action<T1> itemProcessor1, Action<T2> itemProcessor2, Action<T3> itemProcessor3, uint maxItems = uint.MaxValue)
            : base(name, itemProcessor1, itemProcessor2, maxItems)
        {
            m_itemProcessor3 = itemProcessor3;
        }

        public AMultiQueue(string name, IAQueueItemProcessor<T1, T2, T3> queueProcessor, uint maxItems = uint.MaxValue)
            : this(name, queueProcessor.Process, queueProcessor.Process, queueProcessor.Process, maxItems)
        {
            
        }

        protected override bool TryProcess(object record)
        {
            // Base handlers take priority. T3 is tested only for records they did not consume,
            // such as a T1 record whose T1 handler is null.
            if (base.TryProcess(record) == true) return true;

            if (record is T3)
            {
                T3 t3 = (T3)record;
                
                if (m_itemProcessor3 != null)
                {
                    m_itemProcessor3(t3);
                    return true;
                }
            }
            
            // Reaching here means no handler for T1 through T3 accepted the record, which stops
            // the worker.
            return false;
        }
    }

    public class AMultiQueue<T1, T2, T3, T4> : AMultiQueue<T1, T2, T3>
    {
        
        private readonly Action<T4> m_itemProcessor4;

        public AMultiQueue(string name, Action<T1> itemProcessor1, Action<T2> itemProcessor2, Action<T3> itemProcessor3, Action<T4> itemProcessor4, uint maxItems = uint.MaxValue)
            : base(name, itemProcessor1, itemProcessor2, itemProcessor3, maxItems)
        {
            m_itemProcessor4 = itemProcessor4;
        }

        public AMultiQueue(string name, IAQueueItemProcessor<T1, T2, T3, T4> queueProcessor, uint maxItems = uint.MaxValue)
            : this(name, queueProcessor.Process, queueProcessor.Process, queueProcessor.Process, queueProcessor.Process, maxItems)
        {
            
        }

        protected override bool TryProcess(object record)
        {
            // Same chaining as the three-type queue: T1 through T3 are tried first, then T4.
            if (base.TryProcess(record) == true) return true;

            if (record is T4)
            {
                T4 t4 = (T4)record;
                
                if (m_itemProcessor4 != null)
                {
                    m_itemProcessor4(t4);
                    return true;
                }
            }
            
            return false;
        }
    }

    public class AMultiQueue<T1, T2, T3, T4, T5> : AMultiQueue<T1, T2, T3, T4>
    {
        
        private readonly Action<T5> m_itemProcessor5;

        public AMultiQueue(string name, Action<T1> itemProcessor1, Action<T2> itemProcessor2, Action<T3> itemProcessor3, Action<T4> itemProcessor4, Action<T5> itemProcessor5, uint maxItems = uint.MaxValue)
            : base(name, itemProcessor1, itemProcessor2, itemProcessor3, itemProcessor4, maxItems)
        {
            m_itemProcessor5 = itemProcessor5;
        }

        public AMultiQueue(string name, IAQueueItemProcessor<T1, T2, T3, T4, T5> queueProcessor, uint maxItems = uint.MaxValue)
            : this(name, queueProcessor.Process, queueProcessor.Process, queueProcessor.Process, queueProcessor.Process, queueProcessor.Process, maxItems)
        {
            
        }

        protected override bool TryProcess(object record)
        {
            // T5 is tried only after T1 through T4 have declined.
            if (base.TryProcess(record) == true) return true;

            if (record is T5)
            {
                T5 t5 = (T5)record;
                
                if (m_itemProcessor5 != null)
                {
                    m_itemProcessor5(t5);
                    return true;
                }
            }
            
            return false;
        }
    }

    public class AMultiQueue<T1, T2, T3, T4, T5, T6> : AMultiQueue<T1, T2, T3, T4, T5>
    {
        
        private readonly Action<T6> m_itemProcessor6;

        public AMultiQueue(string name, Action<T1> itemProcessor1, Action<T2> itemProcessor2, Action<T3> itemProcessor3, Action<T4> itemProcessor4, Action<T5> itemProcessor5, Action<T6> itemProcessor6, uint maxItems = uint.MaxValue)
            : base(name, itemProcessor1, itemProcessor2, itemProcessor3, itemProcessor4, itemProcessor5, maxItems)
        {
            m_itemProcessor6 = itemProcessor6;
        }

        public AMultiQueue(string name, IAQueueItemProcessor<T1, T2, T3, T4, T5, T6> queueProcessor, uint maxItems = uint.MaxValue)
            : this(name, queueProcessor.Process, queueProcessor.Process, queueProcessor.Process, queueProcessor.Process, queueProcessor.Process, queueProcessor.Process, maxItems)
        {
            
        }

        protected override bool TryProcess(object record)
        {
            // T6 is the last type tried before the record is rejected and the queue stops.
            if (base.TryProcess(record) == true) return true;

            if (record is T6)
            {
                T6 t6 = (T6)record;
                
                if (m_itemProcessor6 != null)
                {
                    m_itemProcessor6(t6);
                    return true;
                }
            }
            
            return false;
        }
    }
}
