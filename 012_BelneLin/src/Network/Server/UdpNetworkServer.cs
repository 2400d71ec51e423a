using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Exceptions;
using BelneLin.Network.Audio;
using BelneLin.Properties;
using BelneLin.Security;

namespace BelneLin.Network.Server
{
    /// <summary>
    /// UDP side of the command server, the peer of UdpNetworkClient. A client sends
    /// ConnectRequest to the listening port and gets ConnectResponse with the UInt16 port of a
    /// socket of its own; from then on every datagram with a message id is acknowledged with
    /// DeliveryAck, repeats are dropped, and messages longer than one datagram travel in parts
    /// (message id flags 0x1/0x2/0x3/0x4 in the top four bits: first, middle, middle, last).
    /// A client silent for 30 s (three of the client's 10 s pings) is dropped.
    /// </summary>
    public sealed class UdpNetworkServer : INetworkServer
    {
        private const int C_BLOCK_SIZE = 16000;
        private static readonly TimeSpan C_SILENT_TIMEOUT = TimeSpan.FromSeconds(30);

        private readonly Dictionary<int, NetworkClientInfo> m_clients = new Dictionary<int, NetworkClientInfo>();
        private readonly ICrypter m_crypter;
        private readonly int m_maxClientConnections;
        private readonly bool m_allowPingAck;
        private readonly ThreadManager.Timer m_testTimer;
        private UdpClient m_socket;
        private NetworkServerStatus m_status = NetworkServerStatus.Stopped;
        private int m_lastMessageId;

        /// <param name="allowPingAck">Whether pings of a new client are acknowledged; SetClientPingAck changes it per client.</param>
        public UdpNetworkServer(int maxClientConnections, ICrypter crypter, bool allowPingAck)
        {
            m_maxClientConnections = maxClientConnections;
            m_crypter = crypter;
            m_allowPingAck = allowPingAck;
            m_testTimer = ThreadManager.CreateTimer("UdpNetworkServer", dropSilentClients);
            m_testTimer.Interval = 5000;
        }

        public event ConnectionEventHandler ClientConnected;
        public event DataRecievedEventHandler ServerDataRecieved;
        public event EventHandler<CriticalErrorEventArgs> CriticalError;

        public NetworkServerStatus Status => m_status;
        public bool EncryptData { get; set; }
        /// <summary>
        /// Certificate the server shows in the TLS step of an Azure sign-in
        /// </summary>
        public System.Security.Cryptography.X509Certificates.X509Certificate Certificate { get; set; }

        public int ConnectedClientsCount
        {
            get { using (LockManager.Lock(m_clients)) return m_clients.Count; }
        }

        public IPEndPoint GetClientAddress(int clientId)
        {
            NetworkClientInfo client = find(clientId);
            return client == null ? null : new IPEndPoint(client.Address, client.Port);
        }

        public void Start(int port) => Start(new IPEndPoint(IPAddress.Any, port));

        public void Start(IPEndPoint localEndPoint)
        {
            if (m_status != NetworkServerStatus.Stopped)
                throw new NetworkException(string.Format("Already worked, status: {0}", m_status));
            m_status = NetworkServerStatus.Starting;
            try
            {
                m_socket = new UdpClient(localEndPoint);
                receive(m_socket, null);
            }
            catch
            {
                m_status = NetworkServerStatus.Stopped;
                throw;
            }
            m_testTimer.Start();
            m_status = NetworkServerStatus.Started;
        }

        public void Stop()
        {
            if (m_status == NetworkServerStatus.Stopped) return;
            m_status = NetworkServerStatus.Stopping;
            m_testTimer.Stop();
            try { m_socket?.Close(); } catch { }
            m_socket = null;
            NetworkClientInfo[] clients;
            using (LockManager.Lock(m_clients))
            {
                clients = m_clients.Values.ToArray();
                m_clients.Clear();
            }
            foreach (NetworkClientInfo client in clients)
            {
                try { client.UdpStream.Dispose(); } catch { }
            }
            m_status = NetworkServerStatus.Stopped;
        }

        public bool AuthenticateClient(int clientId, string userName, string credentials, AuthMethods authMethod, out SystemPrincipalInfo user, out string errorText)
        {
            NetworkClientInfo client = find(clientId);
            if (client == null)
            {
                user = null;
                errorText = Resources.Info_ClientDisconnected;
                return false;
            }
            return ServerAuthenticator.Authenticate(client, (data, cmd) => SendMessageForce(data, 0, cmd, clientId), Certificate,
                userName, credentials, authMethod, out user, out errorText);
        }

        /// <summary>
        /// Sends to each listed client that is connected; the message waits in the client's queue
        /// until the one before it is acknowledged.
        /// </summary>
        public void SendMessage(byte[] data, ushort requestId, CommandEnum cmd, params int[] clients)
        {
            foreach (int clientId in clients)
            {
                NetworkClientInfo client = find(clientId);
                if (client != null)
                    send(client, data, requestId, cmd, false);
            }
        }

