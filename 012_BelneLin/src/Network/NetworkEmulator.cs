/*
 * Runs a client and a server inside one process by implementing both interfaces on one object, so
 * the client's messages reach the server's handlers and the server's replies reach the client
 * without sockets. A client send goes into the server queue, and that queue's processor raises
 * ServerDataRecieved. A server reply addressed to client 1 either completes a waiting request that
 * has the same request ID or, when the ID is 0, goes into the client queue, whose processor raises
 * ClientDataRecieved. Waiting requests are kept in two dictionaries keyed by request ID: one for
 * sync and async answers and one for streamed answers. The sending thread and the replying thread
 * share both dictionaries under locks. The server queue is started only by the server's Start
 * overloads, and the client queue only by Connect.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using BelneLin.AsyncQueue;
using BelneLin.Common;
using BelneLin.Network.Client;
using BelneLin.Network.Server;

namespace BelneLin.Network
{
	public class NetworkEmulator : INetworkClient, INetworkServer, IDisposable
	{
		#region Singleton

		/// <summary>
		/// Created on the first read of CommandNetwork and kept after that; the getter takes no
		/// lock.
		/// </summary>
		private static NetworkEmulator m_commandNetwork;

		public static NetworkEmulator CommandNetwork
		{
			get
			{
				if (m_commandNetwork == null)
				{
					m_commandNetwork = new NetworkEmulator();
				}
				return m_commandNetwork;
			}
		}
		#endregion
	
		/// <summary>
		/// Receives the server's replies that carry request ID 0; its processor raises
		/// ClientDataRecieved. Connect starts it and Disconnect force-stops it.
		/// </summary>
		private AQueue<NetworkCommand> m_clientQueue;
		/// <summary>
		/// Receives every client send; its processor raises ServerDataRecieved. Start starts it and
		/// Stop force-stops it.
		/// </summary>
		private AQueue<NetworkCommand> m_serverQueue;

		#region Client

		private string m_userName = string.Empty;
		private string m_password = string.Empty;

		private ClientStatus m_clientStatus = ClientStatus.Disconnected;
		private NetworkConnectionParam m_connectionParams = new NetworkConnectionParam(string.Empty, 0);

		/// <summary>
		/// Next request ID, shared by the sync, async and stream send methods; each one advances it
		/// while holding the lock on m_syncRecieveBuffer.
		/// </summary>
		private UInt16 m_requestId = 1;
		/// <summary>
		/// Pending sync and async requests by ID. An entry is removed when the server's SendMessage
		/// delivers its reply, when the sync waiter finishes a wait, or all at once by Stop.
		/// </summary>
		private Dictionary<UInt16, CancelableCommand> m_syncRecieveBuffer = new Dictionary<ushort, CancelableCommand>();
		/// <summary>
		/// Per-request lists for streamed answers: the server's SendMessage appends each reply with
		/// a matching ID, and SendMessageWithStreamAnswer consumes the list from the front.
		/// </summary>
		private Dictionary<Int32, SyncList<NetworkCommand>> m_streamRecieveBuffer = new Dictionary<Int32, SyncList<NetworkCommand>>();

		public NetworkEmulator()
		{
			m_clientQueue = new AQueue<NetworkCommand>("Network Emulator Client", true, new ClientQueueProcessor(this));
			m_serverQueue = new AQueue<NetworkCommand>("Network Emulator Server", true, new ServerQueueProcessor(this));
		}

		public void SetCredentials(string userName, string password)
		{
			m_userName = userName;
			m_password = password;
		}

		/// <summary>
		/// Reports failure for every method and stores nothing.
		/// </summary>
		public bool SetCredentials(AuthMethods authMethod, string credentials)
		{
			return false;
		}

		public bool EncryptData { get { return false; } set { } }

		public TimeSpan CheckTimeout { get { return TimeSpan.Zero; } set { } }

		private DataRecievedEventHandler e_clientDataReceived;
		event DataRecievedEventHandler INetworkClient.ClientDataRecieved
		{
			add
			{
				e_clientDataReceived += value;
			}
			remove
			{
				e_clientDataReceived -= value;
			}
		}

		/// <summary>
		/// A handler exception is turned into a ClientCriticalError event instead of escaping into
		/// the caller, which for data events is the client queue's processor.
		/// </summary>
		protected virtual void OnClientDataReceived(DataRecievedEventArgs e)
		{
			if (e_clientDataReceived != null)
			{
				try
				{
					e_clientDataReceived(this, e);
				}
				catch (Exception ex)
				{
					OnClientCriticalError(new CriticalErrorEventArgs("NetworkEmulator: Unhandled exception in INetworkClient.ClientDataReceived handler", ex));
				}
			}
		}

		private ConnectionEventHandler e_clientConnectionChanged;
		event ConnectionEventHandler INetworkClient.ClientConnectionChanged
		{
			add
			{
				e_clientConnectionChanged += value;
			}
			remove
			{
				e_clientConnectionChanged -= value;
			}
		}

		protected virtual void OnClientConnectionChanged(ConnectionEventArgs e)
		{
			if (e_clientConnectionChanged != null)
			{
				try
				{
					e_clientConnectionChanged(this, e);
				}
				catch (Exception ex)
				{
					OnClientCriticalError(new CriticalErrorEventArgs("NetworkEmulator: Unhandled exception in INetworkClient.ClientConnectionChanged handler", ex));
				}
			}
		}

		private EventHandler<CriticalErrorEventArgs> e_clientCriticalError;
		event EventHandler<CriticalErrorEventArgs> INetworkClient.ClientCriticalError
		{
			add
			{
				e_clientCriticalError += value;
			}
			remove
			{
				e_clientCriticalError -= value;
			}
		}

		/// <summary>
		/// Exceptions are swallowed here so that reporting an error cannot itself throw back into
		/// the code that reported it.
		/// </summary>
		protected void OnClientCriticalError(CriticalErrorEventArgs e)
		{
			if (e_clientCriticalError != null)
			{
				try
				{
					e_clientCriticalError(this, e);
				}
				catch
				{ }
			}
		}

		private AuthRequestEventHandler e_clientAuthRequest;
		event AuthRequestEventHandler INetworkClient.ClientAuthRequest
		{
			add
			{
				e_clientAuthRequest += value;
			}
			remove
			{
				e_clientAuthRequest -= value;
			}
		}

		protected void OnClientAuthRequest(AuthRequestEventArgs e)
		{
			if (e_clientAuthRequest != null)
			{
				try
				{
					e_clientAuthRequest(this, e);
				}
				catch
				{ }
			}
		}

		private INetworkClientEventHandler e_clientStatusChanged;
		event INetworkClientEventHandler INetworkClient.ClientStatusChanged
		{
			add
			{
				e_clientStatusChanged += value;
			}
			remove
			{
				e_clientStatusChanged -= value;
			}
		}
		private void OnClientStatusChanged(INetworkClientEventArgs args)
		{
			if (e_clientStatusChanged != null)
			{
				try
				{
					e_clientStatusChanged(this, args);
				}
				catch (Exception ex)
				{
					OnClientCriticalError(new CriticalErrorEventArgs("NetworkEmulator: Unhandled exception in ClientStatusChanged handler", ex));
				}
			}
		}
		/// <summary>
		/// The setter raises ClientStatusChanged only on a real change. Connect and Disconnect
		/// write the field directly, so they raise the event on every call, even when the status
		/// was already the same.
		/// </summary>
		public ClientStatus Status
		{
			get => m_clientStatus;
			private set
			{
				if (m_clientStatus != value)
				{
					m_clientStatus = value;
					OnClientStatusChanged(new INetworkClientEventArgs(this));
				}
			}
		}

		NetworkConnectionParam INetworkClient.ConnectionParams { get { return m_connectionParams; } }

		/// <summary>
		/// Nothing is opened: the status becomes Connected, the client queue starts so ID-0 replies
		/// are delivered, and both connection events report client ID 1. The given parameters are
		/// not kept, so ConnectionParams keeps its empty initial value.
		/// </summary>
		void INetworkClient.Connect(NetworkConnectionParam connectionParams)
		{
			m_clientStatus = ClientStatus.Connected;
			OnClientStatusChanged(new INetworkClientEventArgs(this));

			m_clientQueue.StartQueue();

			// ClientConnected is the server-side event; raising it here lets server code see the
			// emulated client arrive.
			OnClientConnected(new ConnectionEventArgs(1, string.Empty, 0, ClientStatus.Connected));
			OnClientConnectionChanged(new ConnectionEventArgs(1, string.Empty, 0, ClientStatus.Connected));
		}

		void INetworkClient.Disconnect()
		{
			Disconnect();
		}

		/// <summary>
		/// Stops delivery of ID-0 replies, then reports Disconnected through the status event and
		/// both connection events, with client ID 1 as in Connect.
		/// </summary>
		private void Disconnect()
		{
			m_clientQueue.StopForce();

			m_clientStatus = ClientStatus.Disconnected;
			OnClientStatusChanged(new INetworkClientEventArgs(this));

			OnClientConnected(new ConnectionEventArgs(1, string.Empty, 0, ClientStatus.Disconnected));
			OnClientConnectionChanged(new ConnectionEventArgs(1, string.Empty, 0, ClientStatus.Disconnected));
		}

		public IPEndPoint GetServerAddress() { return new IPEndPoint(IPAddress.Loopback, 0); }

		public IPEndPoint GetLocalAddress() { return new IPEndPoint(IPAddress.Loopback, 0); }

		/// <summary>
		/// Request ID 0 marks a message that expects no matched answer; client ID 1 is the emulated
		/// client's fixed ID, which server handlers pass back when replying.
		/// </summary>
		void INetworkClient.SendMessage(byte[] data, CommandEnum cmd)
		{
			NetworkCommand command = new NetworkCommand(cmd, 1, 0, data);
			this.m_serverQueue.EnqueueItem(command);
		}

		/// <summary>
		/// Marks the object disposed and disconnects the client side; the server queue is left
		/// running.
		/// </summary>
		public void Dispose()
		{
			m_disposed = true;
			Disconnect();
		}

		private bool m_disposed = false;
		public bool IsDisposed { get { return m_disposed; } }

		/// <summary>
		/// Registers a pending entry under a fresh ID, sends the command, then blocks until the
		/// server's SendMessage sets Command and cancels the token, or until waitTime passes.
		/// Without process, the method returns the reply, or null on timeout, because Command is
		/// then never set. With process, each reply (or null) is passed to it and its result
		/// becomes the next wait: a non-zero value re-registers a new entry under the same ID, and
		/// TimeSpan.Zero returns the last Command.
		/// </summary>
		NetworkCommand INetworkClient.SendMessageWithSyncAnswer(byte[] data, CommandEnum cmd, TimeSpan waitTime, Func<NetworkCommand, TimeSpan> process = null)
		{
			CancelableCommand cancelable = new CancelableCommand(new CancellationTokenSource());
			UInt16 requestId;
			using (GALVETIX.Lock.LockManager.Lock(m_syncRecieveBuffer))
			{
				// IDs wrap from 65534 back to 1 and never use 65535 or 0. ID 0 counts as "no
				// request", because the server routes a reply with ID 0 to the client queue
				// instead of matching it.
				if (m_requestId >= UInt16.MaxValue)
				{
					m_requestId = 1;
				}
				requestId = m_requestId++;
				// Add throws if the ID is still pending from a request made 65534 sends earlier.
				m_syncRecieveBuffer.Add(requestId, cancelable);
			}

			NetworkCommand command = new NetworkCommand(cmd, 1, requestId, data);
			this.m_serverQueue.EnqueueItem(command);

			do
			{
				// Cancelling the token signals its WaitHandle, so the wait ends as soon as the
				// reply arrives. The return value is ignored; a timeout shows only as a null
				// Command.
				cancelable.Cancelation.Token.WaitHandle.WaitOne(waitTime);

				using (GALVETIX.Lock.LockManager.Lock(m_syncRecieveBuffer))
				{
					// The reply path has already removed the entry; this removal covers the
					// timeout case, so a late reply finds no entry unless process re-registers the
					// ID.
					m_syncRecieveBuffer.Remove(requestId);
					cancelable.Cancelation?.Dispose();
				}

				if (process == null)
				{
					break;
				}

				// Example: the first reply arrives after 1 s and process returns 5 s. A new entry
				// goes in under the same ID and the loop waits up to 5 s for a second reply. If
				// process then returns TimeSpan.Zero, that second reply is returned.
				waitTime = process(cancelable.Command);
				if (waitTime != TimeSpan.Zero)
				{
					cancelable = new CancelableCommand(new CancellationTokenSource());
					using (GALVETIX.Lock.LockManager.Lock(m_syncRecieveBuffer))
					{
						m_syncRecieveBuffer.Add(requestId, cancelable);
					}
				}
			}
			while (waitTime != TimeSpan.Zero);

			return cancelable.Command;
		}

		/// <summary>
		/// Uses the same ID scheme and dictionary as the sync method but registers a
		/// TaskCompletionSource, so nothing blocks. The server's SendMessage completes the task
		/// with the reply, and Stop cancels it.
		/// </summary>
		Task<NetworkCommand> INetworkClient.SendMessageWithSyncAnswerAsync(byte[] data, CommandEnum cmd, TimeSpan waitTime)
		{
			CancelableCommand cancelable = new CancelableCommand(new TaskCompletionSource<NetworkCommand>());
			UInt16 requestId;
			using (GALVETIX.Lock.LockManager.Lock(m_syncRecieveBuffer))
			{
				if (m_requestId >= UInt16.MaxValue)
				{
					m_requestId = 1;
				}
				requestId = m_requestId++;
				m_syncRecieveBuffer.Add(requestId, cancelable);
			}

			NetworkCommand command = new NetworkCommand(cmd, 1, requestId, data);
			this.m_serverQueue.EnqueueItem(command);

			return cancelable.Task.Task;
		}

		/// <summary>
		/// Each reply with this request ID is passed to process in arrival order. Returning true
		/// consumes the reply and keeps listening; returning false ends the call normally. Because
		/// the stopwatch restarts after each consumed reply, waitTime limits the silence between
		/// replies, not the total time. With 2 s and a reply every second the call keeps going; 2 s
		/// without a reply throws TimeoutException.
		/// </summary>
		public void SendMessageWithStreamAnswer(byte[] data, CommandEnum cmd, TimeSpan waitTime, Func<NetworkCommand, bool> process)
		{
			UInt16 requestId;
			SyncList<NetworkCommand> cached = new SyncList<NetworkCommand>();
			// This advances the same m_requestId counter as the sync methods, so it takes their
			// lock too.
			using (GALVETIX.Lock.LockManager.Lock(m_syncRecieveBuffer))
			using (GALVETIX.Lock.LockManager.Lock(m_streamRecieveBuffer))
			{
				if (m_requestId >= UInt16.MaxValue)
				{
					m_requestId = 1;
				}
				requestId = m_requestId++;
				// The ID is not placed in m_syncRecieveBuffer, so the server's SendMessage finds
				// no sync entry for it and only appends to this list.
				m_streamRecieveBuffer.Add(requestId, cached);
			}

			try
			{
				NetworkCommand command = new NetworkCommand(cmd, 1, requestId, data);
				this.m_serverQueue.EnqueueItem(command);

				System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
				sw.Start();

				while (sw.Elapsed < waitTime)
				{
					if (cached.Count > 0)
					{
						if (!process(cached[0]))
						{
							return;
						}
						else
						{
							cached.RemoveAt(0);
							sw.Restart();
						}
					}
					else
					{
						// Polls every 50 ms while the list is empty, so a new reply can wait up to
						// that long before it is processed.
						ThreadManager.Sleep(50);
					}
				}
				throw new TimeoutException();
			}
			finally
			{
				// Runs on every exit, whether a normal return or a timeout, so later replies with
				// this ID find no list.
				using (GALVETIX.Lock.LockManager.Lock(m_streamRecieveBuffer))
				{
					m_streamRecieveBuffer.Remove(requestId);
				}
			}
		}

		#endregion

		#region Server

		/// <summary>
		/// A single emulated client: pings always succeed and the ack flag is not recorded.
		/// </summary>
		public bool PingClient(Int32 clientId) { return true; }
		public void SetClientPingAck(Int32 clientId, bool value) { }

		private ConnectionEventHandler e_clientConnected;
		event ConnectionEventHandler INetworkServer.ClientConnected
		{
			add
			{
				e_clientConnected += value;
			}
			remove
			{
				e_clientConnected -= value;
			}
		}

		/// <summary>
		/// Also raised by the client's Connect and Disconnect, so server code sees the emulated
		/// client join and leave.
		/// </summary>
		protected virtual void OnClientConnected(ConnectionEventArgs e)
		{
			if (e_clientConnected != null)
			{
				try
				{
					e_clientConnected(this, e);
				}
				catch (Exception ex)
				{
					this.OnCriticalError(new CriticalErrorEventArgs("NetworkEmulator: Unhandled exception in INetworkServer.ClientConnected handler", ex));
				}
			}
		}

		private DataRecievedEventHandler e_serverDataReceived;
		event DataRecievedEventHandler INetworkServer.ServerDataRecieved
		{
			add
			{
				e_serverDataReceived += value;
			}
			remove
			{
				e_serverDataReceived -= value;
			}
		}

		protected virtual void OnServerDataReceived(DataRecievedEventArgs e)
		{
			if (e_serverDataReceived != null)
			{
				try
				{
					e_serverDataReceived(this, e);
				}
				catch (Exception ex)
				{
					this.OnCriticalError(new CriticalErrorEventArgs("NetworkEmulator: Unhandled exception in INetworkServer.ServerDataRecieved handler", ex));
				}
			}
		}

		private EventHandler<CriticalErrorEventArgs> e_criticalError;
		event EventHandler<CriticalErrorEventArgs> INetworkServer.CriticalError
		{
			add
			{
				e_criticalError += value;
			}
			remove
			{
				e_criticalError -= value;
			}
		}

		protected void OnCriticalError(CriticalErrorEventArgs e)
		{
			if (e_criticalError != null)
			{
				try
				{
					e_criticalError(this, e);
				}
				catch
				{ }
			}
		}

		private NetworkServerStatus m_serverStatus = NetworkServerStatus.Stopped;
		NetworkServerStatus INetworkServer.Status { get { return m_serverStatus; } }

		/// <summary>
		/// There is always one client, and its ID is 1.
		/// </summary>
		Int32 INetworkServer.ConnectedClientsCount { get { return 1; } }

		public IPEndPoint GetClientAddress(Int32 clientId) { return new IPEndPoint(IPAddress.Loopback, 0); }

		/// <summary>
		/// Both overloads ignore the address or port; they only set the status and start the server
		/// queue, after which queued client sends are raised as ServerDataRecieved.
		/// </summary>
		void INetworkServer.Start(IPEndPoint localEndPoint)
		{
			m_serverStatus = NetworkServerStatus.Started;
			m_serverQueue.StartQueue();
		}

		void INetworkServer.Start(Int32 port)
		{
			m_serverStatus = NetworkServerStatus.Started;
			m_serverQueue.StartQueue();
		}

		/// <summary>
		/// Besides stopping the server queue, Stop wakes each pending sync waiter by cancelling its
		/// token (the waiter sees a null Command) and cancels each pending async task. Exceptions
		/// raised during this are swallowed, and stream listeners run on until their own timeout.
		/// </summary>
		void INetworkServer.Stop()
		{
			m_serverQueue.StopForce();
			m_serverStatus = NetworkServerStatus.Stopped;
			try
			{
				using (GALVETIX.Lock.LockManager.Lock(m_syncRecieveBuffer))
				{
					foreach (var pending in m_syncRecieveBuffer.Values)
					{
						pending.Cancelation?.Cancel();
						pending.Task?.TrySetCanceled();
					}
					m_syncRecieveBuffer.Clear();
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Only client ID 1 is served; other IDs are skipped, and the method returns after the
		/// first 1. A non-zero request ID sends the reply to the sync entry and the stream list
		/// with that ID, never to the client queue, so a reply that nothing waits for is dropped.
		/// ID 0 goes to the client queue.
		/// </summary>
		void INetworkServer.SendMessage(byte[] data, UInt16 requestId, CommandEnum cmd, params Int32[] clients)
		{
			foreach (Int32 i in clients)
			{
				if (i == 1)
				{
					NetworkCommand command = new NetworkCommand(cmd, i, requestId, data);
					if (command.RequestID > 0)
					{
						using (GALVETIX.Lock.LockManager.Lock(m_syncRecieveBuffer))
						{
							if (m_syncRecieveBuffer.TryGetValue(command.RequestID, out CancelableCommand pending))
							{
								// Command is set before the token is cancelled, so the woken sync
								// waiter already sees it.
								pending.Command = command;
								pending.Cancelation?.Cancel();
								pending.Task?.TrySetResult(command);
								// Once this entry is removed, a second reply with the same ID
								// finds nothing unless the waiter's process callback registers a
								// new entry.
								m_syncRecieveBuffer.Remove(command.RequestID);
							}
						}
						using (GALVETIX.Lock.LockManager.Lock(m_streamRecieveBuffer))
						{
							if (m_streamRecieveBuffer.ContainsKey(command.RequestID))
							{
								m_streamRecieveBuffer[command.RequestID].Add(command);
							}
						}
					}
					else
					{
						this.m_clientQueue.EnqueueItem(command);
					}
					return;
				}
			}
		}

		/// <summary>
		/// Sends to one client through the same path as SendMessage.
		/// </summary>
		void INetworkServer.SendMessageForce(byte[] data, UInt16 requestId, CommandEnum cmd, Int32 client)
		{
			((INetworkServer)this).SendMessage(data, requestId, cmd, client);
		}

		void INetworkServer.DisconnectClient(Int32 clientId, bool force)
		{
		}

		public void InitCryptography(Int32 clientId)
		{
		}

		/// <summary>
		/// Windows: succeeds only when credentials match the current process user's ID, ignoring
		/// case, and then fills user from that ID. RalreNex: succeeds for any input and leaves user
		/// null. Any other method fails, and errorText stays empty in every case.
		/// </summary>
		public bool AuthenticateClient(Int32 clientId, string userName, string credentials, AuthMethods authMethod, out Security.SystemPrincipalInfo user,out string errorText)
		{
			user = null;
			errorText = string.Empty;

			if (authMethod == AuthMethods.Windows)
			{
				string userId = Security.Windows.GetCurrentUserId();
				if (userId.Equals(credentials, StringComparison.InvariantCultureIgnoreCase))
				{
					user = Security.Windows.GetUserById(new Security.AuthApiCredentialsWindows(true), userId);
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (authMethod == AuthMethods.RalreNex)
			{
				return true;
			}
			return false;
		}
		#endregion

		/// <summary>
		/// Runs items from the server queue: each client send becomes a ServerDataRecieved event,
		/// and Enqueue needs no work.
		/// </summary>
		private class ServerQueueProcessor : IAQueueItemProcessor<NetworkCommand>
		{
			private NetworkEmulator m_worker;

			public ServerQueueProcessor(NetworkEmulator worker)
			{
				m_worker = worker;
			}

			public void Enqueue(NetworkCommand item) { }

			public void Process(NetworkCommand item)
			{
				m_worker.OnServerDataReceived(new DataRecievedEventArgs(item));
			}
		}

		/// <summary>
		/// Runs items from the client queue: each ID-0 reply becomes a ClientDataRecieved event.
		/// </summary>
		private class ClientQueueProcessor : IAQueueItemProcessor<NetworkCommand>
		{
			private NetworkEmulator m_worker;

			public ClientQueueProcessor(NetworkEmulator worker)
			{
				m_worker = worker;
			}

			public void Enqueue(NetworkCommand item) { }

			public void Process(NetworkCommand item)
			{
				m_worker.OnClientDataReceived(new DataRecievedEventArgs(item));
			}
		}

		/// <summary>
		/// A pending request entry. Each constructor sets only one of Cancelation (sync waits) or
		/// Task (async waits), and the other stays null, which is why callers use ?. on both.
		/// </summary>
		private class CancelableCommand
		{
			public CancelableCommand(CancellationTokenSource cancellation)
			{
				Cancelation = cancellation;
			}
			public CancelableCommand(TaskCompletionSource<NetworkCommand> task)
			{
				Task = task;
			}
			public NetworkCommand Command { get; set; }
			public CancellationTokenSource Cancelation { get; }
			public TaskCompletionSource<NetworkCommand> Task { get; }
		}
	}
}
