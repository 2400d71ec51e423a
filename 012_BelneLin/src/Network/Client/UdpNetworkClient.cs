using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.IO;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.AsyncQueue;
using BelneLin.Scheduler;
using BelneLin.Exceptions;
using BelneLin.Network.Server;

namespace BelneLin.Network.Client
{
	/// <summary>
	/// Implements network client using UDP protocol
	/// </summary>
	public sealed class UdpNetworkClient : IDisposable, BelneLin.AsyncQueue.IAQueueItemProcessor<NetworkCommand>, INetworkClient
	{
		#region Fields and constructor

		/// <summary>
		/// Maximum UDP packet payload size
		/// </summary>
		private const int C_BLOCK_SIZE = 16000;

		private NetworkClientInfo m_clientInfo;
		private ICrypter m_crypter;
		private NetworkConnectionParam m_connectionParams;
		private ushort m_requestId;
		private AQueue2<NetworkCommand> m_dataQueue;
		private SchedulerTask m_activityTask;
		private int m_lastMessageId;
		private static byte[] m_emptyPacketData = new byte[] {};

		/// <summary>
		/// Creates new instace of UdpNetworkClient
		/// </summary>
		/// <param name="crypter"><see cref="ICrypter"/> instance</param>
		public UdpNetworkClient(ICrypter crypter)
		{
			m_crypter = crypter;
			m_auth = new ClientAuthenticator(this, data => sendMessage(data, 0, CommandEnum.AuthenticationData), () => m_connectionParams?.HostName ?? string.Empty,
				args => ClientAuthRequest?.Invoke(this, args), ex => OnClientCriticalError(new CriticalErrorEventArgs("Network: authentication failed", ex)));
			m_dataQueue = new AQueue2<NetworkCommand>(@"Udp Network Data", true, this);
			m_activityTask = new SchedulerTask(TimeSpan.FromSeconds(1), true, checkUdpChannel);
			m_scheduler.Stop();
		}

		#endregion
		#region Client methods

		/// <summary>
		/// Gets/sets whether data should be encrypted or not
		/// </summary>
		public bool EncryptData
		{
			get { return m_encryptData; }
			set { m_encryptData = value; }
		}
		private bool m_encryptData = true;

		/// <summary>
		/// Current client connection status
		/// </summary>
		public ClientStatus Status
		{
			get { return m_status; }
			private set
			{
				if (m_status != value)
				{
					m_status = value;
					OnClientStatusChanged(new INetworkClientEventArgs(this));
				}
			}
		}
		private ClientStatus m_status = ClientStatus.Disconnected;

		/// <summary>
		/// Gets network connection params
		/// </summary>
		public NetworkConnectionParam ConnectionParams
		{
			get { return m_connectionParams; }
		}

		/// <summary>
		/// Gets/sets period after which empty packet should be send to ensure that client-server connection is alive
		/// </summary>
		public TimeSpan CheckTimeout
		{
			get { return m_checkTimeout; }
			set { m_checkTimeout = value; }
		}

