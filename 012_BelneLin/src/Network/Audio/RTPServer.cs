/*
 * Relays RTP packets among the local clients and per-port broadcast clients it owns. It also
 * passes each packet to an SSRC subscriber and to a receive callback. Open and Close switch the
 * server on and off under m_syncRoot and drive a five-second timer that reopens broadcast clients
 * that are not connected. ProcessPacket takes a packet with the client it arrived on and drops
 * held SSRCs. It then forwards the packet to the other connected broadcast clients, and finally
 * calls the subscriber for its SSRC and the callback. Subscribe, SendAudio and HoldAudio route,
 * send and pause streams.
 */
using System;
using System.Collections.Generic;
using System.Net;
using static GALVETIX.Lock.LockManager;
using BelneLin.Common;
using BelneLin.Common.Delegates;
using BelneLin.Network.Audio.RtpHeader;

namespace BelneLin.Network.Audio
{
    public class RTPServer : IRTPServer, IDisposable
    {
        private bool m_disposed;
        private bool m_open = false;
        private readonly object m_syncRoot = new object();
        private readonly object m_syncSend = new object();
        private readonly object m_syncReceive = new object();

        /// <summary>
        /// Callback that gets every packet not held, after broadcast forwarding and the SSRC
        /// subscriber.
        /// </summary>
        private Procedure<IRTPClient, IRTPPacket> m_receiveMethod;
        private bool m_broadcastMode;
        /// <summary>
        /// Broadcast clients by port. Every change builds a new dictionary and swaps it in, so
        /// ProcessPacket and the timer enumerate it without m_syncRoot.
        /// </summary>
        private Dictionary<int, RTPClient> m_broadcastClients = new Dictionary<int, RTPClient>();
        private List<RTPClient> m_clients = new List<RTPClient>();

        private AudioProtocolTypes m_availableProtocols = AudioProtocolTypes.All;
        private ThreadManager.Timer m_testTimer;

        private IPAddress m_broadcastInterface = IPAddress.Any;
        /// <summary>
        /// SSRCs whose packets ProcessPacket discards; guarded by locking the set itself.
        /// </summary>
        private HashSet<uint> m_holdedSsrc = new HashSet<uint>();
        /// <summary>
        /// Receiver per SSRC; locking this dictionary also guards m_subscriptions.
        /// </summary>
        private readonly Dictionary<uint, Action<IRTPPacket>> m_subscribers = new Dictionary<uint, Action<IRTPPacket>>();
        /// <summary>
        /// SSRCs each client last subscribed, so its next Subscribe can remove them.
        /// </summary>
        private readonly Dictionary<Guid, uint[]> m_subscriptions = new Dictionary<Guid, uint[]>();

        public RTPServer(Procedure<IRTPClient, IRTPPacket> receiveMethod)
        {
            m_receiveMethod = receiveMethod;

            m_testTimer = ThreadManager.CreateTimer("AudioServer", testBroadcastClients);
            // With AutoReset off, testBroadcastClients restarts the timer when it finishes, so the
            // next check is scheduled only after the previous one ends.
            m_testTimer.AutoReset = false;
            m_testTimer.Interval = 5000;
        }

        public AudioProtocolTypes AvailableProtocols
        {
            get { return m_availableProtocols; }
        }

        public bool BroadcastMode
        {
            get { return m_broadcastMode; }
        }

        public void Open(AudioProtocolTypes protocols, bool broadcastMode, IPAddress broadcastInterface)
        {
            using (Lock(m_syncRoot))
            {
                // Close runs first, so reopening disposes every existing client before the new
                // settings apply.
                Close();

                m_availableProtocols = protocols;
                m_broadcastMode = broadcastMode;
                m_broadcastInterface = broadcastInterface;

                m_open = true;

                m_testTimer.Start();
            }
        }

        public void Close()
        {
            using (Lock(m_syncRoot))
            {
                m_open = false;

                m_testTimer.Stop();

                foreach (RTPClient client in m_clients)
                {
                    client.Dispose();
                }
                m_clients.Clear();

                // The old dictionary is swapped out rather than cleared, so it is never modified;
                // only its clients are disposed.
                Dictionary<int, RTPClient> broadcastClients = m_broadcastClients;
                m_broadcastClients = new Dictionary<int, RTPClient>();
                foreach (RTPClient client in broadcastClients.Values)
                {
                    client.Dispose();
                }
            }
        }

        public void RegisterBroadcast(int port)
        {
            using (Lock(m_syncRoot))
            {
                RTPClient item;
                // Broadcast clients are shared per port and counted. Registering port 5004 twice
                // gives LinkCount 2, and only the second UnregisterBroadcast removes and disposes
                // the client.
                if (!m_broadcastClients.TryGetValue(port, out item))
                {
                    item = new RTPClient(this);
                    try
                    {
                        item.OpenBroadcast(new IPEndPoint(m_broadcastInterface, port));
                    }
                    catch
                    {
                        // ignored
                    }
                    // A failed open is ignored and the client is stored anyway;
                    // testBroadcastClients retries it while IsConnected is false.
                    Dictionary<int, RTPClient> broadcastClients = new Dictionary<int, RTPClient>(m_broadcastClients);
                    broadcastClients[port] = item;
                    m_broadcastClients = broadcastClients;
                }

                item.LinkCount++;
            }
        }

        public void UnregisterBroadcast(int port)
        {
            using (Lock(m_syncRoot))
            {
                if (!m_broadcastClients.ContainsKey(port))
                {
                    return;
                }

                RTPClient item = m_broadcastClients[port];

                item.LinkCount--;

                if (item.LinkCount <= 0)
                {
                    Dictionary<int, RTPClient> broadcastClients = new Dictionary<int, RTPClient>(m_broadcastClients);
                    broadcastClients.Remove(port);
                    m_broadcastClients = broadcastClients;

                    if (item != null)
                    {
                        item.Dispose();
                    }
                }
            }
        }

