/*
 * Keeps one TCP connection to a server and carries framed commands over it in both directions.
 * Connect opens the socket with a polled timeout, starts the data queue and an asynchronous
 * header-read loop, adds the idle ping task to the scheduler and waits one second before reporting
 * Connected. Outgoing data goes through sendMessage, which encrypts, compresses and frames it.
 * Incoming packets are decoded in dataRecieved and routed: replies fill the buffers that blocked
 * senders poll, key exchange and authentication messages are consumed, and everything else is
 * queued and raised as ClientDataRecieved. Any read or ping failure ends in Disconnect and a
 * connection-changed event.
 */
namespace BelneLin.Network.Client;

using BelneLin.Network.Server;
using BelneLin.AsyncQueue;
using BelneLin.Common;
using BelneLin.Exceptions;
using GALVETIX.Lock;
using BelneLin.Network;
using BelneLin.Scheduler;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

public sealed class TcpNetworkClient : IDisposable, IAQueueItemProcessor<NetworkCommand>, INetworkClient {
  private static byte[] m_emptyPacketData = new byte[0];
  private CancellationToken m_cancellation = CancellationToken.None;
  private TcpNetworkStream? m_clientStream;
  private AsyncCallback? m_workedCallBack;
  private ICrypter m_crypter;
  private ClientStatus m_status = ClientStatus.Disconnected;
  private NetworkConnectionParam? m_connectionParams;
  private bool m_encryptData = true;
  /// <summary>
  /// Default wait for the two-argument SendMessageWithSyncAnswer.
  /// </summary>
  private TimeSpan m_waitTime = new TimeSpan(0, 0, 30);
  /// <summary>
  /// One counter hands out ids for both sync and stream requests; 0 is skipped because it marks
  /// non-reply traffic.
  /// </summary>
  private ushort m_requestId;
  /// <summary>
  /// A null value means the request is still waiting for its reply.
  /// </summary>
  private Dictionary<int, NetworkCommand?> m_syncRecieveBuffer = new Dictionary<int, NetworkCommand?>();
  private Dictionary<int, SyncList<NetworkCommand>> m_streamRecieveBuffer = new Dictionary<int, SyncList<NetworkCommand>>();
  private AQueue2<NetworkCommand> m_dataQueue;
  private SchedulerTask m_activityTask;
  /// <summary>
  /// Refreshed on every send and every received packet, so the idle ping goes out only on a quiet
  /// link.
  /// </summary>
  private DateTime m_lastActivity = DateTime.Now;
  private TimeSpan m_checkTimeout = TimeSpan.FromSeconds(10);
  private ConnectionEventHandler e_clientConnection;
  private DataRecievedEventHandler e_dataRecieved;
  private INetworkClientEventHandler e_clientStatusChanged;
  private EventHandler<CriticalErrorEventArgs> e_clientCriticalError;
  private Scheduler m_scheduler = new Scheduler();
  private AuthRequestEventHandler e_clientAuthRequest;
  private ClientAuthenticator m_auth;
  public TcpNetworkClient(ICrypter crypter) {
    m_crypter = crypter;
    // The authenticator sends through sendMessage with request id 0 and reports failures as
    // critical errors.
    m_auth = new ClientAuthenticator(this, data => sendMessage(data, 0, CommandEnum.AuthenticationData), () => m_connectionParams?.HostName ?? string.Empty,
      OnClientAuthRequest, ex => OnClientCriticalError(new CriticalErrorEventArgs("Network: authentication failed", ex)));
    // This client is the queue's processor, so queued items come back through Process.
    m_dataQueue = new AQueue2<NetworkCommand>("Tcp Network Data", true, this);
    m_activityTask = new SchedulerTask(TimeSpan.FromSeconds(1), true, checkTcpChannel);
    // The scheduler stays stopped until Connect has an open stream.
    m_scheduler.Stop();
  }
  public bool EncryptData { get => m_encryptData; set => m_encryptData = value; }
  public ClientStatus Status {
    get => m_status;
    // Raises ClientStatusChanged only when the value really changes.
    private set {
      if (m_status != value) {
        m_status = value;
        OnClientStatusChanged(new INetworkClientEventArgs(this));
      }
    }
  }
  public NetworkConnectionParam ConnectionParams => m_connectionParams;
  public TimeSpan CheckTimeout { get => m_checkTimeout; set => m_checkTimeout = value; }
  internal void Connect() {
    // Any existing link is torn down first, so Connect always starts from a fresh socket.
    if (Status != ClientStatus.Disconnected) {
      Disconnect();
    }
    Status = ClientStatus.Connecting;
    try {
      var endPoint = m_connectionParams!.GetEndPoint(false);
      var socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream,
          System.Net.Sockets.ProtocolType.Tcp);
      configureTcpSocket(socket);
      var watcher = new System.Diagnostics.Stopwatch();
      watcher.Start();
      var connectResult = socket.BeginConnect(endPoint.Address, endPoint.Port, null, null);
      try {
        // Polls every 100 ms so cancellation and NetworkConfig.TcpConnectTimeout are both checked
        // while the connect is pending. A zero timeout waits without limit; with 5 seconds the
        // loop gives up after about 50 polls.
        while (!connectResult.AsyncWaitHandle.WaitOne(100, false)) {
          m_cancellation.ThrowIfCancellationRequested();
          if (NetworkConfig.TcpConnectTimeout != TimeSpan.Zero && watcher.Elapsed >= NetworkConfig.TcpConnectTimeout) {
            throw new System.Net.Sockets.SocketException((int)SocketError.TimedOut);
          }
        }
      } finally {
        // EndConnect surfaces any connect error; an attempt still pending after a timeout or
        // cancellation has its socket closed instead.
        if (connectResult.IsCompleted) {
          socket.EndConnect(connectResult);
        } else {
          socket.Close();
        }
      }
      m_cancellation.ThrowIfCancellationRequested();
      m_clientStream = new TcpNetworkStream(socket, NetworkProtocols.RalreNex);
      m_clientStream.Disconnected += clientDisconnected;
      m_dataQueue.StartQueue();
      // Starts the first header read under the stream lock; later reads are re-armed from
      // dataRecieved.
      using (LockManager.Lock(m_clientStream)) {
        var client = new NetworkClientInfo(m_clientStream, endPoint.Address, endPoint.Port);
        transferMessages(client);
      }
      m_lastActivity = DateTime.Now;
      m_scheduler.AddTask(m_activityTask);
      m_scheduler.Start();
      watcher.Restart();
      // Waits one more second in the Connecting state, still cancellable, before the client
      // reports Connected; sends are refused during this time because sendMessage requires
      // Connected.
      while (watcher.ElapsedMilliseconds < 1000) {
        Thread.Sleep(100);
        m_cancellation.ThrowIfCancellationRequested();
      }
      Status = ClientStatus.Connected;
    } catch (Exception ex) {
      try { m_scheduler.Stop(); } catch { }
      try { m_dataQueue.StopForce(); } catch { }
      disconnectSocket();
      Status = ClientStatus.Disconnected;
      throw new NetworkException(ex.Message, ex);
    }
  }
  public void Connect(NetworkConnectionParam connectionParams) {
    m_cancellation = connectionParams.Cancellation;
    // Only host name and port are kept for rollback; the new cancellation token stays in force
    // even when the connect fails.
    var oldParams = m_connectionParams != null ? new NetworkConnectionParam(m_connectionParams.HostName, m_connectionParams.Port) : null;
    m_connectionParams = connectionParams;
    try {
      Connect();
    } catch {
      m_connectionParams = oldParams;
      throw;
    }
  }
  public void InitCryptography() {
    // Starts the key exchange: the server's RSAPKeyResponse is caught in dataRecieved and answered
    // by SendAESKey.
    sendMessage(new byte[0], 0, CommandEnum.RSAPKeyRequest);
  }
  public void Disconnect() {
    // Each teardown step is best effort, so one failing step does not stop the rest, and the
    // status always ends as Disconnected.
    Status = ClientStatus.Disconnecting;
    m_auth.Dispose();
    try {
      m_scheduler.Stop();
    } catch { }
    try {
      m_dataQueue.StopForce();
    } catch { }
    try {
      disconnectSocket();
    } catch { }
    Status = ClientStatus.Disconnected;
  }
  public IPEndPoint? GetServerAddress() {
    return m_clientStream == null ? null : (IPEndPoint)m_clientStream.InnerSocket.RemoteEndPoint;
  }
  public IPEndPoint? GetLocalAddress() {
    return m_clientStream == null ? null : (IPEndPoint)m_clientStream.InnerSocket.LocalEndPoint;
  }
  public void ClearOutputQueue() {
    // Needs an open connection, since the stream is null otherwise.
    m_clientStream!.ClearPendingData();
  }
  public void ClearInputQueue() {
    m_dataQueue.ClearPendingData();
  }
  public void SendMessage(byte[] data, CommandEnum cmd) {
    sendMessage(data, 0, cmd);
  }
  public NetworkCommand? SendMessageWithSyncAnswer(byte[] data, CommandEnum cmd) {
    return SendMessageWithSyncAnswer(data, cmd, m_waitTime);
  }
  public Task<NetworkCommand?> SendMessageWithSyncAnswerAsync(byte[] data, CommandEnum cmd, TimeSpan waitTime) {
    // Runs the blocking wait on a thread-pool thread.
    return Task.Run(() => SendMessageWithSyncAnswer(data, cmd, waitTime));
  }
  public void SetCredentials(string userName, string password) {
    m_auth.SetCredentials(userName, password);
  }
  public bool SetCredentials(AuthMethods authMethod, string credentials) {
    return m_auth.SetCredentials(authMethod, credentials);
  }
  /// <summary>
  /// Returns null when waitTime runs out, and throws if the link drops while waiting. process,
  /// when given, sees each reply: a non-zero result marks the reply as interim and waits that
  /// much longer for the next reply to the same request. Request id 0 is never handed out,
  /// because 0 marks a message that is not a reply.
  /// </summary>
  public NetworkCommand? SendMessageWithSyncAnswer(byte[] data, CommandEnum cmd, TimeSpan waitTime, Func<NetworkCommand, TimeSpan>? process = null) {
    ushort requestId = 0;
    using (LockManager.Lock(m_syncRecieveBuffer)) {
      // Advances the counter, wrapping from 65535 to 1, and takes the first id without a pending
      // entry. For example, with the counter at 65535 and id 1 free, the request gets 1.
      for (int i = 0; i < ushort.MaxValue; i++) {
        if (m_requestId == ushort.MaxValue)
          m_requestId = 1;
        else
          m_requestId++;
        if (!m_syncRecieveBuffer.ContainsKey(m_requestId)) {
          requestId = m_requestId;
          m_syncRecieveBuffer.Add(requestId, null);
          break;
        }
      }
      // With all 65535 ids busy, every pending wait is dropped and id 1 is reused; the dropped
      // waiters then see no entry and end with null at their timeout.
      if (requestId == 0) {
        m_requestId = 1;
        requestId = m_requestId;
        m_syncRecieveBuffer.Clear();
        m_syncRecieveBuffer.Add(requestId, null);
      }
    }
    NetworkCommand? result = null;
    try {
      sendMessage(data, requestId, cmd);
      m_cancellation.ThrowIfCancellationRequested();
      var watcher = new System.Diagnostics.Stopwatch();
      watcher.Start();
      // Polls every 50 ms and aborts at once if the status leaves Connected.
      while (watcher.Elapsed < waitTime) {
        if (m_status != ClientStatus.Connected) {
          throw new System.Net.Sockets.SocketException((int)SocketError.ConnectionAborted);
        }
        using (LockManager.Lock(m_syncRecieveBuffer)) {
          if (m_syncRecieveBuffer.TryGetValue(requestId, out result) && result != null) {
            var extension = process?.Invoke(result) ?? TimeSpan.Zero;
            if (extension <= TimeSpan.Zero) {
              break;
            }
            m_syncRecieveBuffer[requestId] = null;
            // The deadline is moved relative to now: a reply processed at 2 s that asks for 5 s
            // more gives a new limit of 7 s, and the slot is cleared so the next reply can land.
            waitTime = watcher.Elapsed + extension;
          }
        }
        Thread.Sleep(50);
        m_cancellation.ThrowIfCancellationRequested();
      }
    } finally {
      using (LockManager.Lock(m_syncRecieveBuffer)) {
        // Removing the slot means replies arriving later find no entry and are dropped in
        // dataRecieved.
        m_syncRecieveBuffer.Remove(requestId);
      }
    }
    return result;
  }
  /// <summary>
  /// Replies are handed to process in arrival order until it returns false. Each handled reply
  /// restarts the timer, so waitTime limits the gap between replies, and a gap that runs out throws
  /// TimeoutException.
  /// </summary>
  public void SendMessageWithStreamAnswer(byte[] data, CommandEnum cmd, TimeSpan waitTime, Func<NetworkCommand, bool> process) {
    ushort requestId = 0;
    var result = new SyncList<NetworkCommand>();
    using (LockManager.Lock(m_syncRecieveBuffer))
    using (LockManager.Lock(m_streamRecieveBuffer)) {
      // This uses the same m_requestId counter as the sync requests, so their lock guards it
      // here too.
      for (int i = 0; i < ushort.MaxValue; i++) {
        if (m_requestId == ushort.MaxValue)
          m_requestId = 1;
        else
          m_requestId++;
        if (!m_streamRecieveBuffer.ContainsKey(m_requestId)) {
          requestId = m_requestId;
          m_streamRecieveBuffer.Add(requestId, result);
          break;
        }
      }
      if (requestId == 0) {
        m_requestId = 1;
        requestId = m_requestId;
        m_streamRecieveBuffer.Clear();
        m_streamRecieveBuffer.Add(requestId, result);
      }
    }
    try {
      sendMessage(data, requestId, cmd);
      m_cancellation.ThrowIfCancellationRequested();
      var watcher = new System.Diagnostics.Stopwatch();
      watcher.Start();
      while (watcher.Elapsed < waitTime) {
        if (m_status != ClientStatus.Connected) {
          throw new System.Net.Sockets.SocketException((int)SocketError.ConnectionAborted);
        }
        if (result.Count > 0) {
          if (!process(result[0])) {
            return;
          }
          result.RemoveAt(0);
          watcher.Restart();
        } else {
          Thread.Sleep(50);
        }
        m_cancellation.ThrowIfCancellationRequested();
      }
      throw new TimeoutException();
    } finally {
      using (LockManager.Lock(m_streamRecieveBuffer)) {
        m_streamRecieveBuffer.Remove(requestId);
      }
    }
  }
  private void configureTcpSocket(System.Net.Sockets.Socket socket) {
    // Failures to set the socket options are ignored; the buffer sizes come from NetworkConfig.
    try {
      socket.SetSocketOption(System.Net.Sockets.SocketOptionLevel.Socket, System.Net.Sockets.SocketOptionName.KeepAlive, true);
    } catch { }
    try {
      socket.SetSocketOption(System.Net.Sockets.SocketOptionLevel.Socket, System.Net.Sockets.SocketOptionName.Debug, true);
    } catch { }
    socket.ReceiveBufferSize = NetworkConfig.TcpReceiveBufferSize;
    socket.SendBufferSize = NetworkConfig.TcpSendBufferSize;
  }
  private void sendMessage(byte[] data, ushort requestId, CommandEnum cmd) {
    if (Status != ClientStatus.Connected) {
      throw new NetworkException("Cannot send message, client is not connected");
    }
    // Plain sending applies to system-flag commands and the three key-exchange commands whatever
    // EncryptData says.
    var encryptData = m_encryptData && (cmd & CommandEnum.SystemFlag) == 0 && cmd != CommandEnum.AESKey &&
      cmd != CommandEnum.RSAPKeyRequest && cmd != CommandEnum.RSAPKeyResponse;
    if (encryptData) {
      data = m_crypter.Encrypt(data);
    }
    bool compressed = false;
    // Encrypts first and then compresses payloads of 1024 bytes or more, so a 2000-byte payload
    // goes out compressed and a 500-byte one as is; the receiver undoes this in reverse order.
    if (data.Length >= 1024) {
      data = NetworkCommand.Compress(data);
      compressed = true;
    }
    // The header records the final length and both flags, so the reader knows how many bytes
    // follow and how to decode them.
    var header = NetworkCommand.GetPacketHeaderTcp(data.Length, requestId, cmd, encryptData, compressed);
    try {
      using (LockManager.Lock(m_clientStream!)) {
        m_lastActivity = DateTime.Now;
        // The posting call depends on the command kind: Ping, voice and all others each use a
        // different one.
        if (cmd == CommandEnum.Ping) {
          m_clientStream!.PostMessageForce(header, data);
        } else if ((cmd & CommandEnum.Voice) != 0) {
          m_clientStream!.PostMessageFast(header, data);
        } else {
          m_clientStream!.PostMessage(header, data);
        }
      }
    } catch (Exception ex) {
      // Ping failures propagate unwrapped; all others become NetworkException.
      if (cmd == CommandEnum.Ping) {
        throw;
      }
      throw new NetworkException(ex.Message, ex);
    }
  }
  private void transferMessages(NetworkClientInfo packet) {
    // The callback delegate is created once and reused for every BeginRead.
    if (m_workedCallBack == null) {
      m_workedCallBack = dataRecieved;
    }
    packet.TcpStream!.InnerStream.BeginRead(packet.HeaderBuffer!, 0, packet.HeaderBuffer!.Length, m_workedCallBack, packet);
  }
  /// <summary>
  /// Handles one packet and then re-arms the read, so packets are processed one at a time in
  /// arrival order.
  /// </summary>
  private void dataRecieved(IAsyncResult data) {
    NetworkClientInfo? packet = null;
    try {
      packet = data.AsyncState as NetworkClientInfo;
      if (packet == null)
        throw new NetworkException("Network: Invalid packet state");
    } catch (Exception ex) {
      OnClientCriticalError(new CriticalErrorEventArgs("Network error.", ex));
    }
    if (packet != null) {
      int clientId = packet.ClientID;
      try {
        if (Status == ClientStatus.Connected || Status == ClientStatus.Connecting) {
          m_lastActivity = DateTime.Now;
          var bytes = packet.TcpStream!.InnerStream.EndRead(data);
          // A read of zero bytes means the remote end closed or has nothing to send; that case is
          // handled further down.
          if (bytes > 0) {
            // The header may arrive in pieces, so the rest is read synchronously until the buffer
            // is full.
            while (bytes != packet.HeaderBuffer!.Length) {
              var read = packet.TcpStream.InnerStream.Read(packet.HeaderBuffer, bytes, packet.HeaderBuffer.Length - bytes);
              if (read <= 0) {
                throw new EndOfStreamException("Network: Connection closed while reading packet header");
              }
              bytes += read;
            }
            NetworkCommand? cmd = null;
            if (bytes == packet.HeaderBuffer.Length) {
              cmd = new NetworkCommand(packet.HeaderBuffer, packet.ClientID);
              if (cmd.DataLenght > 0) {
                int recieved = 0;
                // Reads the payload in a loop for the same reason; a closed stream midway throws.
                while (recieved != cmd.DataLenght) {
                  var read = packet.TcpStream.InnerStream.Read(cmd.Data!, recieved, cmd.DataLenght - recieved);
                  if (read <= 0) {
                    throw new EndOfStreamException("Network: Connection closed while reading packet data");
                  }
                  recieved += read;
                }
              }
            }
            if (cmd!.IsCompressed) {
              cmd.Decompress();
            }
            if (cmd.IsEncryped) {
              cmd.Decrypt(m_crypter);
            }
            // Pings only refresh the activity time and are not passed on.
            if (cmd != null && cmd.Command != CommandEnum.Ping) {
              // A reply fills whichever buffer holds its id; replies whose waiter has already left
              // are discarded.
              if (cmd.RequestID > 0) {
                using (LockManager.Lock(m_syncRecieveBuffer)) {
                  if (m_syncRecieveBuffer.ContainsKey(cmd.RequestID)) {
                    m_syncRecieveBuffer[cmd.RequestID] = cmd;
                  }
                }
                using (LockManager.Lock(m_streamRecieveBuffer)) {
                  if (m_streamRecieveBuffer.ContainsKey(cmd.RequestID)) {
                    m_streamRecieveBuffer[cmd.RequestID].Add(cmd);
                  }
                }
              } else {
                // Non-reply messages go to the key exchange or the authenticator first; only those
                // left unconsumed reach the queue.
                if (cmd.Command == CommandEnum.RSAPKeyResponse) {
                  SendAESKey(cmd);
                } else if (!m_auth.Process(cmd)) {
                  Enqueue(cmd);
                }
              }
            }
            if (!packet.TcpStream!.IsDisposed) {
              packet.TcpStream.InnerStream.BeginRead(packet.HeaderBuffer, 0, packet.HeaderBuffer.Length, m_workedCallBack!, packet);
            }
          } else {
            // Probes the link with a ping; reading resumes only if the probe succeeds. A
            // WouldBlock socket error keeps reading, while any other socket error, found directly
            // or among inner exceptions, stops the loop.
            bool ret = true;
            try {
              if (!packet.TcpStream!.IsDisposed && (packet.TcpStream.CanWrite)) {
                ret = checkTcpChannel(false, packet);
              } else {
                ret = false;
              }
            } catch (Exception ex) {
              var sockEx = ex as SocketException;
              if (sockEx == null) {
                var checkEx = ex.InnerException;
                while (sockEx == null && checkEx != null) {
                  if (checkEx is SocketException)
                    sockEx = checkEx as SocketException;
                  else
                    checkEx = checkEx.InnerException;
                }
              }
              if (sockEx != null && sockEx.ErrorCode != (int)SocketError.WouldBlock)
                ret = false;
            }
            if (ret == true) {
              packet.TcpStream.InnerStream.BeginRead(packet.HeaderBuffer, 0, packet.HeaderBuffer.Length, m_workedCallBack!, packet);
            }
          }
        }
      } catch (Exception ex) {
        // A client still marked Connected is disconnected and listeners get the error message with
        // the client id.
        OnClientCriticalError(new CriticalErrorEventArgs("Network error.", ex));
        if (Status == ClientStatus.Connected) {
          var e = new ConnectionEventArgs(clientId, m_connectionParams!.HostName, m_connectionParams.Port, ClientStatus.Disconnected,
          ex.Message);
          Disconnect();
          OnClientConnectionChanged(e);
        }
      }
    }
  }
  private void checkTcpChannel() {
    checkTcpChannel(true, null);
  }
  /// <summary>
  /// With checkInterval set, a ping goes out only after an idle gap: with a 10-second CheckTimeout
  /// and the last activity 12 seconds ago, it pings; after 4 seconds, it does nothing.
  /// </summary>
  private bool checkTcpChannel(bool checkInterval, NetworkClientInfo? packet) {
    if (!checkInterval || (DateTime.Now - m_lastActivity) >= m_checkTimeout) {
      try {
        sendMessage(NetworkCommand.EmptyData, 0, CommandEnum.Ping);
      } catch (Exception ex) {
        // Digs through inner exceptions for a SocketException so the event carries the socket
        // error message.
        while (!(ex is SocketException) && ex.InnerException != null) {
          ex = ex.InnerException;
        }
        ConnectionEventArgs? connectionEvent = null;
        // Scheduler checks report client id 0 with the configured host; read-loop checks report
        // the packet's own id and address.
        if (packet == null)
          connectionEvent = new ConnectionEventArgs(0, m_connectionParams!.HostName, m_connectionParams.Port, ClientStatus.Disconnected, ex.Message);
        else
          connectionEvent = new ConnectionEventArgs(packet.ClientID, packet.Address!.ToString(), packet.Port, ClientStatus.Disconnected, ex.Message);
        Disconnect();
        OnClientConnectionChanged(connectionEvent);
        // Returning false tells the read loop not to re-arm.
        return false;
      }
    }
    return true;
  }
  private void disconnectSocket() {
    if (m_clientStream == null)
      return;
    try {
      // Disposes under the stream lock so an in-progress send finishes first; the field is cleared
      // even if disposal throws.
      using (LockManager.Lock(m_clientStream)) {
        m_clientStream.Dispose();
      }
    } catch { }
    m_clientStream = null;
  }
  private void SendAESKey(NetworkCommand cmd) {
    // The crypter turns the server's public key data into the message sent back as AESKey, which
    // goes out unencrypted.
    var data = m_crypter.AddServer(cmd.Data!);
    sendMessage(data, 0, CommandEnum.AESKey);
  }
  /// <summary>
  /// Raised by the stream when the link drops; it leads to a full teardown and a connection-changed
  /// event with id 0.
  /// </summary>
  private void clientDisconnected(object? sender, EventArgs e) {
    Disconnect();
    OnClientConnectionChanged(new ConnectionEventArgs(0, m_connectionParams!.HostName, m_connectionParams.Port,
      ClientStatus.Disconnected));
  }
  public event ConnectionEventHandler ClientConnectionChanged {
    add { e_clientConnection += value; }
    remove { e_clientConnection -= value; }
  }
  /// <summary>
  /// Handler exceptions in this and the other raisers below are reported as critical errors instead
  /// of reaching the network thread.
  /// </summary>
  private void OnClientConnectionChanged(ConnectionEventArgs args) {
    if (e_clientConnection != null) {
      try {
        e_clientConnection(this, args);
      } catch (Exception ex) {
        OnClientCriticalError(new CriticalErrorEventArgs("Network: Unhandled exception in ClientConnectionChanged handler", ex));
      }
    }
  }
  public void Enqueue(NetworkCommand item) {
    // Voice commands use the forcing enqueue; all others use the normal one.
    if ((item.Command & CommandEnum.Voice) == CommandEnum.Voice) {
      m_dataQueue.EnqueueItemForce(item);
    } else {
      m_dataQueue.EnqueueItem(item);
    }
  }
  /// <summary>
  /// Called by the data queue for each item, raising ClientDataRecieved.
  /// </summary>
  public void Process(NetworkCommand item) {
    OnClientDataRecieved(new DataRecievedEventArgs(item));
  }
  public event DataRecievedEventHandler ClientDataRecieved {
    add { e_dataRecieved += value; }
    remove { e_dataRecieved -= value; }
  }
  private void OnClientDataRecieved(DataRecievedEventArgs args) {
    if (e_dataRecieved != null) {
      try {
        e_dataRecieved(this, args);
      } catch (Exception ex) {
        OnClientCriticalError(new CriticalErrorEventArgs("Network: Unhandled exception in ClientDataRecieved handler", ex));
      }
    }
  }
  public event INetworkClientEventHandler ClientStatusChanged {
    add { e_clientStatusChanged += value; }
    remove { e_clientStatusChanged -= value; }
  }
  private void OnClientStatusChanged(INetworkClientEventArgs args) {
    if (e_clientStatusChanged != null) {
      try {
        e_clientStatusChanged(this, args);
      } catch (Exception ex) {
        OnClientCriticalError(new CriticalErrorEventArgs("Network: Unhandled exception in ClientStatusChanged handler", ex));
      }
    }
  }
  public event AuthRequestEventHandler ClientAuthRequest {
    add { e_clientAuthRequest += value; }
    remove { e_clientAuthRequest -= value; }
  }
  private void OnClientAuthRequest(AuthRequestEventArgs args) {
    try {
      e_clientAuthRequest?.Invoke(this, args);
    } catch (Exception ex) {
      OnClientCriticalError(new CriticalErrorEventArgs("Network: Unhandled exception in ClientAuthRequest handler", ex));
    }
  }
  public event EventHandler<CriticalErrorEventArgs> ClientCriticalError {
    add { e_clientCriticalError += value; }
    remove { e_clientCriticalError -= value; }
  }
  private void OnClientCriticalError(CriticalErrorEventArgs args) {
    if (e_clientCriticalError != null) {
      try {
        e_clientCriticalError(this, args);
      } catch { }
    }
  }
  private bool m_disposed;
  public void Dispose() {
    // Marks the client disposed before tearing the connection down.
    m_disposed = true;
    Disconnect();
  }
  public bool IsDisposed => m_disposed;
}