		/// <summary>
		/// Connects client to server
		/// </summary>
		internal void Connect()
		{
			if (Status != ClientStatus.Disconnected)
				Disconnect();

			Status = ClientStatus.Connecting;

			try
			{
				IPEndPoint serverAddress = m_connectionParams.GetEndPoint(false);
				IPEndPoint anyEndpoint = new IPEndPoint(IPAddress.Any, 0);
				UdpClient clientSocket = new UdpClient();
				try
				{
					configureUdpSocket(clientSocket);

					clientSocket.Client.Bind(anyEndpoint);

					bool connected = false;
					ushort serverPort = 0;

					clientSocket.BeginReceive(new AsyncCallback(delegate(IAsyncResult ar)
					{
						try
						{
							IPEndPoint ep = new IPEndPoint(serverAddress.Address, serverAddress.Port);
							byte[] arr = clientSocket.EndReceive(ar, ref ep);
							if (arr.Length >= 10)
							{
								NetworkCommand cmd = new NetworkCommand(arr, 0);
								if (cmd.Command == CommandEnum.ConnectResponse)
								{
									serverPort = ConverterBinaryLE.ReadUInt16(cmd.Data, 0);
									connected = true;
								}
							}
						}
						catch { }
					}), null);

					System.Diagnostics.Stopwatch startWait = new System.Diagnostics.Stopwatch();
					for (int attempt = 0; attempt < 3 && !connected; attempt++)
					{
						clientSocket.Send(NetworkCommand.GetPacketHeaderUdp(0, 0, CommandEnum.ConnectRequest, false, false), 10, serverAddress);
	
						startWait.Restart();
						while (!connected && startWait.ElapsedMilliseconds < 1000)
						{
							System.Threading.Thread.Sleep(2);
							m_cancellation.ThrowIfCancellationRequested();
						}
						m_cancellation.ThrowIfCancellationRequested();
					}

					if (!connected)
						throw new SocketException(10060);

					IPEndPoint realServerAddress = new IPEndPoint(serverAddress.Address, serverPort);
					UdpNetworkStream stream = new UdpNetworkStream(clientSocket, realServerAddress);
					stream.Disconnected += new EventHandler(clientDisconnected);
					m_clientInfo = new NetworkClientInfo(stream, serverAddress.Address, serverAddress.Port);
				}
				catch
				{
					try { clientSocket.Client.Dispose(); }
					catch { }

					throw;
				}

				m_dataQueue.StartQueue();
				m_clientInfo.UdpStream.Client.BeginReceive(new AsyncCallback(dataRecieved), m_clientInfo);
				m_scheduler.AddTask(m_activityTask);
				m_scheduler.Start();
				Status = ClientStatus.Connected;
			}
			catch (Exception ex)
			{
				disconnectSocket();

				Status = ClientStatus.Disconnected;
				throw new NetworkException(ex.Message, ex);
			}
		}

		/// <summary>
		/// Connects client to server
		/// </summary>
		/// <param name="connectionParams">Parameters used to connect to server</param>
		public void Connect(NetworkConnectionParam connectionParams)
		{
			m_cancellation = connectionParams.Cancellation;
			NetworkConnectionParam prev = m_connectionParams != null ? new NetworkConnectionParam(m_connectionParams.HostName, m_connectionParams.Port) : null;
			m_connectionParams = connectionParams;
			try
			{
				Connect();
			}
			catch
			{
				m_connectionParams = prev;
				throw;
			}
		}

		/// <summary>
		/// Disconnects from server
		/// </summary>
		public void Disconnect()
		{
			if (Status == ClientStatus.Connected)
			{
				Status = ClientStatus.Disconnecting;
				m_auth.Dispose();
				m_scheduler.Stop();

				m_dataQueue.StopForce();
				disconnectSocket();

				Status = ClientStatus.Disconnected;
			}
		}

		/// <summary>
		/// Gets IP address of connected server
		/// </summary>
		/// <returns>IP adress if connected, otherwise null</returns>
		public IPEndPoint GetServerAddress()
		{
			if (m_clientInfo == null)
				return null;
			return new IPEndPoint(m_clientInfo.Address, m_clientInfo.Port);
		}

		/// <summary>
		/// Gets local IP address, visible from server when connected
		/// </summary>
		/// <returns>Null if there is no active connection, otherwise local IP adress, used for network connection</returns>
		public IPEndPoint GetLocalAddress()
		{
			if (m_clientInfo == null)
				return null;
			return (IPEndPoint)m_clientInfo.UdpStream.Client.Client.LocalEndPoint;
		}

		/// <summary>
		/// Clears current messages on the outgoing queue
		/// </summary>
		public void ClearOutputQueue()
		{
			m_clientInfo.UdpStream.ClearPendingData();
		}

		/// <summary>
		/// Clears current messages on the input queue
		/// </summary>
		public void ClearInputQueue()
		{
			m_dataQueue.ClearPendingData();
		}

		/// <summary>
		/// Sends message to server
		/// </summary>
		/// <param name="data">Command packet data</param>
		/// <param name="cmd">Command to send</param>
		public void SendMessage(byte[] data, CommandEnum cmd)
		{
			sendMessage(data, 0, cmd);
		}