        public RTPClient RegisterClient(IPEndPoint remoteEP)
        {
            using (Lock(m_syncRoot))
            {
                // A closed server returns null instead of creating a client.
                if (!m_open)
                {
                    return null;
                }

                RTPClient res = new RTPClient(this);
                res.Bind(remoteEP);

                m_clients.Add(res);

                return res;
            }
        }

        public void UnregisterClient(RTPClient client)
        {
            if (client == null)
            {
                return;
            }
            try
            {
                // Dispose errors are swallowed, so the client still leaves m_clients; disposal
                // runs outside m_syncRoot.
                client.Dispose();
            }
            catch
            {
                // ignored
            }
            using (Lock(m_syncRoot))
            {
                m_clients.Remove(client);
            }
        }

        public void Dispose()
        {
            // The flag stops ProcessPacket and the timer callback before Close disposes the
            // clients.
            m_disposed = true;
            Close();
        }

        private void testBroadcastClients()
        {
            if (m_disposed || !m_open)
            {
                return;
            }

            try
            {
                if (m_broadcastClients.Count > 0)
                {
                    // Reads the current dictionary without the lock; the copy-and-swap updates
                    // leave it unchanged during this loop.
                    foreach (KeyValuePair<int, RTPClient> item in m_broadcastClients)
                    {
                        if (!item.Value.IsConnected)
                        {
                            try
                            {
                                item.Value.OpenBroadcast(new IPEndPoint(m_broadcastInterface, item.Key));
                            }
                            catch
                            {
                                // ignored
                            }
                            continue;
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }

            // Restarts the one-shot timer only while the server is open and not disposed, so Close
            // or Dispose ends the cycle.
            if (!m_disposed && m_open)
            {
                m_testTimer.Start();
            }
        }

        public void ProcessPacket(IRTPClient client, IPEndPoint senderEndPoint, IRTPPacket packet)
        {
            if (m_disposed || !m_open)
            {
                return;
            }

            // Held SSRCs are dropped before any forwarding, subscriber or callback.
            lock (m_holdedSsrc)
            {
                if (m_holdedSsrc.Contains(packet.SSRC))
                {
                    return;
                }
            }

            try
            {
                if (m_broadcastClients.Count > 0)
                {
                    foreach (KeyValuePair<int, RTPClient> item in m_broadcastClients)
                    {
                        try
                        {
                            if (!item.Value.IsConnected)
                            {
                                continue;
                            }
                            // With a null client every connected broadcast client gets the packet;
                            // otherwise the client it arrived on is skipped, so it is not sent
                            // back there.
                            if (client == null || client != item.Value)
                            {
                                item.Value.Send(packet);
                            }
                        }
                        catch
                        {
                            // ignore
                        }
                    }
                }
            }
            catch
            {
                // ignore
            }

            Action<IRTPPacket> subscriber;
            // The subscriber is looked up under the lock but called outside it, so a slow receiver
            // does not hold up Subscribe on other threads.
            lock (m_subscribers)
            {
                m_subscribers.TryGetValue(packet.SSRC, out subscriber);
            }
            if (subscriber != null)
            {
                try
                {
                    subscriber(packet);
                }
                catch
                {
                }
            }

            if (m_receiveMethod != null)
            {
                // Each stage swallows its own errors, so a failing forward or subscriber does not
                // stop the callback.
                try
                {
                    m_receiveMethod(client, packet);
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Routes packets by SSRC to the client's receivers; a new subscription of the same client
        /// replaces its old one, and a null receiver drops that stream.
        /// </summary>
        public void Subscribe(Guid clientId, uint audioSsrc, Action<IRTPPacket> audioReceiver, uint videoSsrc, Action<IRTPPacket> videoReceiver)
        {
            lock (m_subscribers)
            {
                uint[] old;
                if (m_subscriptions.TryGetValue(clientId, out old))
                {
                    foreach (uint ssrc in old)
                    {
                        m_subscribers.Remove(ssrc);
                    }
                }
                // Both SSRCs are recorded even when their receiver is null, so the next Subscribe
                // for this client still removes them.
                m_subscriptions[clientId] = new uint[] { audioSsrc, videoSsrc };
                if (audioReceiver != null)
                {
                    m_subscribers[audioSsrc] = audioReceiver;
                }
                if (videoReceiver != null)
                {
                    m_subscribers[videoSsrc] = videoReceiver;
                }
            }
        }

        public void SendAudio(int clientId, IRTPPacket packet)
        {
            // Client id 0 is ignored; otherwise the first registered client with that ClientId
            // gets the packet.
            if (clientId == 0)
            {
                return;
            }
            RTPClient client;
            using (Lock(m_syncRoot))
            {
                // The list is searched under m_syncRoot, and the send happens after the lock is
                // released.
                client = m_clients.Find(c => c.ClientId == clientId);
            }
            if (client != null)
            {
                client.Send(packet);
            }
        }

        public void HoldAudio(uint ssrc, bool hold)
        {
            lock (m_holdedSsrc)
            {
                // A held SSRC is neither relayed nor delivered by ProcessPacket until hold is set
                // false again; repeating either call changes nothing.
                if (hold)
                {
                    if (!m_holdedSsrc.Contains(ssrc))
                    {
                        m_holdedSsrc.Add(ssrc);
                    }
                }
                else
                {
                    m_holdedSsrc.Remove(ssrc);
                }
            }
        }
    }
}
