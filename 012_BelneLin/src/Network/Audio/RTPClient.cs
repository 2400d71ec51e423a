/*
 * Carries RTP packets for one peer over one of four transports: UDP (optionally with an RTCP
 * socket on the next port), TCP with a 2-byte big-endian length before each packet, a
 * caller-supplied send delegate, or UDP broadcast. Each Open method runs Close under m_syncRoot
 * and then sets m_useUdp, m_useTcp or m_customSend. The send paths and IsConnected test those
 * flags in that order. Incoming data from async UDP receives, the TCP receive chain or outside
 * callers ends in ProcessPacket. That method refreshes timestamps, counters and the remote
 * endpoint, handles echo packets (payload type 127) and passes every other packet to the receive
 * callback. Echo probes back Connect and the liveness test in IsConnected, timed with
 * ThreadManager.SyncTime values that every open resets.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GALVETIX.Lock;
using GALVETIX.Logger;
using BelneLin.Common;
using BelneLin.Common.Delegates;
using BelneLin.Exceptions;
using BelneLin.Network;
using BelneLin.Network.IP;
using BelneLin.Network.Server;
using GALVETIX.Time;

namespace BelneLin.Network.Audio {
    /// <summary>
    /// Represents an UDP client implementation.
    /// </summary>
    public class RTPClient : IRTPClient, IDisposable {
        /// <summary>
        /// Payload type that marks echo (keepalive) packets. ProcessPacket consumes these and never
        /// passes them to the receive callback. An empty payload or a first byte of 0 marks a
        /// request, and createEchoResponse writes 1 there to mark a reply.
        /// </summary>
        public const byte C_CONTENT_ECHO = 127;
        /// <summary>
        /// Milliseconds between resends while sendEcho waits for a reply. It is compared with
        /// repeatDelay.ElapsedMilliseconds with a strict greater-than test.
        /// </summary>
        private const int C_ECHO_REPEAT = 300;

        /// <summary>
        /// Set by Dispose before it closes the sockets, so receive callbacks that fire during the
        /// close see it and do not re-arm. The public Send methods and both ProcessPacket overloads
        /// also return early once it is set.
        /// </summary>
        private bool m_disposed;

        #region Properties

        /// <summary>
        /// Only the RTPServer constructor sets this. That constructor also routes received packets
        /// to the server's ProcessPacket.
        /// </summary>
        private RTPServer m_server; // rtp-server

        /// <summary>
        /// Called by ProcessPacket for each non-echo packet while m_enabled is true. Any exception
        /// it throws is swallowed there.
        /// </summary>
        private Procedure<RTPClient, IPEndPoint, IRTPPacket> m_receiveMethod; // receive callback
        /// <summary>
        /// When set, it replaces the RTPPacket.IsRtp test in ProcessPacket(byte[]). A null result
        /// from it drops the datagram.
        /// </summary>
        private Function<IRTPPacket, RTPClient, IPEndPoint, byte[]> m_convertMethod; // convert callback
        /// <summary>
        /// Taken from the bound socket on open. closeUdp and closeTcp use its port to return the
        /// port to RTPSocketManager and then null it. Reopen does nothing while it is null, and
        /// restartUdp rebinds to exactly this endpoint.
        /// </summary>
        private IPEndPoint m_localEP; // local end point
        /// <summary>
        /// Default destination for the Send overloads without an endpoint and for echo packets.
        /// Bind, TCP accept and OpenBroadcast set it, and Connect dials it for TCP. ProcessPacket
        /// may overwrite it for UDP.
        /// </summary>
        private IPEndPoint m_remoteEP; // remote end point

        /// <summary>
        /// When true, every packet received in non-broadcast UDP mode replaces m_remoteEP with its
        /// sender's endpoint, so replies follow a peer whose address or port changes.
        /// </summary>
        private bool m_autoUpdateUdpRemoteEndPoint; // auto update remote endpoint

        /// <summary>
        /// sendEcho clears this, and ProcessPacket sets it when an echo carrying m_localSsrc comes
        /// back. The wait loop in sendEcho polls it while another thread runs the receive path.
        /// </summary>
        private bool m_echoReceived; // echo responce received

        #endregion

        /// <summary>
        /// When true, sendRaw flushes the TCP stream after each posted message, waiting up to 600
        /// ms.
        /// </summary>
        public bool TcpConfirmation {
            get { return m_tcpConfirmation; }
            set { m_tcpConfirmation = value; }
        }

        #region Fields

        #region UPD

        private bool m_useUdp; // using upd
        private bool m_useRtcp; // using rtcp
        /// <summary>
        /// The RTP socket. m_clientRtcp is bound to the RTP port + 1, and closeUdp and restartRtcp
        /// compute that port the same way.
        /// </summary>
        private UdpClient m_clientUdp; // udp
        private UdpClient m_clientRtcp; // rtcp

        #endregion

        #region TCP

        private bool m_useTcp; // using tcp
        /// <summary>
        /// Holds the listening socket until clientTcpConnected swaps in the accepted socket.
        /// Otherwise it is the socket that Connect dials out on.
        /// </summary>
        private Socket m_socketTcp; // tcp client
        /// <summary>
        /// Created only once a connection exists. Its Disconnected event runs closeTcp.
        /// </summary>
        private TcpNetworkStream m_streamTcp; // tcp client network stream
        /// <summary>
        /// A non-null value selects the custom transport. Packets are handed over as objects
        /// without rendering to bytes, and sendEcho reports success at once without sending
        /// anything.
        /// </summary>
        private Action<IRTPPacket> m_customSend; // using custom send processing

        /// <summary>
        /// Holds TCP bytes not yet parsed. Bytes from 0 to m_receiveBufferOffset - 1 are valid, and
        /// each frame starts at index 0 with its 2-byte length.
        /// </summary>
        private byte[] m_receiveBuffer = new byte[1024]; // receive buffer
        /// <summary>
        /// Count of valid bytes in m_receiveBuffer. After the parse loop it is always 0 or 1,
        /// because any frame that has started is completed by synchronous reads.
        /// </summary>
        private int m_receiveBufferOffset; // offset of receive buffer

        private bool m_tcpConfirmation; // force direct sending of messages

        /// <summary>
        /// Drawn from AudioFrame.NextSSRC per instance and stamped on outgoing echo requests.
        /// ProcessPacket uses it to recognise its own echo coming back and skips it when counting
        /// lost packets.
        /// </summary>
        private UInt32 m_localSsrc;
        /// <summary>
        /// When nonzero, an echo request carrying this SSRC makes ProcessPacket adopt the request's
        /// sender as m_remoteEP.
        /// </summary>
        private UInt32 m_remoteSsrc;

        #endregion

        /// <summary>
        /// Set by OpenBroadcast, and nothing in this class clears it. While it is set, m_remoteEP
        /// stays the broadcast address, the Send overloads ignore their endpoint argument, OpenTcp
        /// throws and echo packets are ignored.
        /// </summary>
        private bool m_broadcastMode; // broadcasting mode
        private int m_clientId; // client id

        /// <summary>
        /// While true, sendRaw and the custom path skip the actual transmission but still refresh
        /// m_lastSended. ProcessPacket drops every incoming packet, including echoes.
        /// </summary>
        private bool m_suspended; // flag, prevents sending

        /// <summary>
        /// Incremented by each public Send call that does not throw, even when sendRaw dropped the
        /// packet because of a bad endpoint or suspension.
        /// </summary>
        private int m_counterSend; // count of sended packets
        private int m_counterReceive; // count of receive packets

        /// <summary>
        /// The sequence number and SSRC of the last counted packet. ProcessPacket uses them to spot
        /// gaps within one SSRC's stream.
        /// </summary>
        private UInt16 m_lastSeqNumber; // last sequence number
        private UInt32 m_lastSsrc; // last source id

        /// <summary>
        /// Sum of the forward gaps in sequence numbers. If the last packet had 10 and the next has
        /// 14, three packets are added.
        /// </summary>
        private Int32 m_counterLost = 0; // count of lost packets

        private Int32 m_linkCount = 0; // user data field, count of links to client

        /// <summary>
        /// Time of the last echo probe started by IsConnected. It throttles probes to one per
        /// dead-activity interval.
        /// </summary>
        private TimeSpan m_lastTested = TimeSpan.Zero; // time, when it was last tested for activity
        private TimeSpan m_lastSended = TimeSpan.Zero; // time, when a packet was last sended
        /// <summary>
        /// Refreshed by every packet ProcessPacket accepts, echoes included. Suspended clients do
        /// not refresh it.
        /// </summary>
        private TimeSpan m_lastReceived = TimeSpan.Zero; // time, when a packet was last received

        /// <summary>
        /// When false, Connect skips its echo probe, IsConnected skips the liveness probe, and the
        /// TCP receive path sends no echo after an empty read.
        /// </summary>
        private bool m_allowEcho = true; // use echo messages

        #endregion

        #region Sync methods

        /// <summary>
        /// Sync root of sync operations.
        /// </summary>
        private object m_syncRoot = new object();

        /// <summary>
        /// Sync object for sending operations.
        /// </summary>
        private object m_syncSend = new object();

        /// <summary>
        /// Sync object for receiving operations.
        /// </summary>
        private object m_syncReceive = new object();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of RTPClient class.
        /// </summary>
        public RTPClient() {
            m_server = null;
            // Each instance gets its own SSRC, so echo replies can be matched to the client that
            // sent the request.
            m_localSsrc = AudioFrame.NextSSRC();
        }

        /// <summary>
        /// Initializes a new instance of RTPClient class.
        /// </summary>
        /// <param name="receiveMethod">Callback function that receives packet.</param>
        /// <param name="convertMethod">Callback function that convert data to packet.</param>
        public RTPClient(Procedure<RTPClient, IPEndPoint, IRTPPacket> receiveMethod, Function<IRTPPacket, RTPClient, IPEndPoint, byte[]> convertMethod = null) {
            m_server = null;
            m_receiveMethod = receiveMethod;
            m_convertMethod = convertMethod;
            m_localSsrc = AudioFrame.NextSSRC();
        }

        /// <summary>
        /// Initializes a new instance of RTPClient class.
        /// </summary>
        /// <param name="server"></param>
        public RTPClient(RTPServer server) {
            m_server = server;
            // No convert method is set here, so raw data reaching ProcessPacket(byte[]) must pass
            // RTPPacket.IsRtp before the server sees it.
            m_receiveMethod = server.ProcessPacket;
            m_localSsrc = AudioFrame.NextSSRC();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets flag, that prevents any transmitions.
        /// </summary>
        public bool Suspended {
            get { return m_suspended; }
            set { m_suspended = value; }
        }

        /// <summary>
        /// When false, the public Send overloads return without sending and the receive callback is
        /// skipped. Echo requests and replies are still handled, because sendEcho and ProcessPacket
        /// call the private send directly.
        /// </summary>
        public bool Enabled {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public uint LocalSsrc {
            get { return m_localSsrc; }
        }

        public uint RemoteSsrc {
            get { return m_remoteSsrc; }
            set { m_remoteSsrc = value; }
        }

        /// <summary>
        /// Gets and sets the client id.
        /// </summary>
        public int ClientId {
            get { return m_clientId; }
            set { m_clientId = value; }
        }

        public bool AllowEcho {
            get { return m_allowEcho; }
            set { m_allowEcho = value; }
        }

        #endregion

        #region Open/Close

        /// <summary>
        /// Opens UDP connection.
        /// </summary>
        /// <param name="localAddress">Local IP address.</param>
        /// <param name="startPort">Start port number for searching available port.</param>
        /// <param name="evenPort">Search even or odd port number.</param>
        public void OpenUdp(IPAddress localAddress, int startPort = 0, bool? evenPort = null) {
            // Close releases any previous transport and its ports first. startPort and evenPort
            // are passed to RTPSocketManager.NextUDPSocket to choose the port.
            using (LockManager.Lock(m_syncRoot)) {
                // confirm close
                Close();

                // open
                try {
                    this.openUdp(localAddress, startPort, evenPort);
                } catch {
                    // close on error
                    this.closeUdp();
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens the RTP and RTCP sockets as a pair from RTPSocketManager. On failure, closeUdp
        /// returns both ports before the exception is rethrown.
        /// </summary>
        public void OpenUdpAndRtcp(IPAddress localAddress, int startPort = 0) {
            using (LockManager.Lock(m_syncRoot)) {
                // confirm close
                Close();

                // open
                try {
                    this.openUdpAndRtcp(localAddress, startPort);
                } catch {
                    // close on error
                    this.closeUdp();
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens TCP connection.
        /// </summary>
        /// <param name="localAddress">Local IP address.</param>
        /// <param name="listen">Listen for remote connection attempt.</param>
        /// <param name="startPort">Start port number for searching available port.</param>
        /// <param name="evenPort">Search even or odd port number.</param>
        public void OpenTcp(IPAddress localAddress, bool listen, int startPort = 0, bool? evenPort = null) {
            // Checked before taking the lock. A client that has been opened in broadcast mode can
            // never switch to TCP, because Close leaves m_broadcastMode set.
            if (m_broadcastMode)
                throw new InvalidOperationException();

            // sync
            using (LockManager.Lock(m_syncRoot)) {
                // confirm close
                Close();

                // open
                this.openTcp(localAddress, startPort, evenPort);

                // openTcp has already cleaned up after its own failures. This try only covers the
                // listen and accept step.
                try {
                    // listen for remote connection
                    if (listen) {
                        // A backlog of one with a single accept. clientTcpConnected replaces the
                        // listening socket with the accepted one, so no further peers are
                        // accepted.
                        m_socketTcp.Listen(1);

                        SocketAsyncEventArgs args = new SocketAsyncEventArgs();
                        args.Completed += this.clientTcpConnected;
                        // AcceptAsync returns false when it completed synchronously. Completed is
                        // then not raised, so the handler is called directly.
                        if (!m_socketTcp.AcceptAsync(args))
                            this.clientTcpConnected(m_socketTcp, args);
                    }
                } catch {
                    // close on error
                    this.closeTcp();
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens clien emulation (used for transfer via service bus).
        /// </summary>
        /// <param name="send">Callback function that performs sending method.</param>
        public void OpenCustom(Action<IRTPPacket> send) {
            using (LockManager.Lock(m_syncRoot)) {
                // confirm close
                Close();

                // open
                try {
                    this.openCustom(send);
                } catch {
                    // close on error
                    this.closeCustom();
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens UDP client in broadcast mode (used for audio translations to shared speakers).
        /// </summary>
        /// <param name="localEndPoint">Local end point of UDP client.</param>
        public void OpenBroadcast(IPEndPoint localEndPoint) {
            using (LockManager.Lock(m_syncRoot)) {
                // confirm close
                Close();

                // open
                try {
                    // Set before the socket opens, so sendRaw's endpoint filter already runs in
                    // broadcast mode.
                    m_broadcastMode = true;
                    // Opens the exact requested port rather than searching for a free one as
                    // openUdp does.
                    this.m_clientUdp = RTPSocketManager.OpenUDPSocket(localEndPoint.Address, localEndPoint.Port);
                    configureUdpSocket(this.m_clientUdp.Client);
                    this.m_clientUdp.EnableBroadcast = true;
                    // Every packet goes to the broadcast address on the same port number, so each
                    // host listening on that port receives it.
                    this.m_remoteEP = new IPEndPoint(IPAddress.Broadcast, localEndPoint.Port);
                    this.m_localEP = this.m_clientUdp.Client.LocalEndPoint as IPEndPoint;
                    this.m_useUdp = true;
                    this.udpBeginReceive();

                    // Makes IsConnected wait a full dead-activity interval before its first probe.
                    resetSyncTime();
                } catch {
                    // close on error
                    this.closeUdp();
                    throw;
                }
            }
        }

        /// <summary>
        /// Re-opens client. 
        /// </summary>
        public void Reopen() {
            // Only UDP, RTCP and broadcast are rebuilt here, each on the same local port. TCP and
            // custom clients are left as they are.
            using (LockManager.Lock(m_syncRoot)) {
                // reopen
                if (m_localEP != null) {
                    // OpenBroadcast runs Close, which nulls m_localEP. The argument passed here
                    // already holds the old endpoint, so the same address and port are reopened.
                    if (m_broadcastMode) {
                        // reopen broadcast
                        this.OpenBroadcast(m_localEP);
                    } else {
                        // reopen udp
                        if (m_useUdp)
                            this.restartUdp();

                        // reopen rtcp
                        if (m_useRtcp)
                            this.restartRtcp();
                    }
                }
            }
        }

        /// <summary>
        /// Closes client.
        /// </summary>
        public void Close() {
            // Closes UDP, then TCP, then custom. Each step does nothing when its transport is not
            // open, so calling Close more than once has no further effect.
            using (LockManager.Lock(m_syncRoot)) {
                // close upd
                this.closeUdp();

                // close tcp
                this.closeTcp();

                // close custom
                this.closeCustom();
            }
        }

        #endregion

        #region Connect/Disconnect (Client methds)

        /// <summary>
        /// Connects to remote point. Used only for client-initialized mode.
		/// Passive test of ping to destination endpoint (UDP).
		/// Notice: connection by its nature stateless.
        /// </summary>
        public void Connect() {
            // UDP has no connection to set up. Connect only proves that the peer answers an echo
            // within NetworkConfig.PingDelay, and throws NotConfirmedException if it does not.
            if (m_useUdp) {
                // test messages
                if (m_allowEcho)
                    if (!this.sendEcho(true))
                        throw new NotConfirmedException("Cannot receive UDP echo message");
            } else if (m_useTcp) {
                // The TCP branch dials m_remoteEP, so Bind must have set it first.
                using (ManualResetEvent completed = new ManualResetEvent(false)) {
                    using (SocketAsyncEventArgs args = new SocketAsyncEventArgs()) {
                        args.RemoteEndPoint = m_remoteEP;

                        EventHandler<SocketAsyncEventArgs> onCompleted = (sender, e) => {
                            try { completed.Set(); } catch { }
                        };

                        args.Completed += onCompleted;

                        try {
                            // A false return means the connect finished synchronously and
                            // Completed will not fire, so the event is set here instead.
                            if (!m_socketTcp.ConnectAsync(args)) {
                                completed.Set();
                            }

                            // A zero TcpConnectTimeout means wait with no time limit.
                            if (NetworkConfig.TcpConnectTimeout != TimeSpan.Zero) {
                                if (!completed.WaitOne(NetworkConfig.TcpConnectTimeout))
                                    throw new SocketException((int) SocketError.TimedOut);
                            } else {
                                completed.WaitOne();
                            }

                            if (args.SocketError != SocketError.Success)
                                throw new SocketException((int) args.SocketError);
                        } finally {
                            // The handler is detached before the using blocks dispose the args and
                            // the event, so a late completion cannot set a disposed event.
                            args.Completed -= onCompleted;
                        }

                        m_streamTcp = new TcpNetworkStream(m_socketTcp, NetworkProtocols.RTP);
                        m_streamTcp.Disconnected += this.clientTcpDisconnected;
                        // The receive chain starts before the echo test, because the echo reply
                        // arrives through receiveTcpDataProcess.
                        this.receiveTcpDataAsync();

                        // test messages
                        if (m_allowEcho)
                            if (!this.sendEcho(true))
                                throw new NotConfirmedException("Cannot receive TCP echo message");
                    }
                }
            }

            // Also runs for a custom transport or when nothing is open. In those cases it is the
            // only effect of Connect.
            this.resetSyncTime();
        }

        /// <summary>
        /// In broadcast mode the endpoint argument is ignored and m_remoteEP stays the broadcast
        /// address. The timestamps are reset in every case.
        /// </summary>
        public void Bind(IPEndPoint remoteEP) {
            if (!m_broadcastMode)
                m_remoteEP = remoteEP;
            this.resetSyncTime();
        }

        #endregion

        #region Send / Receive

        private bool m_enabled = true;

        /// <summary>
        /// Sends packet to remote endpoint. If not connected, sends to destination endpoint.
        /// </summary>
        /// <param name="packet">Packet to send</param>
        public void Send(IRTPPacket packet) {
            // Does nothing once the client is disposed or disabled. Send errors, including a
            // failed UDP retry, are swallowed, and the counter is not incremented for them.
            if (m_disposed || !m_enabled)
                return;

            try {
                this.send(packet, m_remoteEP, false);

                m_counterSend++;
            } catch {
            }
        }

        /// <summary>
        /// Sends packet to remote endpoint. If not connected, sends to destination endpoint.
        /// </summary>
        /// <param name="packet">Packet to send</param>
        public void Send(RTPBuffer packet) {
            if (m_disposed || !m_enabled)
                return;

            // A buffer with no backing array is ignored before anything is sent or counted.
            if (packet.Buffer == null)
                return;

            try {
                this.send(packet, m_remoteEP, false);

                m_counterSend++;
            } catch {
            }
        }

        /// <summary>
        /// Sends packet to remote endpoint.
        /// </summary>
        /// <param name="packet">Packet to send.</param>
        /// <param name="remoteEP">Remote destination endpoint to send.</param>
        /// Connection is not checked.
        public void Send(IRTPPacket packet, IPEndPoint remoteEP) {
            if (m_disposed || !m_enabled)
                return;

            try {
                // In broadcast mode the caller's endpoint is replaced by the broadcast endpoint.
                this.send(packet, m_broadcastMode ? m_remoteEP : remoteEP, false);

                m_counterSend++;
            } catch {
            }
        }

        /// <summary>
        /// Sends packet to remote endpoint.
        /// </summary>
        /// <param name="packet">Packet to send.</param>
        /// <param name="remoteEP">Remote destination endpoint to send.</param>
        /// Connection is not checked.
        public void Send(RTPBuffer packet, IPEndPoint remoteEP) {
            if (m_disposed || !m_enabled)
                return;

            try {
                this.send(packet, m_broadcastMode ? m_remoteEP : remoteEP, false);

                m_counterSend++;
            } catch {
            }
        }

        /// <summary>
        /// Sends packet to remote endpoint.
        /// </summary>
        /// <param name="data">Packet to send.</param>
        /// <param name="remoteEP">Remote destination endpoint to send.</param>
        /// Connection is not checked.
        public void SendRaw(RTPBuffer data, IPEndPoint remoteEP) {
            // Skips the framing step. On TCP the bytes are posted without a length prefix, and
            // with a custom transport nothing is sent, because sendRaw handles only UDP and TCP.
            if (m_disposed || !m_enabled)
                return;

            try {
                // convert
                this.sendRaw(data, m_broadcastMode ? m_remoteEP : remoteEP, false);

                m_counterSend++;
            } catch {
            }
        }

        /// <summary>
        /// On UDP the packet is rendered as is. On TCP, RenderWithLength produces the
        /// length-prefixed frame. A custom transport gets the packet object itself, and with no
        /// transport open nothing happens, not even a timestamp update.
        /// </summary>
        private void send(IRTPPacket packet, IPEndPoint remoteEP, bool force) {
            if (m_useUdp) {
                // convert
                RTPBuffer data = packet.Render();

                // send
                this.sendRaw(data, remoteEP, force);
            } else if (m_useTcp) {
                // convert and add size to begin
                RTPBuffer data = packet.RenderWithLength();

                // send
                this.sendRaw(data, remoteEP, force);
            } else if (m_customSend != null) {
                if (!m_suspended) {
                    m_customSend(packet);
                }

                m_lastSended = ThreadManager.SyncTime;
            }
        }

        /// <summary>
        /// The TCP frame is built by hand: two big-endian length bytes and then the payload. A
        /// 172-byte packet becomes a 174-byte array starting 0x00 0xAC. A custom transport gets the
        /// buffer wrapped in an RTPPacketIn.
        /// </summary>
        private void send(RTPBuffer packet, IPEndPoint remoteEP, bool force) {
            if (m_useUdp) {
                // convert
                this.sendRaw(packet, remoteEP, force);
            } else if (m_useTcp) {
                // convert
                byte[] data = new byte[packet.Length + 2];
                Buffer.BlockCopy(packet.Buffer, 0, data, 2, packet.Length);
                ConverterBinaryBE.WriteUInt16(data, 0, (UInt16) packet.Length);

                // send
                this.sendRaw(new RTPBuffer(data, data.Length), remoteEP, force);
            } else if (m_customSend != null) {
                if (!m_suspended) {
                    // convert
                    var rtpPacket = new RTPPacketIn(packet);

                    // send
                    m_customSend(rtpPacket);
                }

                m_lastSended = ThreadManager.SyncTime;
            }
        }

        private void sendRaw(RTPBuffer data, IPEndPoint remoteEP, bool force) {
            if (m_useUdp) {
                // fast test endpoints
                // NOTICE: cannot send with null endpoint - exception
                if (remoteEP == null ||
                    (!m_broadcastMode && IpHelper.IsNone(remoteEP.Address)) ||
                    IpHelper.IsAny(remoteEP.Address) ||
                    remoteEP.Port == 0)
                    return;

                // send
                try {
                    // A missing socket is rebuilt on m_localEP before the send.
                    if (m_clientUdp == null)
                        this.restartUdp();

                    if (!m_suspended)
                        m_clientUdp?.Client?.SendTo(data.Buffer, data.Length, SocketFlags.None, remoteEP);
                } catch {
                    this.restartUdp();

                    if (!m_suspended)
                        m_clientUdp?.Client?.SendTo(data.Buffer, data.Length, SocketFlags.None, remoteEP);
                }

                // Reached after a send or a suspended skip, but not after the endpoint filter
                // returned early.
                m_lastSended = ThreadManager.SyncTime;
            } else if (m_useTcp) {
                // send
                if (!m_suspended) {
                    // Echo packets pass force = true and go out through PostMessageForce. Ordinary
                    // packets use PostMessage.
                    if (force)
                        m_streamTcp.PostMessageForce(data.ToArray());
                    else
                        m_streamTcp.PostMessage(data.ToArray());

                    if (m_tcpConfirmation) {
                        m_streamTcp.Flush(TimeSpan.FromMilliseconds(600));
                    }
                }

                m_lastSended = ThreadManager.SyncTime;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// The flag is set before Close, so pending receive callbacks stop instead of re-arming on
        /// sockets that are being closed. Close errors are swallowed, and repeated calls are
        /// harmless.
        /// </summary>
        public void Dispose() {
            try {
                // mark as disposed
                this.m_disposed = true;

                // close
                this.Close();
            } catch {
            }
        }

        #endregion

        #region Public properties

        public int CounterSend {
            get { return m_counterSend; }
        }

        public int CounterReceive {
            get { return m_counterReceive; }
        }

        public int CounterLost {
            get { return m_counterLost; }
        }

        public RTPServer Server {
            get { return m_server; }
        }

        /// <summary>
        /// This getter has side effects. It may send an echo, and for non-broadcast UDP it can
        /// block for up to NetworkConfig.PingDelay while it waits for the reply.
        /// </summary>
        public bool IsConnected {
            get {
                // check connection
                bool isConnected;

                if (this.m_useUdp) {
                    isConnected = this.m_clientUdp != null && this.m_clientUdp.Client != null;
                } else if (this.m_useTcp) {
                    isConnected = this.m_socketTcp != null && this.m_socketTcp.Connected;
                } else if (m_customSend != null) {
                    // A custom transport always counts as connected, and its echo test returns
                    // true as well.
                    isConnected = true;
                } else
                    isConnected = false;

                // UDP counts as idle after 5 seconds and other transports after one minute. A
                // probe is sent only when both the last probe and the last receive are older than
                // that limit.
                if (isConnected && m_allowEcho) {
                    // test activity
                    var deadActivity = m_useUdp ? TimeSpan.FromSeconds(5) : TimeSpan.FromMinutes(1);

                    if (m_broadcastMode || m_remoteEP != null) {
                        if (ThreadManager.SyncTime - m_lastTested > deadActivity && ThreadManager.SyncTime - m_lastReceived > deadActivity) {
                            // TCP and custom links also need the last send to be older than the
                            // limit, because outgoing traffic alone keeps them in use. UDP ignores
                            // sends, since a datagram sent gives no proof the peer is there.
                            if (m_useUdp || (ThreadManager.SyncTime - m_lastSended > deadActivity)) {
                                // Updated before the probe, so calls within the next interval skip
                                // probing. With UDP, a last receive 7 s ago and a last probe 6 s
                                // ago, a probe is sent.
                                m_lastTested = ThreadManager.SyncTime;

                                // Only non-broadcast UDP waits for a reply. Broadcast and TCP
                                // probes report true unless the send threw.
                                isConnected = this.sendEcho(m_useUdp && !m_broadcastMode);
                            }
                        }
                    }
                }

                return isConnected;
            }
        }

        /// <summary>
        /// Gets time from last activity (send or receive, bot not echo request/response).
        /// </summary>
        public TimeSpan LasActivity {
            // Returns the time since the later of the last receive and the last send, ignoring
            // unset zero values. Echo packets also pass through sendRaw and ProcessPacket, so they
            // refresh both times. Received at 100 s, sent at 103 s, now 110 s gives 7 s.
            get {
                var receiveTime = ThreadManager.SyncTime;

                if (m_lastReceived != TimeSpan.Zero)
                    receiveTime = m_lastReceived;
                if (m_lastSended != TimeSpan.Zero) {
                    // receiveTime can only be zero here if SyncTime itself was zero and nothing
                    // has been received.
                    if (receiveTime == TimeSpan.Zero)
                        receiveTime = m_lastSended;
                    else if (m_lastSended > receiveTime)
                        receiveTime = m_lastSended;
                }

                return ThreadManager.SyncTime - receiveTime;
            }
        }

        public int LinkCount {
            get { return m_linkCount; }
            set { m_linkCount = value; }
        }

        public ProtocolType Protocol {
            get {
                if (m_useTcp)
                    return ProtocolType.Tcp;
                if (m_useUdp)
                    return ProtocolType.Udp;

                // Returned for a custom transport or when nothing is open.
                return ProtocolType.IP;
            }
        }

        public bool BroadcastMode {
            get { return m_broadcastMode; }
        }

        public IPEndPoint LocalEndPoint {
            get { return m_localEP; }
        }

        public IPEndPoint RemoteEndPoint {
            get { return m_remoteEP; }
        }

        /// <summary>
        /// Gets and sets flag that allows to auto update remote UDP endpoint while receving packets.
        /// </summary>
        public bool AutoUpdateUdpRemoteEndPoint {
            get { return m_autoUpdateUdpRemoteEndPoint; }
            set { m_autoUpdateUdpRemoteEndPoint = value; }
        }

        #endregion

        #region UDP ONLY

        public bool UseUdp {
            get { return m_useUdp; }
        }

        public bool UseRtcp {
            get { return m_useRtcp; }
        }

        // udp only

        private void openUdp(IPAddress localAddress, int startPort, bool? evenPort) {
            // actualize
            this.closeUdp();

            // open
            try {
                // RTPSocketManager chooses the port, starting from startPort. The port actually
                // bound is read back from the socket on the next lines.
                this.m_clientUdp = RTPSocketManager.NextUDPSocket(localAddress, startPort, evenPort);
                configureUdpSocket(this.m_clientUdp.Client);
                this.m_localEP = this.m_clientUdp.Client.LocalEndPoint as IPEndPoint;
                this.m_useUdp = true;
                // The receive is armed before the timestamps are reset. From here on, datagrams
                // arrive on thread-pool callbacks.
                this.udpBeginReceive();

                resetSyncTime();
            } catch {
                // close on error
                this.closeUdp();
                throw;
            }
        }

        private void openUdpAndRtcp(IPAddress localAddress, int startPort) {
            // actualize
            this.closeUdp();

            // open
            try {
                // Both sockets come from RTPSocketManager, and m_localEP records only the RTP
                // side. The code that closes and restarts RTCP assumes its port is the RTP port +
                // 1.
                RTPSocketManager.NextUDPSocketPair(localAddress, out this.m_clientUdp, out this.m_clientRtcp, startPort);
                configureUdpSocket(this.m_clientUdp.Client);
                configureUdpSocket(this.m_clientRtcp.Client);
                this.m_localEP = this.m_clientUdp.Client.LocalEndPoint as IPEndPoint;
                this.m_useUdp = true;
                this.m_useRtcp = true;
                this.udpBeginReceive();
                this.rtcpBeginReceive();

                resetSyncTime();
            } catch {
                // close on error
                this.closeUdp();
                throw;
            }
        }

        private void configureUdpSocket(Socket socket) {
            IpHelper.ConfigureUdpSocket(socket);
        }

        /// <summary>
        /// The flags are captured and cleared before the sockets are disposed. Receive callbacks
        /// raised by the disposal then see m_useUdp or m_useRtcp as false and return without
        /// re-arming.
        /// </summary>
        private void closeUdp() {
            // test state
            var udpOpened    = this.m_useUdp;
            var rtcpOpened   = this.m_useRtcp;
            this.m_useUdp    = false;
            this.m_useRtcp   = false;

            // UDP
            if (this.m_clientUdp is not null) {
                try {
                    this.m_clientUdp.Dispose();
                } catch {
                }

                this.m_clientUdp = null;
            }

            // RTCP
            if (this.m_clientRtcp is not null) {
                try {
                    this.m_clientRtcp.Dispose();
                } catch {
                }

                this.m_clientRtcp = null;
            }

            // return ports to pool
            if ((udpOpened || rtcpOpened) && this.m_localEP is not null) {
                // UDP
                if (udpOpened) {
                    try {
                        RTPSocketManager.ReleaseUDPPort(this.m_localEP.Port);
                    } catch {

                    }
                }

                // RTCP
                if (rtcpOpened) {
                    try {
                        RTPSocketManager.ReleaseUDPPort(this.m_localEP.Port + 1);
                    } catch {

                    }
                }

                this.m_localEP = null;
            }
        }

        /// <summary>
        /// Rebinds a new UdpClient directly to m_localEP instead of going through RTPSocketManager,
        /// so the port does not change. m_useUdp stays false during the rebuild so concurrent
        /// receive callbacks return early.
        /// </summary>
        private void restartUdp() {
            // restart
            try {
                this.m_useUdp = false;

                try {
                    // cleanup
                    if (this.m_clientUdp != null) {
                        try {
                            this.m_clientUdp.Dispose();
                        } catch {
                        }

                        this.m_clientUdp = null;
                    }

                    // create, set state and start
                    this.m_clientUdp = new UdpClient(this.m_localEP);
                    configureUdpSocket(this.m_clientUdp.Client);
                    this.m_useUdp = true;
                    this.udpBeginReceive();
                } finally {
                    // Runs even when creation failed. That leaves m_useUdp true with a null
                    // m_clientUdp, so the next sendRaw tries the restart again.
                    this.m_useUdp = true;
                }

                // A failed restart is not logged here. It ends in the catch below with the socket
                // nulled, and receiveUdpData logs it when it finds the socket null.
                Logger.Settings.Logger.WriteLog(LogSeverity.Notice, "RTP client " + (this.m_localEP?.ToString() ?? "Unknown") + " restarted");
            } catch {
                // mark as stopped
                if (this.m_clientUdp != null) {
                    try {
                        this.m_clientUdp.Dispose();
                    } catch {
                    }

                    this.m_clientUdp = null;
                }
            }
        }

        /// <summary>
        /// Same steps as restartUdp for the socket on the RTP port + 1. A null m_localEP throws
        /// inside the try and leaves m_clientRtcp null.
        /// </summary>
        private void restartRtcp() {
            // restart
            try {
                this.m_useRtcp = false;

                try {
                    // cleanup
                    if (this.m_clientRtcp != null) {
                        try {
                            this.m_clientRtcp.Dispose();
                        } catch {
                        }

                        this.m_clientRtcp = null;
                    }

                    // create, set state and start
                    this.m_clientRtcp = new UdpClient(new IPEndPoint(this.m_localEP.Address, this.m_localEP.Port + 1));
                    configureUdpSocket(this.m_clientRtcp.Client);
                    this.m_useRtcp = true;
                    this.rtcpBeginReceive();
                } finally {
                    this.m_useRtcp = true;
                }

                Logger.Settings.Logger.WriteLog(LogSeverity.Notice, "RTCP client " + ((this.m_localEP == null ? null : new IPEndPoint(m_localEP.Address, m_localEP.Port + 1))?.ToString() ?? "Unknown") + " restarted");
            } catch {
                // mark as stopped
                if (this.m_clientRtcp != null) {
                    try {
                        this.m_clientRtcp.Dispose();
                    } catch {
                    }

                    this.m_clientRtcp = null;
                }
            }
        }

        private void udpBeginReceive() {
            // The client itself is passed as the async state, so the callback can tell whether the
            // completion belongs to a socket that has since been replaced.
            this.m_clientUdp.BeginReceive(this.receiveUdpData, this.m_clientUdp);
        }

        private void rtcpBeginReceive() {
            this.m_clientRtcp.BeginReceive(this.receiveRtcpData, this.m_clientRtcp);
        }

        /// <summary>
        /// Each datagram is received once. The next receive is armed in the inner finally before
        /// this datagram is processed, so a slow receive callback does not stop reception.
        /// </summary>
        private void receiveUdpData(IAsyncResult args) {
            if (this.m_disposed || !this.m_useUdp)
                return;

            try {
                IPEndPoint remoteEP = null;
                byte[] data = null;
                try {
                    // A completion from a socket that has already been replaced or closed is not
                    // passed to EndReceive on the current socket.
                    if (this.m_clientUdp == null || this.m_clientUdp != args.AsyncState) // race condition is possible
                        return;

                    data = this.m_clientUdp.EndReceive(args, ref remoteEP);
                } finally {
                    try {
                        if (!this.m_disposed && this.m_useUdp)
                            this.udpBeginReceive();
                    } catch (Exception exc) {
                        // If re-arming fails, the socket is rebuilt on the same port. The stop is
                        // logged only when the rebuild left no socket.
                        this.restartUdp();

                        if (this.m_clientUdp == null) {
                            Logger.Settings.Logger.WriteLog(LogSeverity.Notice, "RTP client " + (this.m_localEP?.ToString() ?? "Unknown") + " stopped on error: " + exc.Message);
                        }
                    }
                }

                // process
                if ((data != null) && (data.Length > 0)) {
                    try {
                        this.ProcessPacket(data, remoteEP);
                    } catch {
                    }
                }
            } catch (Exception e) {
                Logger.Settings.Logger.WriteLog(e);
            }
        }

        /// <summary>
        /// Keeps a receive pending on the RTCP socket, with the same stale-socket check and
        /// restart-on-error handling as the RTP loop. The bytes returned by EndReceive are not
        /// passed anywhere.
        /// </summary>
        private void receiveRtcpData(IAsyncResult args) {
            if (this.m_disposed || !this.m_useRtcp)
                return;

            try {
                IPEndPoint remoteEP = null;
                try {
                    if (this.m_clientRtcp == null || this.m_clientRtcp != args.AsyncState)    // race condition is possible
                        return;

                    this.m_clientRtcp.EndReceive(args, ref remoteEP);
                } finally {
                    try {
                        if (!this.m_disposed && this.m_useRtcp)
                            this.rtcpBeginReceive();
                    } catch (Exception exc) {
                        this.restartRtcp();

                        if (this.m_clientRtcp == null) {
                            Logger.Settings.Logger.WriteLog(LogSeverity.Notice, "RTCP client " + ((this.m_localEP == null ? null : new IPEndPoint(m_localEP.Address, m_localEP.Port + 1))?.ToString() ?? "Unknown") + " stopped on error: " + exc.Message);
                        }
                    }
                }
            } catch (Exception e) {
                Logger.Settings.Logger.WriteLog(e);
            }
        }

        #endregion

        #region TCP ONLY

        public bool UseTcp {
            get { return m_useTcp; }
        }

        private void openTcp(IPAddress localAddress, int startPort, bool? evenPort) {
            // actualize
            this.closeTcp();

            // open
            try {
                // The socket is only bound here. OpenTcp then either listens on it, or Connect
                // later dials m_remoteEP from it.
                this.m_socketTcp = RTPSocketManager.NextTCPSocket(localAddress, startPort, evenPort);
                configureTcpSocket(this.m_socketTcp);
                this.m_localEP = this.m_socketTcp.LocalEndPoint as IPEndPoint;
                this.m_useTcp = true;

                resetSyncTime();
            } catch {
                // close on error
                this.closeTcp();
                throw;
            }
        }

        /// <summary>
        /// The stream is disposed before the socket it wraps. The port goes back to the pool only
        /// if TCP was marked open. This method also runs from the Disconnected event and from
        /// receive errors, and once the flag is cleared a repeat call does nothing.
        /// </summary>
        private void closeTcp() {
            // test state
            bool tcpOpened = this.m_useTcp;
            this.m_useTcp = false;

            // close
            if (this.m_streamTcp != null) {
                try {
                    this.m_streamTcp.Dispose();
                } catch {
                }

                this.m_streamTcp = null;
            }

            if (this.m_socketTcp != null) {
                try {
                    this.m_socketTcp.Dispose();
                } catch {
                }

                this.m_socketTcp = null;
            }

            // return port to pool
            if (tcpOpened && this.m_localEP != null) {
                try {
                    RTPSocketManager.ReleaseTCPPort(this.m_localEP.Port);
                } catch {

                }

                this.m_localEP = null;
            }
        }

        /// <summary>
        /// Swaps the listening socket for the accepted one, builds the framing stream, takes the
        /// peer's endpoint as m_remoteEP and starts receiving. m_localEP keeps the listen port so
        /// closeTcp still releases it.
        /// </summary>
        private void clientTcpConnected(object sender, SocketAsyncEventArgs e) {
            if (this.m_disposed || !this.m_useTcp)
                return;

            try {
                if (e.SocketError != SocketError.Success)
                    return;

                var accepted = e.AcceptSocket;

                try {
                    this.m_socketTcp.Dispose();
                } catch {
                }
     
                this.m_socketTcp = accepted;
                configureTcpSocket(this.m_socketTcp);
                this.m_streamTcp = new TcpNetworkStream(this.m_socketTcp, NetworkProtocols.RTP);
                this.m_streamTcp.Disconnected += this.clientTcpDisconnected;
                this.m_remoteEP = this.m_socketTcp.RemoteEndPoint as IPEndPoint;
                this.receiveTcpDataAsync();
            } catch {
            } finally {
                // Runs on every path, so the one-shot accept args are always detached and
                // disposed.
                e.Completed -= this.clientTcpConnected;
                e.Dispose();
            }
        }

        /// <summary>
        /// Each option is set on its own, so one failure does not stop the rest. A linger state of
        /// enabled with a 0-second timeout makes a close reset the connection at once, discarding
        /// any unsent data.
        /// </summary>
        private void configureTcpSocket(Socket socket) {
            try {
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
            } catch {
            }
            try {
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Debug, true);
            } catch {
            }
            try {
                socket.LingerState = new LingerOption(true, 0);
            } catch {
            }
        }

        private void clientTcpDisconnected(object sender, EventArgs e) {
            this.closeTcp();
        }

        /// <summary>
        /// Receives into the free space after any buffered bytes. With one length byte already
        /// buffered, up to 1023 bytes are written from index 1. A synchronous completion is
        /// processed directly, because Completed is not raised for it.
        /// </summary>
        private void receiveTcpDataAsync() {
            if (this.m_socketTcp == null)
                return;

            SocketAsyncEventArgs args = new SocketAsyncEventArgs();
            args.SetBuffer(m_receiveBuffer, m_receiveBufferOffset, m_receiveBuffer.Length - m_receiveBufferOffset);
            args.Completed += this.receiveTcpDataProcess;
            if (!this.m_socketTcp.ReceiveAsync(args))
                this.receiveTcpDataProcess(this.m_socketTcp, args);
        }

        /// <summary>
        /// Blocks for up to 30 seconds for at most count bytes, written from index 0 so they
        /// overwrite the buffer. A result of 0 means the peer closed the connection. Timeouts and
        /// socket errors are thrown as SocketException.
        /// </summary>
        private int receiveTcpDataSync(int count) {
            Socket socket = this.m_socketTcp;
            if (socket == null)
                throw new ObjectDisposedException(this.GetType().FullName);

            using (ManualResetEvent completed = new ManualResetEvent(false)) {
                using (SocketAsyncEventArgs args = new SocketAsyncEventArgs()) {
                    args.SetBuffer(m_receiveBuffer, 0, count);

                    EventHandler<SocketAsyncEventArgs> onCompleted = (sender, e) => {
                        try { completed.Set(); } catch { }
                    };

                    args.Completed += onCompleted;

                    try {
                        if (!socket.ReceiveAsync(args)) {
                            completed.Set();
                        }

                        if (!completed.WaitOne(30000))
                            throw new SocketException((int) SocketError.TimedOut);

                        if (args.SocketError != SocketError.Success)
                            throw new SocketException((int) args.SocketError);

                        return args.BytesTransferred;
                    } finally {
                        args.Completed -= onCompleted;
                    }
                }
            }
        }

        /// <summary>
        /// Splits the stream into length-prefixed frames. Bytes 2 + 100 + 2 + 50 (154 in all) give
        /// a 100-byte frame and leave 52 bytes shifted to the front. The next pass takes the
        /// 50-byte frame and resets the offset to 0. Both frames reach ProcessPacket.
        /// </summary>
        private void receiveTcpDataProcess(object sender, SocketAsyncEventArgs e) {
            if (this.m_disposed || !this.m_useTcp)
                return;

            try {
                if (e.SocketError != SocketError.Success)
                    throw new SocketException((int) e.SocketError);

                // calculate processed count
                int received = 0;
                try {
                    received = e.BytesTransferred;

                    if (received > 0) {
                        this.m_receiveBufferOffset += received;

                        while (m_receiveBufferOffset >= 2) {
                            UInt16 packetSize = ConverterBinaryBE.ReadUInt16(this.m_receiveBuffer, 0);

                            // create output buffer
                            byte[] packet = new byte[packetSize];

                            // copy from first buffer
                            int packetOffset = 0;
                            // Takes as much of the frame as the buffer already holds, never more
                            // than the declared size.
                            int copySize = Math.Min(packetSize, this.m_receiveBufferOffset - 2);
                            if (copySize > 0) {
                                Buffer.BlockCopy(this.m_receiveBuffer, 2, packet, 0, copySize);
                                packetOffset += copySize;
                            }

                            // receive more additional data
                            if (packetOffset < packetSize) {
                                while (packetOffset < packetSize) {
                                    this.m_receiveBufferOffset = this.receiveTcpDataSync(Math.Min(m_receiveBuffer.Length, packetSize - packetOffset));
                                    if (this.m_receiveBufferOffset == 0)
                                        throw new SocketException((int) SocketError.ConnectionReset);

                                    copySize = Math.Min(packetSize - packetOffset, this.m_receiveBufferOffset);
                                    Buffer.BlockCopy(this.m_receiveBuffer, 0, packet, packetOffset, copySize);
                                    packetOffset += copySize;
                                }

                                // The synchronous reads reused the buffer from index 0, so nothing
                                // in it is left to parse.
                                this.m_receiveBufferOffset = 0;
                            } else if (this.m_receiveBufferOffset > packetSize + 2) {
                                // copy remains of data in the end of buffer
                                Buffer.BlockCopy(m_receiveBuffer, packetSize + 2, m_receiveBuffer, 0, this.m_receiveBufferOffset - (packetSize + 2));
                                this.m_receiveBufferOffset -= packetSize + 2;
                            } else {
                                // The buffer held exactly this one frame.
                                this.m_receiveBufferOffset = 0;
                            }

                            // process
                            this.ProcessPacket(packet, this.m_remoteEP);
                        }
                    }
                } finally {
                    try {
                        if (!this.m_disposed && this.m_useTcp) {
                            // The receive is re-armed while the socket still reports itself
                            // connected. Otherwise the connection is closed.
                            if (this.m_socketTcp.Connected) {
                                // send empty message (also confirms messages)
                                if (received == 0 && m_allowEcho)
                                    this.sendEcho(false);

                                this.receiveTcpDataAsync();
                            } else
                                this.closeTcp();
                        }
                    } catch {
                        this.closeTcp();
                    }
                }
            } catch {
                // Any socket or parse error closes the whole TCP transport. The receive args are
                // always detached and disposed.
                this.closeTcp();
            } finally {
                e.Completed -= this.receiveTcpDataProcess;
                e.Dispose();
            }
        }

        #endregion

        #region CUSTOM ONLY

        public bool UseCustom {
            get { return m_customSend != null; }
        }

        /// <summary>
        /// Only stores the delegate. There is no socket or port, and Close just drops the delegate.
        /// </summary>
        private void openCustom(Action<IRTPPacket> send) {
            m_customSend = send;

            resetSyncTime();
        }

        private void closeCustom() {
            m_customSend = null;
        }

        #endregion

        #region Internal helpers

        /// <summary>
        /// Sends an echo request with the local SSRC. With waitResult, it polls about every
        /// millisecond until ProcessPacket sets m_echoReceived or NetworkConfig.PingDelay ms pass,
        /// resending after each 300 ms. A 1000 ms PingDelay allows about four sends.
        /// </summary>
        private bool sendEcho(bool waitResult) {
            // Custom transports have no echo exchange, so they are always reported as reachable.
            if (m_customSend != null)
                // for service clients
                return true;

            // send
            m_echoReceived = false;
            try {
                using (var packet = new RTPPacketPooled()) {
                    packet.PayloadType   = C_CONTENT_ECHO;
                    packet.SSRC          = this.m_localSsrc;
                    packet.SequenceNumber = this.nextEchoSeq();

                    if (waitResult) {
                        // Goes through the private send, so it runs even when m_enabled is false,
                        // and force selects PostMessageForce on TCP.
                        this.send(packet, m_remoteEP, true);

                        // wait response
                        var pingDelay = Stopwatch.StartNew();
                        var repeatDelay = Stopwatch.StartNew();

                        while (!m_echoReceived && pingDelay.ElapsedMilliseconds < NetworkConfig.PingDelay) {
                            // resend echo packet
                            if (repeatDelay.ElapsedMilliseconds > C_ECHO_REPEAT) {
                                this.send(packet, m_remoteEP, true);
                                repeatDelay.Restart();
                            }

                            ThreadManager.Sleep(1);
                        }
                    } else {
                        // Fire and forget: the result is true unless the send threw.
                        this.send(packet, m_remoteEP, true);
                        m_echoReceived = true;
                    }
                }
            } catch {
                // ignored
            }

            return m_echoReceived;
        }

        private ushort m_echoSeqNumber; // eco control message sequence

        /// <summary>
        /// Counts 1 up to 65535 and then wraps back to 1, never giving 0, because ProcessPacket
        /// skips packets with sequence number 0 when counting losses.
        /// </summary>
        private ushort nextEchoSeq() {
            if (m_echoSeqNumber == ushort.MaxValue) {
                m_echoSeqNumber = 0;
            }

            // add mod
            return ++m_echoSeqNumber;
        }

        /// <summary>
        /// Does nothing once disposed or when no transport is open. Without a converter, data
        /// failing RTPPacket.IsRtp is dropped.
        /// </summary>
        internal void ProcessPacket(byte[] data, IPEndPoint remoteEndPoint) {
            if (m_disposed || (!m_useTcp && !m_useUdp && m_customSend == null))
                return;

            IRTPPacket packet = null;

            // convert to packet
            if (m_convertMethod != null) {
                packet = m_convertMethod(this, remoteEndPoint, data);
            } else {
                // test for RTP data
                if (RTPPacket.IsRtp(data))
                    packet = new RTPPacketIn(data);
            }

            if (packet != null)
                this.ProcessPacket(packet, remoteEndPoint);
        }

        /// <summary>
        /// Packets from a custom transport can be fed in here directly. A suspended client drops
        /// everything before the timestamp update, so IsConnected may start probing while it is
        /// suspended.
        /// </summary>
        public void ProcessPacket(IRTPPacket packet, IPEndPoint remoteEndPoint) {
            if (m_disposed || (!m_useTcp && !m_useUdp && m_customSend == null))
                return;

            if (m_suspended)
                return;

            m_lastReceived = ThreadManager.SyncTime;

            // autoconfigure remote endpoint
            if (m_useUdp && !m_broadcastMode) {
                // In non-broadcast UDP the sender becomes the remote endpoint in three cases:
                // auto-update is on, no remote is known yet, or an echo request arrives carrying
                // the expected remote SSRC.
                if (m_autoUpdateUdpRemoteEndPoint ||
                    m_remoteEP == null ||
                    ((m_remoteSsrc != 0) && (m_remoteSsrc == packet.SSRC) && this.testEchoRequest(packet))) {
                    m_remoteEP = remoteEndPoint;
                }
            }

            // count packet
            m_counterReceive++;

            // count lost packets
            if (packet.SSRC != m_localSsrc && packet.SequenceNumber != 0 && packet.SSRC != 0) {
                // Only forward jumps within one SSRC count as losses. After 65535, a packet
                // numbered 1 is not counted, because m_lastSeqNumber + 1 is computed as an int
                // (65536). Repeated or earlier numbers add nothing.
                if (m_lastSsrc == packet.SSRC && packet.SequenceNumber > m_lastSeqNumber + 1) {
                    m_counterLost += (packet.SequenceNumber - (m_lastSeqNumber + 1));
                }

                m_lastSeqNumber = packet.SequenceNumber;
                m_lastSsrc = packet.SSRC;
            }

            try {
                // Echo handling and callback dispatch are serialised across the UDP, TCP and
                // external callers.
                using (LockManager.Lock(m_syncReceive)) {
                    if (packet is not null) {

                        // process packet
                        if (packet.PayloadType == C_CONTENT_ECHO) {
                            // statefull connection support
                            if (!m_broadcastMode) {
                                // The requester recognises the reply only when it carries its own
                                // SSRC. Echo replies that do not carry that SSRC are ignored.
                                if (packet.SSRC == m_localSsrc) {
                                    // response to broadcast address
                                    m_echoReceived = true;
                                } else if (this.testEchoRequest(packet)) {
                                    // request from remote address - send response to its endpoint
                                    this.send(this.createEchoResponse(packet, m_remoteEP), m_remoteEP, true);
                                }
                            }
                        } else {
                            if (m_enabled && m_receiveMethod != null) {
                                try {
                                    this.m_receiveMethod(this, remoteEndPoint, packet);
                                } catch {
                                }
                            }
                        }

                    }
                }
            } catch {
            }
        }

        /// <summary>
        /// Replies carry 1 in the first byte, so they are never taken for requests. That keeps two
        /// clients from answering each other's replies without end.
        /// </summary>
        private bool testEchoRequest(IRTPPacket packet) {
            if (packet.PayloadType != C_CONTENT_ECHO)
                return false;

            // legacy request
            if ((packet.Payload?.Length ?? 0) == 0)
                return true;

            // current request type
            return packet.Payload[0] == 0;
        }

        /// <summary>
        /// Builds a 7-byte payload: the reply marker 1, four bytes for the requester's address as
        /// seen here, then its port in big-endian form. Port 40000 becomes 9C 40. With no remote
        /// endpoint, the last six bytes stay zero.
        /// </summary>
        private IRTPPacket createEchoResponse(IRTPPacket request, IPEndPoint remoteEP) {
            // explicit address
            var data = new byte[1 + 4 + 2];
            data[0] = 1;

            if (remoteEP != null) {
                ConverterBinaryBE.WriteIPAddress(data, 1, remoteEP.Address);
                ConverterBinaryBE.WriteUInt16(data, 5, (UInt16) remoteEP.Port);
            }

            return new RTPPacketOut(request) {
                // response with fake payload
                Payload = data,
            };
        }

        /// <summary>
        /// Sets all three timestamps to the same moment, so LasActivity starts at zero and
        /// IsConnected does not probe for a full dead-activity interval.
        /// </summary>
        private void resetSyncTime() {
            var now = ThreadManager.SyncTime;
            m_lastTested = now;
            m_lastSended = now;
            m_lastReceived = now;
        }

        #endregion
    }
}
