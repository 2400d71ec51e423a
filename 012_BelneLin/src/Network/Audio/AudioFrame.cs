/*
 * Reorders the packets of one RTP stream by sequence number and hands them out in order, waiting
 * up to a jitter time for a missing number to arrive. AddPacket stores each packet's data in a
 * sorted list keyed by sequence number, together with a Stopwatch started on arrival. GetPacket,
 * and GetPackets in a loop, take the lowest entry and remember its number as the last one
 * delivered. Both sides share m_ssrc, m_sequenceNumber and the list under the same lock. A new
 * SSRC or a large backward jump restarts the buffer, and a companion static class supplies random
 * nonzero SSRC values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using static GALVETIX.Lock.LockManager;
using BelneLin.Common;

namespace BelneLin.Network.Audio
{
    // ReSharper disable once CheckNamespace
    public class AudioFrame<T> where T : class
    {
        /// <summary>
        /// AddPacket, GetPacket and Reset each run under Lock on this object, which guards the
        /// three fields below.
        /// </summary>
        private object m_syncRoot = new object();

        private uint m_ssrc;
        /// <summary>
        /// Number of the last packet GetPacket handed out; 0 means nothing has been delivered since
        /// the last restart, and in that case GetPacket does not wait for jitter.
        /// </summary>
        private ushort m_sequenceNumber;
        /// <summary>
        /// Pending packets in ascending sequence order, each paired with the Stopwatch GetPacket
        /// reads to see how long it has waited.
        /// </summary>
        private SortedList<ushort, Tuple<Stopwatch, T>> m_packets = new SortedList<ushort, Tuple<Stopwatch, T>>(3);
        /// <summary>
        /// Milliseconds GetPacket holds back a packet while an earlier number is still missing; 0
        /// or less delivers at once.
        /// </summary>
        private int m_jitterTime;

        public AudioFrame()
        {
        }

        public int JitterTime
        {
            get { return m_jitterTime; }
            set { m_jitterTime = value; }
        }

        public void AddPacket(IRTPPacket packet, T data)
        {
            using (Lock(m_syncRoot))
            {
                uint ssrc = packet.SSRC;
                ushort sequenceNumber = packet.SequenceNumber;

                // A different SSRC starts a new stream, so the old stream's pending packets are
                // discarded and this packet becomes the only entry.
                if (m_ssrc != ssrc)
                {
                    // this ssrc has been changed (eg. after sides switching)
                    m_ssrc = ssrc;
                    m_sequenceNumber = 0;

                    m_packets.Clear();
                    m_packets.Add(sequenceNumber, Tuple.Create(Stopwatch.StartNew(), data));
                }
                else
                {
                    // still same ssrc
                    if (sequenceNumber < m_sequenceNumber)
                    {
                        // input has been faster more then 10 messages
                        if (((ushort) (m_sequenceNumber - sequenceNumber)) > 10)
                        {
                            m_sequenceNumber = 0;

                            m_packets.Clear();
                            m_packets.Add(sequenceNumber, Tuple.Create(Stopwatch.StartNew(), data));
                        }
                    }
                    else if (sequenceNumber > m_sequenceNumber)
                    {
                        // new packet
                        if (!m_packets.ContainsKey(sequenceNumber))
                        {
                            // A number equal to the last delivered one, or one already queued, is
                            // not stored again.
                            m_packets.Add(sequenceNumber, Tuple.Create(Stopwatch.StartNew(), data));
                        }
                    }
                }
            }
        }

        public T GetPacket(bool force = false)
        {
            using (Lock(m_syncRoot))
            {
                // waiting or empty
                if (m_packets.Count == 0)
                {
                    return null;
                }

                ushort sequenceNumber = m_sequenceNumber;
                T res = null;

                // SortedList enumerates in ascending key order, so only the lowest pending packet
                // is inspected before the loop returns or breaks.
                foreach (KeyValuePair<ushort, Tuple<Stopwatch, T>> p in m_packets)
                {
                    // received new not a first packet
                    if (!force && m_sequenceNumber != 0 && p.Key > m_sequenceNumber + 1 &&
                        m_jitterTime > 0 && p.Value.Item1.ElapsedMilliseconds < m_jitterTime)
                    {
                        // Example with last delivered 10, lowest queued 12 and jitter 60: while
                        // packet 12 has waited under 60 ms this returns null, so 11 can still
                        // arrive. After that, 12 is delivered, and a later 11 is dropped by
                        // AddPacket as too old.
                        return null;
                    }

                    res = p.Value.Item2;
                    sequenceNumber = p.Key;
                    break;
                }

                if (res != null)
                {
                    m_packets.Remove(sequenceNumber);
                    m_sequenceNumber = sequenceNumber;
                }

                return res;
            }
        }

        public IEnumerable<T> GetPackets(bool force = false)
        {
            for (;;) {
                // Each call takes the lock on its own, so packets added during iteration are
                // picked up in the same pass; the lazy loop stops at the first null, whether the
                // buffer is empty or waiting on jitter.
                T res = GetPacket(force);
                if (res == null)
                {
                    break;
                }
                yield return res;
            }
        }

        public void Reset()
        {
            using (Lock(m_syncRoot))
            {
                m_packets.Clear();
                m_sequenceNumber = 0;
                m_ssrc = 0;
            }
        }
    }

    public static class AudioFrame
    {
        /// <summary>
        /// System.Random is not thread-safe, so NextSSRC locks on the instance itself.
        /// </summary>
        private static Random m_nextSsrc = new Random();

        public static uint NextSSRC()
        {
            using (Lock(m_nextSsrc))
            {
                // Random.Next excludes its upper bound, so results lie in 1..2147483646 and are
                // never 0, the value AudioFrame<T> starts from and returns to on Reset.
                return (uint) m_nextSsrc.Next(1, int.MaxValue);
            }
        }
    }

}
