/*
 * Declares the network layer's shared contracts: event delegates, enums for protocols, server
 * states and server kinds, and interfaces for RTP clients, packets and servers, a network client,
 * a network server and a packet crypter. The types are linked through their signatures. IRTPClient
 * sends either an IRTPPacket or an RTPBuffer. IRTPPacket.Render produces that RTPBuffer.
 * IDataCrypter takes and returns both forms. Implementations therefore exchange packets in these
 * two shapes. Nothing here has behavior, so any call order is left to implementations.
 */
namespace BelneLin.Network
{
    /// <summary>
    /// Each delegate pairs the raising object with its own args type. Handlers attached to the
    /// events of INetworkClient and INetworkServer below must match these signatures exactly.
    /// </summary>
    public delegate void ConnectionEventHandler(object sender, ConnectionEventArgs args);

    public delegate void DataRecievedEventHandler(object sender, DataRecievedEventArgs args);

    public delegate void HttpRecievedEventHandler(object sender, HttpRecievedEventArgs args);

    public delegate void INetworkClientEventHandler(object sender, INetworkClientEventArgs args);

    public delegate void ServerEventHandler(object sender, ServerEventArgs args);

    /// <summary>
    /// Numbering starts at 1, so default(IpProtocol), which is 0, names neither protocol. An unset
    /// field therefore reads as 0, not as Tcp.
    /// </summary>
    public enum IpProtocol : int
    {
        Tcp = 1,
        Udp = 2,
    }

    public enum NetworkProtocols : int
    {
        Unknown = 0,
        RalreNex = 1,
        RTP = 2,
    }

    /// <summary>
    /// The values are single bits (1, 2, 4, 8) but the enum has no [Flags]. Default 0 names no
    /// state, so an uninitialized status matches none of the four.
    /// </summary>
    public enum NetworkServerStatus : int
    {
        Stopped = 1,
        Stopping = 2,
        Starting = 4,
        Started = 8,
    }

    /// <summary>
    /// Byte-backed, with values 0 to 4. Unknown is 0 and is therefore the default.
    /// </summary>
    public enum ServerTypes : byte
    {
        Unknown = 0,
        RadioServer = 1,
        Agent = 2,
        Monitoring = 3,
        /// <summary>Main dispatch server of an enterprise system</summary>
        EnterpriseMainSvr = 4,
    }
}

namespace BelneLin.Network.Audio
{
    using System;
    using System.Net;
    using System.Net.Sockets;

    /// <summary>
    /// All is 3, which is Udp | Tcp. Test membership bitwise, for example (All &amp; Tcp) == Tcp is
    /// true. Tcp and Udp are numbered the opposite way from IpProtocol, so casting one enum into
    /// the other swaps them.
    /// </summary>
    [Flags]
    public enum AudioProtocolTypes : byte
    {
        Udp = 1,
        Tcp = 2,
        All = 3,
    }

    /// <summary>
    /// Protocol uses System.Net.Sockets.ProtocolType, not IpProtocol or AudioProtocolTypes. The two
    /// Send overloads take either a structured packet or an already built RTPBuffer. ClientId is an
    /// int, while IRTPServer.Subscribe identifies clients by Guid.
    /// </summary>
    public interface IRTPClient : IDisposable
    {
        ProtocolType Protocol { get; }
        int ClientId { get; }
        IPEndPoint RemoteEndPoint { get; }
        IPEndPoint LocalEndPoint { get; }
        void Send(IRTPPacket packet);
        void Send(RTPBuffer packet);
    }

    /// <summary>
    /// The header fields Marker, PayloadType, SequenceNumber, Timestamp, SSRC and CSRC have setters
    /// and can be changed before rendering. Version, the header extension and the payload are
    /// read-only. Render and RenderWithLength both return an RTPBuffer.
    /// </summary>
    public interface IRTPPacket
    {
        byte Version { get; }
        bool Marker { get; set; }
        byte PayloadType { get; set; }
        ushort SequenceNumber { get; set; }
        uint Timestamp { get; set; }
        uint SSRC { get; set; }
        uint[] CSRC { get; set; }
        bool HasHeaderExtention { get; }
        ushort HeaderExtentionProfile { get; }
        byte[] HeaderExtentionPayload { get; }
        byte[] Payload { get; }
        int PayloadLength { get; }
        RTPBuffer Render();
        RTPBuffer RenderWithLength();
        string Dump();
    }

    public interface IRTPServer
    {
        void ProcessPacket(IRTPClient client, IPEndPoint senderEndPoint, IRTPPacket packet);
        /// <summary>
        /// One Guid registers two independent SSRC and receiver pairs, one for audio and one for
        /// video, each with its own Action&lt;IRTPPacket&gt; callback.
        /// </summary>
        void Subscribe(Guid clientId, uint audioSsrc, Action<IRTPPacket> audioReceiver, uint videoSsrc, Action<IRTPPacket> videoReceiver);
    }
}

namespace BelneLin.Network.Audio.RtpHeader
{
    /// <summary>
    /// Byte-backed, with None as 0 and contiguous codes 1 to 8.
    /// </summary>
    public enum RtpHeaderTypes : byte
    {
        None = 0,
        Playback = 1,
        VoiceActivity = 2,
        CallId = 3,
        AudioType = 4,
        Options = 5,
        Caller = 6,
        Rssi = 7,
        R2S = 8,
    }
}

namespace BelneLin.Network.Client
{
    using System;
    using System.Net;
    using System.Threading.Tasks;

