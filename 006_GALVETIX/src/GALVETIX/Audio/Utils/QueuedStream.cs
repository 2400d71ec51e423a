/*
 * Byte FIFO built from queued arrays: Write enqueues the caller's array as is, Read copies a
 * requested count across array boundaries, and Length tracks unread bytes. All three run under one
 * lock, so writers and readers on different threads can interleave.
 */
using System;
using System.Collections.Generic;

namespace GALVETIX.Audio.Utils
{
    internal class QueuedStream
    {
        Queue<byte[]> m_queue = new Queue<byte[]>();
        object m_syncRoot = new object();
        byte[] m_lastData;
        int m_lastOffset;
        int m_length;

        public int Length { get { lock (m_syncRoot) return m_length; } }

        public void Clear()
        {
            lock (m_syncRoot)
            {
                m_queue.Clear();
                m_lastData = null;
                m_lastOffset = 0;
                m_length = 0;
            }
        }

        public void Write(byte[] data)
        {
            // Null is ignored; an empty array is queued and then skipped by Read.
            if (data == null) return;
            lock (m_syncRoot)
            {
                m_queue.Enqueue(data);
                m_length += data.Length;
            }
        }

        /// <summary>
        /// Always returns exactly len bytes, zero-filled at the end when data runs short; Length
        /// drops only by the bytes actually copied. Example: after writes of 3 and 5 bytes, Read(4)
        /// copies 3 then 1, leaving the second array at offset 1 and Length at 4.
        /// </summary>
        public byte[] Read(int len)
        {
            byte[] data = new byte[len];

            lock (m_syncRoot)
            {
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
            }

            return data;
        }
    }
}