		/// <summary>
		/// Sends message to server and wait for synchronous reply
		/// </summary>
		/// <param name="data">Command packet data</param>
		/// <param name="cmd">Command to send</param>
		/// <returns>Reply command</returns>
		public NetworkCommand SendMessageWithSyncAnswer(byte[] data, CommandEnum cmd)
		{
			return SendMessageWithSyncAnswer(data, cmd, m_waitTime);
		}

		/// <summary>
		/// Sends message and wait for synchronous answer
		/// </summary>
		/// <param name="data">Command packet data</param>
		/// <param name="cmd">Command to send</param>
		/// <param name="waitTime">Maximum wait time, valid values between 1 second and 1 hour</param>
		/// <param name="process">Sees each reply; a non-zero result marks it as interim and waits that much longer for the next reply</param>
		/// <returns>Reply command</returns>
		public NetworkCommand SendMessageWithSyncAnswer(byte[] data, CommandEnum cmd, TimeSpan waitTime, Func<NetworkCommand, TimeSpan> process = null)
		{
			ushort requestId = 0;
			using (LockManager.Lock(m_syncRecieveBuffer))
			{
				for (int i = 0; i < ushort.MaxValue; i++)
				{
					if (m_requestId == ushort.MaxValue)
						m_requestId = 1;
					else
						m_requestId++;

					if (!m_syncRecieveBuffer.ContainsKey(m_requestId))
					{
						requestId = m_requestId;
						m_syncRecieveBuffer.Add(requestId, null);
						break;
					}
				}

				// If this point reached - no free item id's, clear storage and use first item id
				if (requestId == 0)
				{
					m_requestId = 1;
					requestId = m_requestId;
					m_syncRecieveBuffer.Clear();
					m_syncRecieveBuffer.Add(requestId, null);
				}
			}

			// At this point requestID is ours for sure

			NetworkCommand cmdAnswer = null;
			try
			{
				sendMessage(data, requestId, cmd);
				m_cancellation.ThrowIfCancellationRequested();

				System.Diagnostics.Stopwatch t = new System.Diagnostics.Stopwatch();
				t.Start();
				while (t.Elapsed < waitTime)
				{
					if (m_status != ClientStatus.Connected)
						throw new SocketException(10053);

					using (LockManager.Lock(m_syncRecieveBuffer))
					{
						if (m_syncRecieveBuffer.TryGetValue(requestId, out cmdAnswer))
						{
							if (cmdAnswer != null)
							{
								TimeSpan extension = process?.Invoke(cmdAnswer) ?? TimeSpan.Zero;
								if (extension <= TimeSpan.Zero)
									break;
								m_syncRecieveBuffer[requestId] = null;
								waitTime = t.Elapsed + extension;
							}
						}
					}

					System.Threading.Thread.Sleep(50);
					m_cancellation.ThrowIfCancellationRequested();
				}
			}
			finally
			{
				using (LockManager.Lock(m_syncRecieveBuffer))
				{
					m_syncRecieveBuffer.Remove(requestId);
				}
			}

			return cmdAnswer;
		}

