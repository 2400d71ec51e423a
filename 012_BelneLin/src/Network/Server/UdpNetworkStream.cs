/*
 * Sends groups of byte arrays as single datagrams to one remote endpoint over a UdpClient, either
 * through an AQueue2 whose item processor is this object or directly through PostMessageForce.
 * Each item pairs a message id with its arrays. processInternal joins the arrays into one buffer.
 * Id 0 is sent once without waiting. A nonzero id is sent up to three times, waiting up to a
 * second each time for DeliveryAck to record that id, and a SocketException is thrown if no
 * acknowledgement arrives. A null data value is the disconnect marker. Queued failures dispose the
 * stream and raise Disconnected once.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using GALVETIX.Lock;
using BelneLin.AsyncQueue;
using BelneLin.Common;
using BelneLin.Network.Audio;

namespace BelneLin.Network.Server
{
    internal class UdpNetworkStream : IAQueueItemProcessor<KeyValueClass<int, byte[][]>>, IDisposable
    {
        /// <summary>
        /// Serializes acknowledged sends so that only one id is awaited at a time, matching the
        /// single m_waitMessageId.
        /// </summary>
        object m_sendLock = new object();
        AQueue2<KeyValueClass<int, byte[][]>> m_queue;
        /// <summary>
        /// Presence of a key means that id was acknowledged; the bool value is never read here.
        /// </summary>
        ConcurrentDictionary<int, bool> m_messageDelivered = new ConcurrentDictionary<int, bool>();

        IPEndPoint m_endPoint;
        UdpClient m_client;
        bool m_disconnected = false;
        /// <summary>
        /// The id of the acknowledged send currently in progress; DeliveryAck ignores any other id.
        /// </summary>
        int m_waitMessageId = 0;
        NetworkProtocols m_protocol;

        public UdpNetworkStream(UdpClient client, IPEndPoint endPoint, NetworkProtocols protocol = NetworkProtocols.Unknown)
        {
            m_protocol = protocol;
            m_client = client;
            m_endPoint = endPoint;
            m_queue = new AQueue2<KeyValueClass<int, byte[][]>>("UdpClient Network Stream", true, this);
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

        public bool CanWrite
        {
            get
            {
                // Dispose clears m_client, so this turns false after disposal.
                return m_client?.Client != null;
            }
        }
        public UdpClient Client { get { return m_client; } }

        public IPEndPoint EndPoint { get { return m_endPoint; } }

        public void ClearPendingData()
        {
            using (LockManager.Lock(m_queue))
                m_queue.ClearPendingData();
        }

        public void Disconnect()
        {
            // Passing null gives the item a null Value, which Process treats as the disconnect
            // marker.
            PostMessage(0, null);
        }

        public void PostMessage(int messageId, params byte[][] data)
        {
            using (LockManager.Lock(m_queue))
                m_queue.EnqueueItem(new KeyValueClass<int, byte[][]>(messageId, data));
        }
        public void PostMessageFast(int messageId, params byte[][] data)
        {
            using (LockManager.Lock(m_queue))
                m_queue.EnqueueItemForce(new KeyValueClass<int, byte[][]>(messageId, data));
        }
        public void PostMessageForce(int messageId, params byte[][] data)
        {
            if (m_endPoint != null)
            {
                processInternal(messageId, data, false);
            }
            else
                throw new ObjectDisposedException("TCP Network Stream");
        }
        /// <summary>
        /// Acknowledgements for any id other than the one being awaited, such as late ones, are
        /// discarded.
        /// </summary>
        internal void DeliveryAck(int messageId, [CallerMemberName]string caller = null)
        {
            if (messageId == m_waitMessageId)
                m_messageDelivered[messageId] = true;
        }
        #region IAQueueItemProcessor<byte[][]> Members

        public void Enqueue(KeyValueClass<int, byte[][]> item)
        {
            throw new NotSupportedException();
        }

        public void Process(KeyValueClass<int, byte[][]> item)
        {
            // Exceptions thrown by Disconnected handlers are swallowed.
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
            {
                processInternal(item.Key, item.Value, true);
            }
        }
        /// <summary>
        /// Two passes: sum the lengths, skipping nulls, then copy. Arrays of 3 and 5 bytes become
        /// one 8-byte datagram. A total of zero sends nothing and traces nothing.
        /// </summary>
        public void processInternal(int messageId, byte[][] item, bool backgroundMode)
        {
            int length = 0;
            foreach (var d in item)
            {
                if (d != null)
                    length += d.Length;
            }
            if (length > 0)
            {
                int offset = 0;
                byte[] buffer = new byte[length];
                foreach (var d in item)
                {
                    if (d != null && d.Length > 0)
                    {
                        Buffer.BlockCopy(d, 0, buffer, offset, d.Length);
                        offset += d.Length;
                    }
                }
                sendBuffer(messageId, buffer, backgroundMode);
            }
        }
        private void sendBuffer(int messageId, byte[] buffer, bool backgroundMode)
        {
            try
            {
                if (messageId == 0)
                {
                    m_client.SendAsync(buffer, buffer.Length, m_endPoint);
                }
                else lock (m_sendLock)
                {
                    // Clears any earlier acknowledgement for the same id, so an old ack cannot end
                    // this wait.
                    m_waitMessageId = messageId;
                    bool dumb;
                    m_messageDelivered.TryRemove(messageId, out dumb);
                    bool b = false;
                    Stopwatch sw = new Stopwatch();
                    // In the worst case there are three sends and about three seconds of waiting
                    // before the ConnectionRefused exception.
                    for (int k = 0; k < 3; k++)
                    {
                        m_client.SendAsync(buffer, buffer.Length, m_endPoint);
                        sw.Restart();
                        while (!(b = m_messageDelivered.ContainsKey(messageId)) && sw.ElapsedMilliseconds < 1000)
                        {
                            ThreadManager.Sleep(2);
                        }
                        if (b)
                            break;
                    }
                    // Removes the acknowledgement afterwards so the dictionary does not keep it.
                    m_messageDelivered.TryRemove(messageId, out dumb);

                    if (!b)
                        throw new SocketException((int)SocketError.ConnectionRefused);
                }

                if (m_protocol == NetworkProtocols.RalreNex)
                    NetworkCommand.Trace("SEND", m_client?.Client, new NetworkCommand(buffer, 0));

            }
            catch (Exception e)
            {
                // Only the first failure on the queued path tears the stream down and raises the
                // event; the exception is rethrown either way.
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
                throw e;
            }
        }
        /// <summary>
        /// Stops the queue, then detaches m_client before releasing it, so CanWrite turns false at
        /// once. It returns the socket's local port to RTPSocketManager, then disposes the client
        /// and the socket, swallowing any error.
        /// </summary>
        public void Dispose()
        {
            try
            {
                m_queue.StopForce();
            }
            catch { }

            var c = m_client;
            m_client = null;
            if(c != null)
            {
                var s = c.Client;
                if(s != null)
                {
                    try { RTPSocketManager.ReleaseUDPPort(((IPEndPoint)s.LocalEndPoint).Port); }
                    catch { }
                }

                try { c.Dispose(); }
                catch { }

                if (s != null)
                {
                    try { s.Dispose(); }
                    catch { }
                }

            }
        }
        #endregion
    }
}