        public void SendMessageForce(byte[] data, ushort requestId, CommandEnum cmd, int client)
        {
            NetworkClientInfo info = find(client);
            if (info == null)
                throw new Exception(Resources.Info_ClientDisconnected);
            send(info, data, requestId, cmd, true);
        }

        public void DisconnectClient(int clientId, bool force)
        {
            NetworkClientInfo client;
            using (LockManager.Lock(m_clients))
            {
                if (m_clients.TryGetValue(clientId, out client))
                    m_clients.Remove(clientId);
            }
            if (client == null) return;
            try
            {
                if (force) client.UdpStream.Dispose();
                else client.UdpStream.Disconnect();
            }
            catch { }
            OnClientConnected(new ConnectionEventArgs(clientId, string.Empty, 0, ClientStatus.Disconnected, "Disconnected by server"));
        }

        public bool PingClient(int clientId)
        {
            NetworkClientInfo client = find(clientId);
            if (client == null) return false;
            try
            {
                send(client, NetworkCommand.EmptyData, 0, CommandEnum.Ping, true);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void SetClientPingAck(int clientId, bool value)
        {
            NetworkClientInfo client = find(clientId);
            if (client != null) client.AllowPingAck = value;
        }

        public void Dispose()
        {
            Stop();
            m_testTimer.Dispose();
        }

        private NetworkClientInfo find(int clientId)
        {
            using (LockManager.Lock(m_clients))
                return m_clients.TryGetValue(clientId, out NetworkClientInfo client) ? client : null;
        }

        private int nextMessageId()
        {
            using (LockManager.Lock(m_clients))
            {
                m_lastMessageId = m_lastMessageId >= 0xFFFFFFF ? 1 : m_lastMessageId + 1;
                return m_lastMessageId;
            }
        }

        /// <summary>
        /// Encrypts, then compresses from 1024 bytes on, then cuts into datagrams, as the client
        /// does. A forced send goes out at once on the caller's thread.
        /// </summary>
        private void send(NetworkClientInfo client, byte[] data, ushort requestId, CommandEnum cmd, bool force)
        {
            bool crypt = !force && EncryptData && (cmd & CommandEnum.SystemFlag) == 0;
            if (crypt)
                data = m_crypter.Encrypt(data, client.ClientID);
            bool compress = data.Length >= 1024;
            if (compress)
                data = NetworkCommand.Compress(data);
            int messageId = nextMessageId();
            UdpNetworkStream stream = client.UdpStream;
            if (data.Length <= C_BLOCK_SIZE)
            {
                byte[] header = NetworkCommand.GetPacketHeaderUdp(messageId, requestId, cmd, crypt, compress);
                if (force) stream.PostMessageForce(messageId, header, data);
                else if ((cmd & CommandEnum.Voice) != 0) stream.PostMessageFast(messageId, header, data);
                else stream.PostMessage(messageId, header, data);
                return;
            }
            for (int offset = 0, part = 0; offset < data.Length; part++)
            {
                int length = Math.Min(C_BLOCK_SIZE, data.Length - offset);
                byte[] block = new byte[length];
                Buffer.BlockCopy(data, offset, block, 0, length);
                offset += length;
                int partId = messageId | (part == 0 ? 0x10000000 : offset < data.Length ? (part % 2 == 1 ? 0x20000000 : 0x30000000) : 0x40000000);
                byte[] header = NetworkCommand.GetPacketHeaderUdp(partId, requestId, cmd, crypt, compress);
                if (force) stream.PostMessageForce(partId, header, block);
                else stream.PostMessage(partId, header, block);
            }
        }

        private void receive(UdpClient socket, NetworkClientInfo client)
        {
            socket.BeginReceive(ar =>
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] datagram;
                try
                {
                    datagram = socket.EndReceive(ar, ref from);
                }
                catch (Exception ex)
                {
                    // A closed socket ends its receive loop; a reset from an unreachable peer does not.
                    if (ex is ObjectDisposedException || m_status != NetworkServerStatus.Started || (client != null && !client.UdpStream.CanWrite))
                        return;
                    OnCriticalError(new CriticalErrorEventArgs(ex.Message, ex));
                    receive(socket, client);
                    return;
                }
                receive(socket, client);
                try
                {
                    if (datagram.Length < NetworkCommand.C_HEADER_SIZE) return;
                    if (client == null) accept(datagram, from);
                    else process(client, new NetworkCommand(datagram, client.ClientID));
                }
                catch (Exception ex)
                {
                    OnCriticalError(new CriticalErrorEventArgs(ex.Message, ex));
                }
            }, null);
        }