		/// <summary>
		/// Sends message to server and wait for stream answer
		/// </summary>
		/// <param name="data">Command packet data</param>
		/// <param name="cmd">Command to send</param>
		/// <param name="waitTime">Maximum wait time, valid values between 1 second and 1 hour</param>
		/// <param name="process">Method that will be called when process next portion of answer</param>
		public void SendMessageWithStreamAnswer(byte[] data, CommandEnum cmd, TimeSpan waitTime, Func<NetworkCommand, bool> process)
		{
			ushort requestId = 0;
			SyncList<NetworkCommand> syncCmds = new SyncList<NetworkCommand>();
			// m_requestId is shared with the sync requests, so their lock guards it here too.
			using (LockManager.Lock(m_syncRecieveBuffer))
			using (LockManager.Lock(m_streamRecieveBuffer))
			{
				for (int i = 0; i < ushort.MaxValue; i++)
				{
					if (m_requestId == ushort.MaxValue)
						m_requestId = 1;
					else
						m_requestId++;

					if (!m_streamRecieveBuffer.ContainsKey(m_requestId))
					{
						requestId = m_requestId;
						m_streamRecieveBuffer.Add(requestId, syncCmds);
						break;
					}
				}

				// If this point reached - no free item id's, clear storage and use first item id
				if (requestId == 0)
				{
					m_requestId = 1;
					requestId = m_requestId;
					m_streamRecieveBuffer.Clear();
					m_streamRecieveBuffer.Add(requestId, syncCmds);
				}
			}

			try
			{
				sendMessage(data, requestId, cmd);
				m_cancellation.ThrowIfCancellationRequested();
				System.Diagnostics.Stopwatch t = new System.Diagnostics.Stopwatch();
				t.Start();
				while (t.Elapsed < waitTime)
				{
					if (m_status != ClientStatus.Connected)
						throw new SocketException(10053);

					if (syncCmds.Count > 0)
					{
						if (!process(syncCmds[0]))
							return;
						syncCmds.RemoveAt(0);
						t.Restart();
					}
					else
					{
						System.Threading.Thread.Sleep(50);
					}
					m_cancellation.ThrowIfCancellationRequested();
				}
				throw new TimeoutException();
			}
			finally
			{
				using (LockManager.Lock(m_streamRecieveBuffer))
				{
					m_streamRecieveBuffer.Remove(requestId);
				}
			}
		}

		/// <summary>
		/// Configures UDP socket settings
		/// </summary>
		/// <param name="client">Socket to configure</param>
		private void configureUdpSocket(UdpClient client)
		{
			client.Client.ReceiveBufferSize = NetworkConfig.UdpReceiveBufferSize;
			client.Client.SendBufferSize = NetworkConfig.UdpSendBufferSize;

			try
			{
				client.DontFragment = false;
			}
			catch
			{
				// Is not supported by some platforms, just ignore it
			}
		}

		/// <summary>
		/// Sends message to server
		/// </summary>
		/// <param name="data">Command packet data</param>
		/// <param name="requestId">Request identifier</param>
		/// <param name="cmd">Command to send</param>
		private void sendMessage(byte[] data, ushort requestId, CommandEnum cmd)
		{
			if (Status == ClientStatus.Connected)
			{
				bool isEncrypted = m_encryptData && ((cmd & CommandEnum.SystemFlag) == 0);
				if (isEncrypted)
					data = m_crypter.Encrypt(data, null);

				bool isCompressed = false;
				if (data.Length >= 1024)
				{
					data = NetworkCommand.Compress(data);
					isCompressed = true;
				}

				int msgId = nextMessageId();

				if (data.Length <= C_BLOCK_SIZE)
				{
					byte[] hdr = NetworkCommand.GetPacketHeaderUdp(msgId, requestId, cmd, isEncrypted, isCompressed);
					try
					{
						if (cmd == CommandEnum.Ping)
							m_clientInfo.UdpStream.PostMessageForce(msgId, new byte[][] { hdr, data });
						else if ((cmd & CommandEnum.Voice) != 0)
							m_clientInfo.UdpStream.PostMessageFast(msgId, new byte[][] { hdr, data });
						else
							m_clientInfo.UdpStream.PostMessage(msgId, new byte[][] { hdr, data });
					}
					catch (Exception ex)
					{
						if (cmd == CommandEnum.Ping)
							throw;
						throw new NetworkException(ex.Message, ex);
					}
				}
				else
				{
					int offset = 0, I = 0;
					while (offset < data.Length)
					{
						int todo = Math.Min(C_BLOCK_SIZE, data.Length - offset);
						byte[] todoData = new byte[todo];
						Buffer.BlockCopy(data, offset, todoData, 0, todoData.Length);
						offset += todo;

						int curId = msgId;
						if (offset == todo)
							curId |= 0x10000000;
						else if (offset < data.Length)
							curId |= (I % 2 == 0) ? 0x20000000 : 0x30000000;
						else
							curId |= 0x40000000;
						I++;

						byte[] curhdr = NetworkCommand.GetPacketHeaderUdp(curId, requestId, cmd, isEncrypted, isCompressed);

						if (m_clientInfo.UdpStream.CanWrite)
							m_clientInfo.UdpStream.PostMessage(curId, new byte[][] { curhdr, todoData });
					}
				}
			}
			else
				throw new NetworkException("Cannot send message, client is not connected");
		}