    /// <summary>
    /// Dispose is declared here directly, not through IDisposable. A variable typed as
    /// INetworkClient therefore cannot be used in a using statement. The sync-answer call takes an
    /// optional callback that returns a TimeSpan. The stream-answer call takes a required callback
    /// that returns bool.
    /// </summary>
    public interface INetworkClient
    {
        event DataRecievedEventHandler ClientDataRecieved;
        event ConnectionEventHandler ClientConnectionChanged;
        event EventHandler<CriticalErrorEventArgs> ClientCriticalError;
        event INetworkClientEventHandler ClientStatusChanged;
        event AuthRequestEventHandler ClientAuthRequest;

        ClientStatus Status { get; }
        NetworkConnectionParam ConnectionParams { get; }
        bool EncryptData { get; set; }
        IPEndPoint GetServerAddress();
        IPEndPoint GetLocalAddress();
        TimeSpan CheckTimeout { get; set; }
        void Connect(NetworkConnectionParam connectionParams);
        void Disconnect();
        void SetCredentials(string userName, string password);
        bool SetCredentials(AuthMethods authMethod, string credentials);
        void SendMessage(byte[] data, CommandEnum cmd);
        NetworkCommand SendMessageWithSyncAnswer(byte[] data, CommandEnum cmd, TimeSpan waitTime, Func<NetworkCommand, TimeSpan> process = null);
        Task<NetworkCommand> SendMessageWithSyncAnswerAsync(byte[] data, CommandEnum cmd, TimeSpan waitTime);
        void SendMessageWithStreamAnswer(byte[] data, CommandEnum cmd, TimeSpan waitTime, Func<NetworkCommand, bool> process);
        void Dispose();
        bool IsDisposed { get; }
    }
}

namespace BelneLin.Network.Download
{
    using System;

    /// <summary>
    /// All is 7, which is Compression | ShortData | AutoShortData, the union of every non-zero
    /// member.
    /// </summary>
    [Flags]
    public enum DataSessionOptions : ushort
    {
        None = 0,
        Compression = 1,
        ShortData = 2,
        AutoShortData = 4,
        All = 7,
    }

    /// <summary>
    /// Encode and Decode each come in an IRTPPacket form and an RTPBuffer form, and each returns
    /// the same type it receives.
    /// </summary>
    public interface IDataCrypter : IDisposable
    {
        BelneLin.Network.Audio.IRTPPacket Encode(BelneLin.Network.Audio.IRTPPacket packet, bool inline);
        BelneLin.Network.Audio.RTPBuffer Encode(BelneLin.Network.Audio.RTPBuffer packet, bool inline);
        BelneLin.Network.Audio.IRTPPacket Decode(BelneLin.Network.Audio.IRTPPacket packet, bool inline);
        BelneLin.Network.Audio.RTPBuffer Decode(BelneLin.Network.Audio.RTPBuffer packet, bool inline);
    }
}

namespace BelneLin.Network.Motorola
{
    public enum MotorolaIPTypes : byte
    {
        CAI_Network = 0,
        PC_Network = 1,
        Group_Network = 2,
    }

    public enum MotorolaPortTypes : byte
    {
        Unknown = 0,
        GPS = 1,
        OB_Proxy = 2,
        ARS = 3,
        TMS = 4,
        TLM = 5,
        OB_TMS_Proxy = 6,
        OB_TLM_Proxy = 7,
        OB_GPS_Proxy = 8,
        NonPC_TMS_Proxy = 9,
        NonPC_TLM_Proxy = 10,
        NonPC_GPS_Proxy = 11,
        NonPC_Proxy = 12,
        CPS_User1 = 13,
        CPS_User2 = 14,
        CPS_User3 = 15,
        Bluetooth = 16,
    }

    /// <summary>
    /// Trbo equals None, so both are 0. For a value with two names, Enum.ToString may print either
    /// one.
    /// </summary>
    public enum MotorolaProxyTypes : int
    {
        None = 0,
        OB_Proxy = 1,
        NonPC_Proxy = 2,
        /// <summary>Straight to the radio system, no proxy</summary>
        Trbo = None,
    }
}

namespace BelneLin.Network.Server
{
    using System;
    using System.Net;

    /// <summary>
    /// SendMessage takes a params array of client ids, while SendMessageForce targets exactly one
    /// client. AuthenticateClient returns bool and reports the user and any error text through out
    /// parameters.
    /// </summary>
    public interface INetworkServer : IDisposable
    {
        event ConnectionEventHandler ClientConnected;
        event DataRecievedEventHandler ServerDataRecieved;
        event EventHandler<CriticalErrorEventArgs> CriticalError;

        NetworkServerStatus Status { get; }
        int ConnectedClientsCount { get; }
        IPEndPoint GetClientAddress(int clientId);
        bool EncryptData { get; set; }
        void Start(int port);
        void Start(IPEndPoint localEndPoint);
        void Stop();
        bool AuthenticateClient(int clientId, string userName, string credentials, AuthMethods authMethod, out BelneLin.Security.SystemPrincipalInfo user, out string errorText);
        void SendMessage(byte[] data, ushort requestId, CommandEnum cmd, params int[] clients);
        void SendMessageForce(byte[] data, ushort requestId, CommandEnum cmd, int client);
        void DisconnectClient(int clientId, bool force);
        bool PingClient(int clientId);
        void SetClientPingAck(int clientId, bool value);
    }
}

namespace BelneLin.Network.Web
{
    /// <summary>
    /// GET is 0, so an unset HttpMethods value reads as GET.
    /// </summary>
    public enum HttpMethods : int
    {
        GET = 0,
        HEAD = 1,
        POST = 2,
        PUT = 3,
        DELETE = 4,
        CONNECT = 5,
        OPTIONS = 6,
        TRACE = 7,
        PATCH = 8,
    }
}
