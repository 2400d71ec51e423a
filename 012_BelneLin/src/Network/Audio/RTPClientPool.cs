/*
 * Shares RTPClient sockets among many audio links, grouped by a Guid, and routes each incoming
 * packet to the link registered for its SSRC. OpenUdp gives a link its own client when ssrc is 0
 * or MaxClientPerPort is 1 or less. Otherwise it reuses a connected client in the group that has
 * room and lacks that SSRC, or opens a new one. Disposing a pooled link calls closeUdp, which
 * unregisters it, disposes the client after its last link goes and drops a group once it has no
 * clients. m_pool is changed under the m_registerSync lock and each Links dictionary under a lock
 * on itself; where both are taken, m_registerSync comes first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Lock = GALVETIX.Lock.LockManager;

namespace BelneLin.Network.Audio
{
    public class RTPClientPool
    {
        /// <summary>
        /// Limit on links sharing one RTPClient in a group; a value of 1 or less turns sharing off,
        /// so every OpenUdp call opens its own client.
        /// </summary>
        public int MaxClientPerPort { get; set; } = 100;

        /// <summary>
        /// Passed to every OpenUdp call; it stays 0 until Initialize sets it.
        /// </summary>
        private int m_startPort;

        //---------------------------------------------------------------------
        public void Initialize(IPAddress address, int startPort)
        {
            // Re-initializing first clears every link and disposes every pooled client, so nothing
            // stays bound to the old address.
            Uninitialize();

            m_address = address;
            m_startPort = startPort;
        }

        //---------------------------------------------------------------------
        public void Uninitialize()
        {
            // Clients opened without pooling, and those from OpenUdpAndRtcp, are not in m_pool, so
            // this loop never reaches them.
            using (Lock.Lock(m_registerSync))
            {
                foreach (GroupHolder group in m_pool.Values)
                {
                    foreach (ClientHolder client in group.Clients)
                    {
                        using (Lock.Lock(client.Links))
                        {
                            // clear() detaches each link, so a later Dispose on it finds no owner
                            // or client and does nothing.
                            foreach (AudioClientLink link in client.Links.Values)
                                link.clear();

                            client.Links.Clear();
                        }

                        client.Client.Dispose();
                    }
                    group.Clients.Clear();
                }

                m_pool.Clear();
            }
        }

        //---------------------------------------------------------------------
        public AudioClientLink OpenUdp(Guid groupId, uint ssrc, Action<IPEndPoint, IRTPPacket> processor)
        {
            AudioClientLink client = null;
            // Unpooled path: the link has no ClientHolder, and its client hands every packet to
            // this one link whatever its SSRC.
            if (ssrc == 0 || MaxClientPerPort <= 1)
            {
                var c = new RTPClient(
                    (clientEx, senderEndPoint, packet) =>
                    {
                        // The lambda reads the captured variable when it runs, so it sees the link
                        // assigned below.
                        client?.Process(senderEndPoint, packet);
                    }, null);

                client = new AudioClientLink(null, ssrc, c, processor);
                try
                {
                    c.AllowEcho = false;
                    c.OpenUdp(m_address, m_startPort);
                }
                catch
                {
                    c.Dispose();
                    throw;
                }
            }
            else
            {
                using (Lock.Lock(m_registerSync))
                {
                    // The group is created and registered before any client exists; the outer
                    // catch takes it out again if it is still empty.
                    if (!m_pool.TryGetValue(groupId, out GroupHolder group))
                    {
                        group = new GroupHolder(this, groupId);
                        m_pool.Add(groupId, group);
                    }

                    try
                    {
                        foreach (var ci in group.Clients)
                        {
                            // Example with MaxClientPerPort 100: a client with 100 links is
                            // skipped, and one with 99 links and no entry for this ssrc is taken.
                            if (ci.Client.IsConnected && ci.Links.Count < MaxClientPerPort && !ci.Links.ContainsKey(ssrc))
                            {
                                client = new AudioClientLink(ci, ssrc, ci.Client, processor);
                                using (Lock.Lock(ci.Links))
                                {
                                    ci.Links.Add(ssrc, client);
                                    break;
                                }
                            }
                        }

                        if (client == null)
                        {
                            // The new client looks up each packet's SSRC in its own Links and
                            // drops packets from SSRCs it does not know. Process runs after the
                            // lock is released, so a slow processor does not hold up the Links
                            // lock.
                            var c = new ClientHolder(group);
                            c.Client = new RTPClient(
                                (clientEx, senderEndPoint, packet) =>
                                {
                                    AudioClientLink link = null;
                                    using (Lock.Lock(c.Links))
                                    {
                                        if (!c.Links.TryGetValue(packet.SSRC, out link))
                                            return;
                                    }

                                    link?.Process(senderEndPoint, packet);
                                }, null);

                            client = new AudioClientLink(c, ssrc, c.Client, processor);
                            c.Links.Add(ssrc, client);
                            try
                            {
                                c.Client.AllowEcho = false;
                                c.Client.OpenUdp(m_address, m_startPort);
                            }
                            catch
                            {
                                // The holder was never added to group.Clients, so if the open
                                // fails, the catch below sees the group as empty and removes it.
                                c.Client.Dispose();
                                throw;
                            }
                            group.Clients.Add(c);
                        }
                    }
                    catch
                    {
                        if (group.Clients.Count == 0)
                            m_pool.Remove(group.GroupId);
                        throw;
                    }
                }
            }

            return client;
        }


        //---------------------------------------------------------------------
        public AudioClientLink OpenUdpAndRtcp(Action<IPEndPoint, IRTPPacket> processor, Action<IPEndPoint, byte[]> processorRtcp)
        {
            // Always a dedicated client with SSRC 0 and no owner, kept out of m_pool, so Dispose
            // closes it directly.
            AudioClientLink client = null;
            var c = new RTPClient(
                (clientEx, senderEndPoint, packet) =>
                {
                    client?.Process(senderEndPoint, packet);
                }, null);

            client = new AudioClientLink(null, 0, c, processor);

            c.AllowEcho = false;
            c.OpenUdpAndRtcp(m_address, m_startPort);

            return client;
        }

        //---------------------------------------------------------------------
        public void TestClients()
        {
            using (Lock.Lock(m_registerSync))
            {
                foreach (var group in m_pool.Values)
                {
                    foreach (var client in group.Clients)
                    {
                        // Only pooled clients are checked; links opened on their own are not
                        // reopened here.
                        if (!client.Client.IsConnected)
                            client.Client.Reopen();
                    }
                }
            }
        }

        //---------------------------------------------------------------------
        private void closeUdp(AudioClientLink link)
        {
            try
            {
                using (Lock.Lock(m_registerSync))
                {
                    using (Lock.Lock(link.Owner.Links))
                    {
                        link.Owner.Links.Remove(link.Ssrc);
                        // Other links still use this client, so only the SSRC entry is removed;
                        // the finally block still detaches this link.
                        if (link.Owner.Links.Count > 0)
                            return;
                    }


                    link.Owner.Client?.Dispose();
                    link.Owner.Client = null;

                    link.Owner.Owner.Clients.Remove(link.Owner);

                    if (link.Owner.Owner.Clients.Count == 0)
                    {
                        link.Owner.Owner.Owner.m_pool.Remove(link.Owner.Owner.GroupId);
                        // Clearing the group's pool back-reference makes Dispose on any link still
                        // pointing at this group skip closeUdp.
                        link.Owner.Owner.Owner = null;
                    }
                    link.Owner.Owner = null;

                }
            }
            finally
            {
                // Runs on every path, including the early return, so this link never keeps a
                // reference into the pool.
                link.Owner = null;
            }
        }

        //---------------------------------------------------------------------
        public void DumpTotals(StringBuilder sb, Dictionary<Guid, string> groupNames)
        {
            using (Lock.Lock(m_registerSync))
            {
                int totalClients = 0;
                int totalPorts = 0;
                foreach (var group in m_pool)
                {
                    var dupes = new Dictionary<uint, List<AudioClientLink>>();

                    int totalGroupClients = 0;

                    if (!groupNames.TryGetValue(group.Key, out string name))
                        name = string.Empty;

                    sb.AppendLine($"Group: {group.Key} {name}");
                    foreach (var port in group.Value.Clients)
                    {
                        sb.AppendLine($"\tPort {port.Client.LocalEndPoint.Port}: {port.Links.Count} clients");
                        foreach (var link in port.Links)
                        {
                            if (!dupes.TryGetValue(link.Key, out List<AudioClientLink> list))
                            {
                                list = new List<AudioClientLink>(1);
                                dupes.Add(link.Key, list);
                            }

                            list.Add(link.Value);
                        }
                        totalGroupClients += port.Links.Count;
                    }

                    foreach (var d in dupes.Where(l => l.Value.Count > 1))
                    {
                        sb.AppendLine($"\tDuplicate SSRC {d.Key}: {d.Value.Count} clients");

                        foreach (var c in d.Value)
                        {
                            sb.AppendLine($"\t\tPort: {c.Client?.LocalEndPoint?.Port ?? 0}, client: {c.RemoteEndPoint?.ToString() ?? "Null"}");
                        }
                    }

                    sb.AppendLine($"\tTotal: {group.Value.Clients.Count} ports, {totalGroupClients} clients");
                    totalPorts += group.Value.Clients.Count;
                    totalClients += totalGroupClients;
                }

                sb.AppendLine($"Total: {totalPorts} ports, {totalClients} clients");
            }
        }

        //---------------------------------------------------------------------
        private IPAddress m_address = IPAddress.Any;

        //---------------------------------------------------------------------
        private object m_registerSync = new object();
        private Dictionary<Guid, GroupHolder> m_pool = new Dictionary<Guid, GroupHolder>();

        //---------------------------------------------------------------------
        internal class GroupHolder
        {
            /// <summary>
            /// Pool back-reference used by AudioClientLink.Dispose to reach closeUdp; closeUdp sets
            /// it to null when it removes the group.
            /// </summary>
            public RTPClientPool Owner { get; set; }

            public List<ClientHolder> Clients { get; } = new List<ClientHolder>();

            public Guid GroupId { get; }

            internal GroupHolder(RTPClientPool owner, Guid groupId)
            {
                Owner = owner;
                GroupId = groupId;
            }
        }

        //---------------------------------------------------------------------
        internal class ClientHolder
        {
            internal GroupHolder Owner { get; set; }

            /// <summary>
            /// Keyed by SSRC. The dictionary is also the lock object for its own changes and for
            /// the receive lookup.
            /// </summary>
            public Dictionary<uint, AudioClientLink> Links { get; } = new Dictionary<uint, AudioClientLink>();

            public RTPClient Client { get; set; }

            internal ClientHolder(GroupHolder owner)
            {
                Owner = owner;
            }
        }

        //---------------------------------------------------------------------
        public class AudioClientLink : IDisposable
        {
            /// <summary>
            /// When true, every received packet moves RemoteEndPoint to its sender, so replies
            /// follow the peer and overwrite a value set by Bind.
            /// </summary>
            public bool AutoUpdateRemoteEndPoint = true;

            internal ClientHolder Owner { get; set; }
            public uint Ssrc { get; private set; }
            public RTPClient Client { get; private set; }

            private Action<IPEndPoint, IRTPPacket> Processor { get; set; }

            public IPEndPoint RemoteEndPoint { get; private set; }
            public IPEndPoint LocalEndPoint => Client?.LocalEndPoint ?? new IPEndPoint(IPAddress.None, 0);

            internal AudioClientLink(ClientHolder owner, uint ssrc, RTPClient client, Action<IPEndPoint, IRTPPacket> processor)
            {
                Owner = owner;
                Ssrc = ssrc;
                Client = client;
                Processor = processor;
            }

            public void Dispose()
            {
                try
                {
                    // The full owner chain exists only for a link still registered in a live pool;
                    // otherwise the link owns its client and disposes it directly.
                    if (Owner?.Owner?.Owner != null)
                    {
                        Owner.Owner.Owner.closeUdp(this);
                        return;
                    }

                    Client?.Dispose();
                }
                finally
                {
                    clear();
                }
            }

            internal void clear()
            {
                // After this, Process invokes nothing and Send does nothing.
                Client = null;
                Processor = null;
                Owner = null;
            }

            public void ChangeSsrc(uint ssrc)
            {
                if (Ssrc == ssrc)
                    return;

                if (Owner != null)
                {
                    // The re-key happens under the Links lock, so the receive lookup never sees
                    // the link under both keys. Dictionary.Add throws if another link on this
                    // client already holds the new ssrc.
                    using (Lock.Lock(Owner.Links))
                    {
                        Owner.Links.Remove(Ssrc);
                        Owner.Links.Add(ssrc, this);
                        Ssrc = ssrc;
                    }
                }
                else
                    Ssrc = ssrc;
            }

            public void Process(IPEndPoint sender, IRTPPacket packet)
            {
                try
                {
                    if (AutoUpdateRemoteEndPoint)
                        RemoteEndPoint = sender;

                    // Exceptions from the processor are swallowed so they do not reach the
                    // RTPClient receive callback.
                    Processor?.Invoke(sender, packet);
                }
                catch { }
            }

            public void Bind(IPEndPoint remoteEndPoint)
            {
                RemoteEndPoint = remoteEndPoint;
            }

            public void Send(IRTPPacket packet)
            {
                // Packets are dropped silently until a remote endpoint is known, either from Bind
                // or from a received packet.
                if (RemoteEndPoint != null)
                    Client?.Send(packet, RemoteEndPoint);
            }


            public void Send(RTPBuffer packet)
            {
                if (RemoteEndPoint != null)
                    Client?.Send(packet, RemoteEndPoint);
            }
        }
    }
}
