/*
 * Keeps a byte FIFO aligned to a timeline, treating 16 bytes as one millisecond. m_durationFirst
 * is the timestamp of the next byte to read, and m_durationCurr is the one just past the last byte
 * written. Write fills short gaps with silence, restarts on long ones and trims the head to keep
 * about two seconds, while Read first skips frames that are stale for the requested timestamp. All
 * public members share one lock, and readEx relies on its callers holding it.
 */
using System;
using System.Collections.Generic;

namespace GALVETIX.Audio.Utils
{
    internal class QueuedStreamTimestamp
    {
        Queue<byte[]> m_queue = new Queue<byte[]>();
        object m_syncRoot = new object();
        byte[] m_lastData;
        int m_lastOffset;
        int m_length;
        TimeSpan m_durationCurr = TimeSpan.Zero;
        TimeSpan m_durationFirst = TimeSpan.Zero;

        public int Length { get { lock (m_syncRoot) return m_length; } }

        public void Clear()
        {
            lock (m_syncRoot)
            {
                m_queue.Clear();
                m_lastData = null;
                m_lastOffset = 0;
                m_length = 0;
                m_durationCurr = TimeSpan.Zero;
                m_durationFirst = TimeSpan.Zero;
            }
        }

        public void Write(TimeSpan duration, byte[] data)
        {
            if (data == null) return;
            lock (m_syncRoot)
            {
                // A gap of more than 6 frames means the stream has jumped, so everything buffered
                // is dropped and timing restarts at the new timestamp.
                if ((int)((duration - m_durationCurr).TotalMilliseconds) > AudioConfig.FrameSizeMs * 6)
                {
                    m_queue.Clear();
                    m_lastData = null;
                    m_lastOffset = 0;
                    m_length = 0;
                    m_durationCurr = duration;
                    m_durationFirst = duration;
                }
                else if ((int)((duration - m_durationCurr).TotalMilliseconds) > AudioConfig.FrameSizeMs * 2)
                {
                    // Silence fills the gap at 16 bytes per millisecond: a timestamp 50 ms ahead,
                    // when 50 ms is more than two frames but not more than six, queues 800 zero
                    // bytes. A timestamp at or behind m_durationCurr takes neither branch and is
                    // simply appended.
                    byte[] silence = new byte[16 * (int)((duration - m_durationCurr).TotalMilliseconds)];
                    m_queue.Enqueue(silence);
                    m_length += silence.Length;
                    m_durationCurr = duration;
                }

                m_queue.Enqueue(data);
                m_length += data.Length;
                // Integer division: a 100-byte chunk advances the timeline by 6 ms, not 6.25.
                m_durationCurr += TimeSpan.FromMilliseconds(data.Length / 16);

                // Drops one frame of bytes from the head per pass until at most about 2000 ms
                // remain; the clamp keeps m_durationCurr from falling behind the head.
                while ((m_durationCurr - m_durationFirst).TotalMilliseconds > 2000)
                {
                    readEx(AudioConfig.FrameSizeMs * 16);
                    m_durationFirst += TimeSpan.FromMilliseconds(AudioConfig.FrameSizeMs);
                    if (m_durationCurr < m_durationFirst)
                        m_durationCurr = m_durationFirst;
                }
            }
        }

        public byte[] Read(TimeSpan duration, int len)
        {
            lock (m_syncRoot)
            {
                // While the requested timestamp is more than two frames past the head, whole
                // frames are discarded so the reader catches up.
                while ((duration - m_durationFirst).TotalMilliseconds > AudioConfig.FrameSizeMs * 2)
                {
                    readEx(AudioConfig.FrameSizeMs * 16);
                    m_durationFirst += TimeSpan.FromMilliseconds(AudioConfig.FrameSizeMs);
                    if (m_durationCurr < m_durationFirst)
                        m_durationCurr = m_durationFirst;
                }

                byte[] data = readEx(len);
                // The head advances by len/16 ms even when the returned bytes were partly zero
                // padding.
                m_durationFirst += TimeSpan.FromMilliseconds(len / 16);
                if (m_durationCurr < m_durationFirst)
                    m_durationCurr = m_durationFirst;

                return data;
            }
        }


        private byte[] readEx(int len)
        {
            byte[] data = new byte[len];

            int dataOffset = 0;
            while (dataOffset < len)
            {
                if (m_lastData != null)
                {
                    int pieceLen = Math.Min(len - dataOffset, m_lastData.Length - m_lastOffset);
                    Buffer.BlockCopy(m_lastData, m_lastOffset, data, dataOffset, pieceLen);
                    m_lastOffset += pieceLen;
                    if (m_lastOffset >= m_lastData.Length)
                    {
                        m_lastData = null;
                        m_lastOffset = 0;
                    }

                    dataOffset += pieceLen;
                    m_length -= pieceLen;
                }

                if (dataOffset < len)
                {
                    if (m_queue.Count > 0)
                    {
                        m_lastData = m_queue.Dequeue();
                        m_lastOffset = 0;
                    }
                    else
                        break;
                }
            }

            return data;
        }
    }
}
