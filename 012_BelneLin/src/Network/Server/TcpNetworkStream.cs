/*
 * Wraps a connected socket in a NetworkStream that owns it, and sends groups of byte arrays either
 * through an AQueue2 whose item processor is this object or directly on the caller's thread.
 * PostMessage and PostMessageFast enqueue items. Process, the processor member, hands data items
 * to processInternal, which serializes writes under a lock and packs the arrays through a 1 KB
 * staging buffer. An item whose first element is null is a disconnect marker: Disconnect posts
 * one, and Process then disposes everything and raises Disconnected. A write failure on the queued
 * path also disposes and raises the event once, while reads pass straight through to the inner
 * stream.
 */
using GALVETIX.Lock;
using BelneLin.AsyncQueue;
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using BelneLin.Common;

namespace BelneLin.Network.Server
{
    internal class TcpNetworkStream : IAQueueItemProcessor<byte[][]>, IDisposable
    {
        /// <summary>
        /// Held for a whole send, so a queued send and a direct PostMessageForce send cannot
        /// interleave their bytes on the wire.
        /// </summary>
        object m_syncSend = new object();
        AQueue2<byte[][]> m_queue;
        Socket m_socket;
        bool m_disconnected = false;
        NetworkProtocols m_protocol;
        NetworkStream m_innerStream;
        /// <summary>
        /// Set from ThreadManager.SyncTime after each completed write; stays TimeSpan.Zero until
        /// the first write.
        /// </summary>
        TimeSpan m_lastSent = TimeSpan.Zero;
        /// <summary>
        /// A shared 1024-byte staging buffer, so it is touched only while m_lockSend is held.
        /// </summary>
        byte[] m_sendBuffer = new byte[1 * 1024];
        object m_lockSend = new object();
        public TcpNetworkStream(Socket socket, NetworkProtocols protocol = NetworkProtocols.Unknown)
        {
            m_protocol = protocol;
            m_socket = socket;
            // The true argument makes the stream own the socket, so closing the stream also closes
            // the socket.
            m_innerStream = new NetworkStream(m_socket, System.IO.FileAccess.ReadWrite, true);
            m_queue = new AQueue2<byte[][]>("TcpClient Network Stream", true, this);
            m_queue.StartQueue();
        }

        #region Disconnected event
        event EventHandler e_disconnected;
        public event EventHandler Disconnected { add { e_disconnected += value; } remove { e_disconnected -= value; } }
        protected virtual void OnDisconnected(EventArgs e)
        {
            e_disconnected?.Invoke(this, e);
        }
        #endregion

        public bool IsDisposed
        {
            get { return m_disconnected; }
        }
        /// <summary>
        /// False once Dispose has cleared m_socket or the socket reports it is not connected.
        /// </summary>
        public bool CanWrite
        {
            get
            {
                if (m_socket?.Connected ?? false)
                    return m_innerStream?.CanWrite ?? false;
                else return false;
            }
        }
        public Socket InnerSocket { get { return m_socket; } }
        public NetworkStream InnerStream { get { return m_innerStream; } }
        public TimeSpan LastSent { get { return m_lastSent; } }

        public void ClearPendingData()
        {
            using (LockManager.Lock(m_queue))
                m_queue.ClearPendingData();
        }

        public void Disconnect()
        {
            // new byte[1][] is an array holding one null element, which Process reads as the
            // disconnect marker, so disconnecting travels through the same queue as data instead
            // of closing at once.
            PostMessage(new byte[1][]);
        }

        public void PostMessage(params byte[][] data)
        {
            using (LockManager.Lock(m_queue))
                m_queue.EnqueueItem(data);
        }
        public void PostMessageFast(params byte[][] data)
        {
            using (LockManager.Lock(m_queue))
                m_queue.EnqueueItemForce(data);
        }
        /// <summary>
        /// Sends on the caller's thread and skips the queue; backgroundMode is false, so a send
        /// failure is rethrown without disposing the stream or raising Disconnected.
        /// </summary>
        public void PostMessageForce(params byte[][] data)
        {
            if (m_socket != null)
            {
                processInternal(data, false);
            }
            else
                throw new ObjectDisposedException("TCP Network Stream");
        }
        /// <summary>
        /// Polls the queue's item count every 2 ms until it reaches zero or the timeout passes; a
        /// timeout returns silently.
        /// </summary>
        public void Flush(TimeSpan timeout)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            while (sw.Elapsed < timeout)
            {
                using (LockManager.Lock(m_queue))
                {
                    if (m_queue.ItemCount == 0)
                    {
                        break;
                    }
                }
                ThreadManager.Sleep(2);
            }
        }