        private void accept(byte[] datagram, IPEndPoint from)
        {
            if (new NetworkCommand(datagram, 0).Command != CommandEnum.ConnectRequest) return;
            NetworkClientInfo client;
            bool added = false;
            using (LockManager.Lock(m_clients))
            {
                client = m_clients.Values.FirstOrDefault(c => c.Port == from.Port && c.Address.Equals(from.Address));
                if (client == null)
                {
                    if (m_clients.Count >= m_maxClientConnections) return;
                    UdpClient socket = RTPSocketManager.NextUDPSocket(((IPEndPoint)m_socket.Client.LocalEndPoint).Address);
                    UdpNetworkStream stream = new UdpNetworkStream(socket, from, NetworkProtocols.RalreNex);
                    client = new NetworkClientInfo(stream, from.Address, from.Port) { AllowPingAck = m_allowPingAck };
                    stream.Disconnected += (s, e) => dropClient(client, "Network: Connection lost");
                    m_clients.Add(client.ClientID, client);
                    added = true;
                }
            }
            // ConnectRequest comes up to three times; each gets the port again.
            byte[] response = new byte[NetworkCommand.C_HEADER_SIZE + 2];
            Buffer.BlockCopy(NetworkCommand.GetPacketHeaderUdp(0, 0, CommandEnum.ConnectResponse, false, false), 0, response, 0, NetworkCommand.C_HEADER_SIZE);
            ConverterBinaryLE.WriteUInt16(response, NetworkCommand.C_HEADER_SIZE, (ushort)((IPEndPoint)client.UdpStream.Client.Client.LocalEndPoint).Port);
            m_socket.Send(response, response.Length, from);
            if (added)
            {
                receive(client.UdpStream.Client, client);
                OnClientConnected(new ConnectionEventArgs(client.ClientID, from.Address.ToString(), from.Port, ClientStatus.Connected));
            }
        }

        private void process(NetworkClientInfo client, NetworkCommand cmd)
        {
            client.LastActivity = ThreadManager.SyncTime;
            if (cmd.Command == CommandEnum.DeliveryAck)
            {
                client.UdpStream.DeliveryAck(cmd.MessageId);
                return;
            }
            if (cmd.MessageId > 0 && (cmd.Command != CommandEnum.Ping || client.AllowPingAck))
            {
                byte[] ack = NetworkCommand.GetPacketHeaderUdp(cmd.MessageId, 0, CommandEnum.DeliveryAck, false, false);
                client.UdpStream.PostMessageForce(0, ack);
                if (client.LastMessageId == cmd.MessageId) return;
                client.LastMessageId = cmd.MessageId;
            }
            if ((cmd.Command & CommandEnum.SystemFlag) != 0)
            {
                if (cmd.Command == CommandEnum.AuthenticationData)
                    client.AuthStream?.Receive(cmd.Data);
                return;
            }
            switch (cmd.MessageId & 0x70000000)
            {
                case 0:
                    break;
                case 0x10000000:
                    client.ReceiveId = cmd.MessageId & 0x0FFFFFFF;
                    client.ReceiveBuffer = new MemoryStream();
                    client.ReceiveBuffer.Write(cmd.Data, 0, cmd.Data.Length);
                    return;
                case 0x40000000:
                    bool whole = client.ReceiveId == (cmd.MessageId & 0x0FFFFFFF) && client.ReceiveBuffer != null;
                    if (whole)
                    {
                        client.ReceiveBuffer.Write(cmd.Data, 0, cmd.Data.Length);
                        cmd.Data = client.ReceiveBuffer.ToArray();
                    }
                    client.ReceiveId = 0;
                    client.ReceiveBuffer = null;
                    if (!whole) return;
                    break;
                default:
                    if (client.ReceiveId == (cmd.MessageId & 0x0FFFFFFF) && client.ReceiveBuffer != null)
                        client.ReceiveBuffer.Write(cmd.Data, 0, cmd.Data.Length);
                    else
                    {
                        client.ReceiveId = 0;
                        client.ReceiveBuffer = null;
                    }
                    return;
            }
            cmd.Decompress();
            cmd.Decrypt(m_crypter);
            OnServerDataReceived(new DataRecievedEventArgs(cmd));
        }

        private void dropSilentClients()
        {
            NetworkClientInfo[] silent;
            using (LockManager.Lock(m_clients))
                silent = m_clients.Values.Where(c => ThreadManager.SyncTime - c.LastActivity > C_SILENT_TIMEOUT).ToArray();
            foreach (NetworkClientInfo client in silent)
                dropClient(client, "Network: Connection lost");
        }

        private void dropClient(NetworkClientInfo client, string reason)
        {
            using (LockManager.Lock(m_clients))
            {
                if (!m_clients.Remove(client.ClientID)) return;
            }
            try { client.UdpStream.Dispose(); } catch { }
            OnClientConnected(new ConnectionEventArgs(client.ClientID, client.Address.ToString(), client.Port, ClientStatus.Disconnected, reason));
        }

        private void OnClientConnected(ConnectionEventArgs args)
        {
            try { ClientConnected?.Invoke(this, args); }
            catch (Exception ex) { OnCriticalError(new CriticalErrorEventArgs("Network: Unhandled exception in ClientConnected handler", ex)); }
        }

        private void OnServerDataReceived(DataRecievedEventArgs args)
        {
            try { ServerDataRecieved?.Invoke(this, args); }
            catch (Exception ex) { OnCriticalError(new CriticalErrorEventArgs("Network: Unhandled exception in ServerDataReceived handler", ex)); }
        }

        private void OnCriticalError(CriticalErrorEventArgs args)
        {
            try { CriticalError?.Invoke(this, args); }
            catch { }
        }
    }
}