		/// <summary>
		/// Gets next messge ID
		/// </summary>
		/// <returns>Next message id</returns>
		private int nextMessageId()
		{
			using (LockManager.Lock(m_syncMessageId))
			{
				if (m_lastMessageId == 0xFFFFFFF)
					m_lastMessageId = 1;
				else
					m_lastMessageId++;

				return m_lastMessageId;
			}
		}

		/// <summary>
		/// Data recieve event handler
		/// </summary>
		/// <param name="data">Async operation result</param>
		private void dataRecieved(IAsyncResult data)
		{
			NetworkClientInfo client = null;
			int clientID;
			try
			{
				client = data.AsyncState as NetworkClientInfo;
				if (client == null)
					throw new NetworkException("Network: Invalid client state");
			}
			catch (Exception ex)
			{
				OnClientCriticalError(new CriticalErrorEventArgs("Network error.", ex));
			}
			clientID = client.ClientID;
						
			try
			{
				if (Status == ClientStatus.Connected)
				{
					IPEndPoint ep = new IPEndPoint(client.Address, client.Port);

					byte[] arr;
					try
					{
						arr = client.UdpStream.Client.EndReceive(data, ref ep);
					}
					finally
					{
						client.UdpStream.Client.BeginReceive(new AsyncCallback(dataRecieved), client);
					}

					if (arr != null)
					{
						if (arr.Length >= 10)
						{
							client.LastActivity = ThreadManager.SyncTime;

							NetworkCommand cmd = new NetworkCommand(arr, client.ClientID);
							// A message sent in parts is compressed and encrypted as a whole, so
							// its parts are joined first (see below).
							bool whole = (cmd.MessageId & 0x70000000) == 0;
							if (whole && cmd.IsCompressed)
								cmd.Decompress();
							if (whole && cmd.IsEncryped)
								cmd.Decrypt(m_crypter);

							if (cmd.Command == CommandEnum.DeliveryAck)
								client.UdpStream.DeliveryAck(cmd.MessageId);
							else if (cmd.MessageId > 0)
							{
								byte[] hdr = NetworkCommand.GetPacketHeaderUdp(cmd.MessageId, 0, CommandEnum.DeliveryAck, false, false);
								client.UdpStream.PostMessageForce(0, new byte[][] { hdr, NetworkCommand.EmptyData });
								if (client.LastMessageId == cmd.MessageId)
									return;
								client.LastMessageId = cmd.MessageId;
							}

							if ((cmd.Command & CommandEnum.SystemFlag) == 0)
							{
								if ((cmd.MessageId & 0xF0000000) == 0x00000000)
									processCommand(cmd);
								else if ((cmd.MessageId & 0xF0000000) == 0x10000000)
								{
									client.ReceiveId = cmd.MessageId & 0x0FFFFFFF;
									client.ReceiveBuffer = new MemoryStream();
									client.ReceiveBuffer.Write(cmd.Data, 0, cmd.Data.Length);
								}
								else if ((cmd.MessageId & 0xF0000000) == 0x20000000 || (cmd.MessageId & 0xF0000000) == 0x30000000)
								{
									if (client.ReceiveId == (cmd.MessageId & 0x0FFFFFFF) && client.ReceiveBuffer != null)
									{
										client.ReceiveBuffer.Write(cmd.Data, 0, cmd.Data.Length);
									}
									else
									{
										client.ReceiveId = 0;
										client.ReceiveBuffer = null;
									}
								}
								else if ((cmd.MessageId & 0xF0000000) == 0x40000000)
								{
									bool success = false;
									if (client.ReceiveId == (cmd.MessageId & 0x0FFFFFFF) && client.ReceiveBuffer != null)
									{
										client.ReceiveBuffer.Write(cmd.Data, 0, cmd.Data.Length);
										cmd.Data = client.ReceiveBuffer.ToArray();
										cmd.Decompress();
										cmd.Decrypt(m_crypter);
										success = true;
									}
									client.ReceiveId = 0;
									client.ReceiveBuffer = null;
									if (success)
										processCommand(cmd);
								}
							}
							else
								m_auth.Process(cmd);
						}
					}
				}
			}
			catch (Exception ex)
			{
				OnClientCriticalError(new CriticalErrorEventArgs("Network error.", ex));

				if (Status == ClientStatus.Connected)
				{
					ConnectionEventArgs args = new ConnectionEventArgs(clientID, m_connectionParams.HostName, m_connectionParams.Port, ClientStatus.Disconnected, ex.Message);
					Disconnect();
					OnClientConnectionChanged(args);
				}
			}
		}