        public IAsyncResult BeginRead(byte[] buffer, int offset, int length, AsyncCallback callback, object state)
        {
            // A null m_socket is the disposed state, because Dispose clears it.
            if (m_socket == null)
                throw new ObjectDisposedException(GetType().FullName);

            return m_innerStream.BeginRead(buffer, offset, length, callback, state);
        }

        public int EndRead(IAsyncResult asyncResult)
        {
            if (m_socket == null)
                throw new ObjectDisposedException(GetType().FullName);

            return m_innerStream.EndRead(asyncResult);
        }

        public int Read(byte[] buffer, int offset, int length)
        {
            if (m_socket == null)
                throw new ObjectDisposedException(GetType().FullName);

            return m_innerStream.Read(buffer, offset, length);
        }


        #region IAQueueItemProcessor<byte[][]> Members

        /// <summary>
        /// Items enter only through the PostMessage methods, so this member of the processor
        /// interface is rejected.
        /// </summary>
        public void Enqueue(byte[][] item)
        {
            throw new NotSupportedException();
        }

        public void Process(byte[][] item)
        {
            if (item[0] == null)
            {
                m_disconnected = true;
                Dispose();
                try
                {
                    // Exceptions thrown by Disconnected handlers are swallowed.
                    OnDisconnected(EventArgs.Empty);
                }
                catch { }
            }
            else
            {
                // Data items that arrive after disposal are dropped without being sent.
                if (m_socket != null)
                {
                    processInternal(item, true);
                }
            }
        }
        public void processInternal(byte[][] item, bool backgroundMode)
        {
            using (GALVETIX.Lock.LockManager.Lock(m_syncSend))
            {
                try
                {
                    if (m_socket != null)
                    {
                        sendBuffer(item);
                    }
                }
                catch (Exception e)
                {
                    if (backgroundMode)
                    {
                        // Dispose sets m_disconnected to true, so its earlier value is read first;
                        // Disconnected is raised only when this failure is the first teardown. The
                        // exception is rethrown in both modes.
                        var old = m_disconnected;
                        Dispose();
                        if (!old)
                        {
                            try
                            {
                                OnDisconnected(EventArgs.Empty);
                            }
                            catch { }
                        }
                    }
                    throw e;
                }
            }
            // Traces only after a successful send, using the first array of the item as the
            // command.
            if (m_protocol == NetworkProtocols.RalreNex)
                NetworkCommand.Trace("SEND", m_socket, new NetworkCommand(item[0], 0));
        }
        /// <summary>
        /// Coalesces the arrays into writes of at most 1024 bytes and skips null or empty ones. For
        /// example, arrays of 700 and 500 bytes copy 700, then 324 bytes fill the buffer and cause
        /// a 1024-byte write, and the remaining 176 bytes go out in the final write.
        /// </summary>
        private void sendBuffer(byte[][] item)
        {
            using (GALVETIX.Lock.LockManager.Lock(m_lockSend))
            {
                int length = 0;
                foreach (byte[] d in item)
                {
                    if (d != null && d.Length > 0)
                    {
                        int source_index = 0;
                        while (source_index < d.Length)
                        {
                            int cLength = Math.Min(m_sendBuffer.Length - length, d.Length - source_index);
                            Buffer.BlockCopy(d, source_index, m_sendBuffer, length, cLength);
                            source_index += cLength;
                            length += cLength;
                            if (length >= m_sendBuffer.Length)
                            {
                                // The null-conditional call covers a stream that Dispose has
                                // already cleared.
                                m_innerStream?.Write(m_sendBuffer, 0, length);
                                length = 0;
                                m_lastSent = ThreadManager.SyncTime;
                            }
                        }
                    }
                }
                if (length > 0)
                {
                    m_innerStream?.Write(m_sendBuffer, 0, length);
                    m_lastSent = ThreadManager.SyncTime;
                }
            }
        }
        /// <summary>
        /// Releases the queue, then the stream, then the socket, swallowing any error. Each field
        /// is nulled after release, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            m_disconnected = true;
            if (m_queue != null)
            {
                try
                {
                    m_queue?.StopForce();
                }
                catch { }
                try
                {
                    m_queue?.Dispose();
                }
                catch { }
                m_queue = null;
            }

            if (m_innerStream != null)
            {
                try
                {
                    m_innerStream?.Close();
                }
                catch { }
                try
                {
                    m_innerStream?.Dispose();
                }
                catch { }
                m_innerStream = null;
            }

            if (m_socket != null)
            {
                try
                {
                    m_socket?.Close();
                }
                catch { }
                try
                {
                    m_socket?.Dispose();
                }
                catch { }
                m_socket = null;
            }
        }
        #endregion
    }
}
