/*
 * Sends datagrams to one remote endpoint over a UdpClient, using a background queue that has this
 * object as its item processor. PostMessage and PostMessageFast queue (id, chunks) pairs; Process
 * joins each item's chunks into one buffer and sends it. A nonzero id is resent up to three times
 * until DeliveryAck reports that id, and a SocketException is thrown if it never does. A null
 * payload, queued by Disconnect, disposes the stream and raises Disconnected. PostMessageForce
 * sends on the caller's thread instead of going through the queue.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;
using BelneLin;
using BelneLin.AsyncQueue;
using BelneLin.Network;
using BelneLin.Network.Audio;
using BelneLin.Common;

namespace GALVETIX.Network.Server
{
    class UdpNetworkStream : IAQueueItemProcessor<KeyValueClass<int, byte[][]>>, IDisposable
    {
        /// <summary>
        /// Serializes processInternal so queued sends and PostMessageForce calls never interleave,
        /// and only one message at a time owns m_waitMessageId.
        /// </summary>
        private readonly object m_sendLock = new object();
        private AQueue2<KeyValueClass<int, byte[][]>> m_queue;
        private IPEndPoint m_endPoint;
        private UdpClient m_client;
        /// <summary>
        /// Lets a background send failure tear down and raise Disconnected only when no disconnect
        /// has happened yet.
        /// </summary>
        private bool m_disconnected = false;

        public UdpNetworkStream(UdpClient client, IPEndPoint endPoint)
        {
            m_client = client;
            m_endPoint = endPoint;
            m_queue = new AQueue2<KeyValueClass<int, byte[][]>>(
                "UdpClient Network Stream", true, this);
            m_queue.StartQueue();
        }

        #region Диспечеризация событий
        private EventHandler e_disconnected;
        public event EventHandler Disconnected
        {
            add { e_disconnected += value; }
            remove { e_disconnected -= value; }
        }
        protected virtual void OnDisconnected(EventArgs e)
        {
            if (e_disconnected != null)
                e_disconnected(this, e);
        }

        #endregion

        #region Public properties
        public UdpClient Client
        {
            get { return m_client; }
        }

        public IPEndPoint EndPoint
        {
            get { return m_endPoint; }
        }

        /// <summary>
        /// Reads through m_client, which Dispose sets to null, so use this only before disposal.
        /// </summary>
        public bool CanWrite
        {
            get { return m_client.Client.IsBound; }
        }
        #endregion

        #region Поддержка работы очереди
        public void ClearPendingData()
        {
            using (LockManager.Lock(m_queue))
            {
                m_queue.ClearPendingData();
            }
        }
        #endregion

        #region Методы отправки данных
        public void Disconnect()
        {
            // A null data array is the marker Process treats as a disconnect request; it is queued
            // like any other message.
            PostMessage(0, null);
        }

        public void PostMessage(int messageId, params byte[][] data)
        {
            using (LockManager.Lock(m_queue))
            {
                m_queue.EnqueueItem(new KeyValueClass<int, byte[][]>(messageId, data));
            }
        }

        public void PostMessageFast(int messageId, params byte[][] data)
        {
            using (LockManager.Lock(m_queue))
            {
                m_queue.EnqueueItemForce(new KeyValueClass<int, byte[][]>(messageId, data));
            }
        }

        /// <summary>
        /// Runs with backgroundMode false, so a send failure reaches the caller without disposing
        /// the stream or raising Disconnected.
        /// </summary>
        public void PostMessageForce(int messageId, params byte[][] data)
        {
            if (m_endPoint != null)
                processInternal(messageId, data, false);
            else
                throw new ObjectDisposedException("TCP Network Stream");
        }
        #endregion

        #region Обработка входящих данных

        /// <summary>
        /// Id that sendBuffer is currently awaiting; 0 means none. This is why messages with id 0
        /// are sent without waiting for an acknowledgement.
        /// </summary>
        private int m_waitMessageId = 0;
        /// <summary>
        /// Set by DeliveryAck and polled by sendBuffer's wait loop.
        /// </summary>
        private bool m_messageDelivered;

        /// <summary>
        /// Acks for any other id are ignored. sendBuffer clears the flag before its first send, so
        /// an early matching ack cannot count for a later message.
        /// </summary>
        internal void DeliveryAck(int messageId)
        {
            if (messageId == m_waitMessageId)
                m_messageDelivered = true;
        }

        #endregion

        #region IAQueueItemProcessor Members

        public void Enqueue(KeyValueClass<int, byte[][]> item)
        {
            // Items reach the queue only through the Post methods, never through this processor
            // method.
            throw new NotSupportedException();
        }

        public void Process(KeyValueClass<int, byte[][]> item)
        {
            // Dispose stops the queue and closes the socket before subscribers are notified. Any
            // exception thrown by a handler is swallowed.
            if (item.Value == null)
            {
                m_disconnected = true;
                Dispose();
                try
                {
                    OnDisconnected(EventArgs.Empty);
                }
                catch { }
            }
            else
                processInternal(item.Key, item.Value, true);
        }

        public void processInternal(int messageId, byte[][] item, bool backgroundMode)
        {
            using (LockManager.Lock(m_sendLock))
            {
                // Example: chunks of lengths 4, null and 10 give msgLength 14 and one 14-byte
                // datagram. If the total is 0, nothing is sent.
                int msgLength = 0;
                foreach (var dt in item)
                {
                    if (dt != null)
                        msgLength += dt.Length;
                }
                if (msgLength > 0)
                {
                    int pos = 0;
                    byte[] msgData = new byte[msgLength];

                    foreach (var dt in item)
                    {
                        if (dt != null && dt.Length > 0)
                        {
                            Buffer.BlockCopy(dt, 0, msgData, pos, dt.Length);
                            pos += dt.Length;
                        }
                    }
                    sendBuffer(messageId, msgData, backgroundMode);
                }
            }
        }

        private void sendBuffer(int messageId, byte[] buffer, bool backgroundMode)
        {
            try
            {
                // Id 0 is fire-and-forget: one send with no acknowledgement.
                if (messageId == 0)
                {
                    m_client.Send(buffer, buffer.Length, m_endPoint);
                }
                else
                {
                    m_waitMessageId = messageId;
                    m_messageDelivered = false;
                    var timer = new Stopwatch();
                    // Each of the three attempts waits up to 1000 ms, polling every 2 ms. An
                    // unacknowledged message therefore blocks this thread for about three seconds
                    // before the exception.
                    for (int k = 0; k < 3; k++)
                    {
                        m_client.Send(buffer, buffer.Length, m_endPoint);
                        timer.Restart();
                        while (!m_messageDelivered && timer.ElapsedMilliseconds < 1000)
                            Thread.Sleep(2);
                        if (m_messageDelivered)
                            break;
                    }
                    // Resetting the id makes late acks for this message have no effect.
                    m_waitMessageId = 0;
                    if (!m_messageDelivered)
                        throw new SocketException(10061); // Connection refused
                }
            }
            catch (Exception exc)
            {
                // Only failures in queued (background) sends close the stream. The exception is
                // rethrown in both cases.
                if (backgroundMode && !m_disconnected)
                {
                    m_disconnected = true;
                    Dispose();
                    try
                    {
                        OnDisconnected(EventArgs.Empty);
                    }
                    catch { }
                }
                throw exc;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Each step swallows its own errors, so teardown continues if the queue or socket is
        /// already stopped. The local port is read for ReleaseUDPPort before the client and socket
        /// are closed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                m_queue.StopForce();
            }
            catch
            {
            }
            UdpClient cl = m_client;
            m_client = null;
            if (cl != null)
            {
                Socket sc = cl.Client;
                if (sc != null)
                {
                    try
                    {
                        AudioSocketManager.ReleaseUDPPort(((IPEndPoint)sc.LocalEndPoint).Port);
                    }
                    catch
                    {
                    }
                }
                try
                {
                    cl.Close();
                }
                catch
                {
                }
                if (sc != null)
                {
                    try
                    {
                        sc.Dispose();
                    }
                    catch
                    {
                    }
                }
            }
        }

        #endregion
    }
}
