using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace BelneLin.Common
{
    /// <summary>
    /// A stream over a message link: Write hands each written block to the send action, Read
    /// returns the bytes given to Receive, in order. Read waits up to ReadTimeout for data and
    /// returns 0 once the link is closed.
    /// </summary>
    public class StreamLink : Stream
    {
        private readonly Action<byte[]> m_send;
        private readonly Queue<byte[]> m_received = new Queue<byte[]>();
        private byte[] m_current;
        private int m_offset;
        private bool m_closed;

        public StreamLink(Action<byte[]> send)
        {
            m_send = send;
        }

        public override int ReadTimeout { get; set; } = Timeout.Infinite;
        public override bool CanTimeout => true;
        public override bool CanRead => true;
        public override bool CanWrite => !m_closed;
        public override bool CanSeek => false;

        /// <summary>Adds bytes that arrived from the other side.</summary>
        public void Receive(byte[] data)
        {
            lock (m_received)
            {
                if (data != null && data.Length > 0) m_received.Enqueue(data);
                Monitor.PulseAll(m_received);
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (m_received)
            {
                while (m_current == null || m_offset >= m_current.Length)
                {
                    if (m_received.Count > 0)
                    {
                        m_current = m_received.Dequeue();
                        m_offset = 0;
                    }
                    else if (m_closed)
                        return 0;
                    else if (!Monitor.Wait(m_received, ReadTimeout))
                        throw new TimeoutException("No data on the link");
                }
                int n = Math.Min(count, m_current.Length - m_offset);
                Buffer.BlockCopy(m_current, m_offset, buffer, offset, n);
                m_offset += n;
                return n;
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (m_closed) throw new ObjectDisposedException(nameof(StreamLink));
            byte[] data = new byte[count];
            Buffer.BlockCopy(buffer, offset, data, 0, count);
            m_send(data);
        }

        public override void Flush() { }

        protected override void Dispose(bool disposing)
        {
            lock (m_received)
            {
                m_closed = true;
                Monitor.PulseAll(m_received);
            }
            base.Dispose(disposing);
        }

        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