		/// <summary>
		/// Processes recieved command
		/// </summary>
		/// <param name="command">Command that was recieved</param>
		private void processCommand(NetworkCommand command)
		{
			if (command.RequestID > 0)
			{
				using (LockManager.Lock(m_syncRecieveBuffer))
				{
					if (m_syncRecieveBuffer.ContainsKey(command.RequestID))
						m_syncRecieveBuffer[command.RequestID] = command;
				}

				using (LockManager.Lock(m_streamRecieveBuffer))
				{
					if (m_streamRecieveBuffer.ContainsKey(command.RequestID))
						m_streamRecieveBuffer[command.RequestID].Add(command);
				}
			}
			else
			{
				Enqueue(command);
			}
		}

		/// <summary>
		/// Sends empty packet if there was no activity during the check timeout
		/// </summary>
		private void checkUdpChannel()
		{
			if (m_clientInfo != null)
			{
				try
				{
					if ((ThreadManager.SyncTime - m_clientInfo.LastActivity) >= m_checkTimeout)
						SendMessage(NetworkCommand.EmptyData, CommandEnum.Ping);
				}
				catch { }
			}
		}
		#endregion

		#region Internal management

		/// <summary>
		/// Disconnects current UDP socket
		/// </summary>
		private void disconnectSocket()
		{
			if (m_clientInfo == null)
				return;

			try
			{
				m_clientInfo.UdpStream.Dispose();
			}
			catch { }
			m_clientInfo = null;
		}

		/// <summary>
		/// On server disconnected event handler
		/// </summary>
		/// <param name="sender">Event fired from</param>
		/// <param name="e">Additional event parameters</param>
		private void clientDisconnected(object sender, EventArgs e)
		{
			Disconnect();
			OnClientConnectionChanged(new ConnectionEventArgs(0, m_connectionParams.HostName, m_connectionParams.Port, ClientStatus.Disconnected));
		}
		#endregion

		#region IAQueueItemProcessor<NetworkCommand> Members

		/// <summary>
		/// Enqueues command for further processing
		/// </summary>
		/// <param name="item">Command for the queue</param>
		public void Enqueue(NetworkCommand item)
		{
			if ((item.Command & CommandEnum.Voice) == CommandEnum.Voice)
				m_dataQueue.EnqueueItemForce(item);
			else
				m_dataQueue.EnqueueItem(item);
		}

		/// <summary>
		/// Processes item from queue
		/// </summary>
		/// <param name="item">Queue item to process</param>
		public void Process(NetworkCommand item)
		{
			OnClientDataRecieved(new DataRecievedEventArgs(item));
		}
		#endregion

		#region INetworkClient Members

		/// <summary>
		/// Occurs when connection is changed (esteblished/lost)
		/// </summary>
		public event ConnectionEventHandler ClientConnectionChanged;

		/// <summary>
		/// Calls OnCLientConnectionChanged event
		/// </summary>
		/// <param name="args">Additional event parameters</param>
		private void OnClientConnectionChanged(ConnectionEventArgs args)
		{
			if (ClientConnectionChanged != null)
			{
				try
				{
					ClientConnectionChanged(this, args);
				}
				catch (Exception ex)
				{
					OnClientCriticalError(new CriticalErrorEventArgs("Network: Unhandled exception in ClientConnectionChanged handler", ex));
				}
			}
		}

		/// <summary>
		/// Occurs when data is recieved from server
		/// </summary>
		public event DataRecievedEventHandler ClientDataRecieved;

		/// <summary>
		/// Calls OnClientDataRecieved event
		/// </summary>
		/// <param name="args">Additional event parameters</param>
		private void OnClientDataRecieved(DataRecievedEventArgs args)
		{
			if (ClientDataRecieved != null)
			{
				try
				{
					ClientDataRecieved(this, args);
				}
				catch (Exception ex)
				{
					OnClientCriticalError(new CriticalErrorEventArgs("Network: Unhandled exception in ClientDataRecieved handler", ex));
				}
			}
		}

		/// <summary>
		/// Occurs when client state is changed
		/// </summary>
		public event INetworkClientEventHandler ClientStatusChanged;

		/// <summary>
		/// Calls OnClientStatusChanged event
		/// </summary>
		/// <param name="args">Additional event parameters</param>
		private void OnClientStatusChanged(INetworkClientEventArgs args)
		{
			if (ClientStatusChanged != null)
			{
				try
				{
					ClientStatusChanged(this, args);
				}
				catch (Exception ex)
				{
					OnClientCriticalError(new CriticalErrorEventArgs("Network: Unhandled exception in ClientStatusChanged handler", ex));
				}
			}
		}

		/// <summary>
		/// Occurs when any exception is catched inside network client
		/// </summary>
		public event EventHandler<CriticalErrorEventArgs> ClientCriticalError;

		/// <summary>
		/// Occurs when the server asks for a credential the client has not got, such as a one-time code
		/// </summary>
		public event AuthRequestEventHandler ClientAuthRequest;

		public void SetCredentials(string userName, string password)
		{
			m_auth.SetCredentials(userName, password);
		}

		public bool SetCredentials(AuthMethods authMethod, string credentials)
		{
			return m_auth.SetCredentials(authMethod, credentials);
		}

		public System.Threading.Tasks.Task<NetworkCommand> SendMessageWithSyncAnswerAsync(byte[] data, CommandEnum cmd, TimeSpan waitTime)
		{
			return System.Threading.Tasks.Task.Run(() => SendMessageWithSyncAnswer(data, cmd, waitTime));
		}

		/// <summary>
		/// Calls OnClientCriticalError event
		/// </summary>
		/// <param name="args">Additional event parameters</param>
		private void OnClientCriticalError(CriticalErrorEventArgs args)
		{
			if (ClientCriticalError != null)
			{
				try
				{
					ClientCriticalError(this, args);
				}
				catch { }
			}
		}
		#endregion

		#region IDisposable members

		/// <summary>
		/// Releases resources
		/// </summary>
		public void Dispose()
		{
			m_disposed = true;

			Disconnect();
		}

		/// <summary>
		/// Gets whether connection is disposed or not
		/// </summary>
		public bool IsDisposed { get { return m_disposed; } }

		private bool m_disposed = false;
		private System.Threading.CancellationToken m_cancellation = System.Threading.CancellationToken.None;

		/// <summary>
		/// Sync list of commands that are waiting for answer
		/// </summary>
		private Dictionary<int, NetworkCommand> m_syncRecieveBuffer = new Dictionary<int, NetworkCommand>();
		private object m_syncMessageId = new object();

		/// <summary>
		/// List of commands with stream data that are waiting for answer
		/// </summary>
		private Dictionary<int, SyncList<NetworkCommand>> m_streamRecieveBuffer = new Dictionary<int, SyncList<NetworkCommand>>();
		/// <summary>
		/// Time that waiting for server replies
		/// </summary>
		private TimeSpan m_waitTime = new TimeSpan(0, 0, 30);

		/// <summary>
		/// Checks server activity period
		/// </summary>
		private TimeSpan m_checkTimeout = TimeSpan.FromSeconds(10);
		/// <summary>
		/// Scheduler used for network client activity
		/// </summary>
		private Scheduler.Scheduler m_scheduler = new Scheduler.Scheduler();
		private ClientAuthenticator m_auth;

		#endregion
	}

}
