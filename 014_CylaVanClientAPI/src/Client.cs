/*
 * Sets up a client session with a server and runs one-off logon tests. The constructor builds the
 * network client, two command queues that both feed back into this instance, a deserializer and a
 * one-shot refresh timer. Connect works through an ordered list of used servers in up to two
 * passes and records in ServerInfo which server answered. connectEx then does the handshake in a
 * fixed order: it starts the queues, subscribes handlers, connects, checks config, type and
 * version, optionally checks server state, authorizes and opens voice. Only after all of that does
 * it mark the client started and start the timer. The test methods connect, send a single logon
 * test, and always replace the network client afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using GALVETIX.Audio;
using CylaVan.ClientAPI.Chat;
using CylaVan.ClientAPI.UpgradeClient;
using CylaVan.DeviceWorkflow;
using CylaVan.Objects;
using CylaVan.Objects.Authorization;
using CylaVan.Objects.Commands;
using CylaVan.Objects.Commands.Users;
using CylaVan.Objects.CrossPatch;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Event_args;
using CylaVan.Objects.Location;
using CylaVan.Objects.Policies;
using CylaVan.Objects.Profiles.MobileClientProfiles;
using CylaVan.Objects.Profiles.RequestToTalkProfiles;
using CylaVan.Objects.RadioStatus;
using CylaVan.Objects.RequestToTalk;
using CylaVan.Objects.Serialization;
using CylaVan.Objects.ServerConfig;
using CylaVan.Objects.ServerTask;
using CylaVan.Objects.SheduledTasks;
using CylaVan.Objects.Sip;
using CylaVan.Objects.Swift;
using CylaVan.Objects.Telemetry;
using CylaVan.Objects.TextMessages;
using CylaVan.Objects.Users;
using CylaVan.Objects.Voice;
using BelneLin.AsyncQueue;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Exceptions;
using BelneLin.Extensions;
using BelneLin.Network;
using BelneLin.Network.Audio;
using BelneLin.Network.Client;
using BelneLin.Network.Map;
using BelneLin.Objects.Database;
using BelneLin.Reporting;
using BelneLin.Security;
using BelneLin.Status;
using GALVETIX.Time;
using Environment = BelneLin.Application.Environment;
using ObjectFactory = BelneLin.Common.IObjectFactory;
using Timer = BelneLin.Common.ThreadManager.Timer;

namespace CylaVan.ClientAPI
{
	public partial class Client : IClient, IAQueueItemProcessor<NetworkCommand>, IOtpApi
	{
		#region Constants

		/// <summary>
		/// Recomputed on every read because the body is an expression; with NetworkConfig.MaxDelay
		/// at 1000 it gives 1000 * 3 + 5000 = 8000 ms.
		/// </summary>
		private static TimeSpan C_SHORT_WAIT_TIME =>
			TimeSpan.FromMilliseconds (NetworkConfig.MaxDelay * 3 + 5000);

		#endregion

		#region Private fields

		/// <summary>
		/// Becomes true only at the very end of connectEx, after every handshake step has
		/// succeeded; Connect reads it to tell whether any server in the list was reached.
		/// </summary>
		private bool m_isStarted;
		private GALVETIX.Time.DateTimeEx m_voiceClientOpen = DateTimeEx.MinValue;
		private int m_clientId;
		private INetworkClient m_tcpClient;
		private AQueue<NetworkCommand> m_dataQueue;
		private AQueue<NetworkCommand> m_voiceQueue;
		private RTPClient m_voiceClient;
		private Timer m_timer;
		private int m_voicePort;
		private UserInfo m_user;
		private ServerDescription m_config;
		/// <summary>
		/// Each connect path clears this both before and after its attempt, so a value set during
		/// one attempt never outlives it.
		/// </summary>
		private string m_token = string.Empty;
		private Dictionary<int, ServerLoader> m_mapTasks = new Dictionary<int, ServerLoader> ();
		private List<DeviceStatus> m_workflowStatuses = new List<DeviceStatus>();
		private List<DeviceCommand> m_allCommands = new List<DeviceCommand> ();
		private readonly SwiftLicenseCounter m_swiftLicenseCount = new SwiftLicenseCounter();
		private bool m_allowEvents = true;
		private Guid m_clientGuid = Guid.Empty;
		private ObjectFactory m_objectFactory;
		private ServerInfo m_serverInfo;
		private ClientConnectionType m_connectionType = ClientConnectionType.Normal;

		/// <summary>
		/// Built once in the constructor from the chat manager's handler map and wrapped read-only,
		/// so callers cannot add or remove entries through this field.
		/// </summary>
		private readonly IReadOnlyDictionary<CommandEnum, Action<BinaryReader, ObjectFactory>>
			_registeredCallBackHandlers;

		#endregion

		#region Events definition

		public BelneLin.Common.Delegates.Procedure<RTPClient, IPEndPoint, IRTPPacket> VoiceRecieved;
		private ClientInitFlags m_initFlags;
		private bool m_refreshConnectionMode;
		private DateTimeEx m_refreshConnectionTime = DateTimeEx.MinValue;

		private EventHandler<BindableCollectionEventArgs2<GPSProfile>> e_gpsProfilesChanged;
		private EventHandler<BindableCollectionEventArgs2<RequestToTalkInfo>> e_requestToTalkChanged;
		private EventHandler<WorkflowCommandFinishedEventArgs> e_workflowCommandFinished;
		private EventHandler<CommandFinishedEventArgs> e_commandFinished;
		private EventHandler e_workflowChanged;
		private EventHandler<BindableCollectionEventArgs2<RegisteredClient>> e_registeredClientsChanged;
		private EventHandler<HistoryDataReceivedEventArgs> m_historyDataReceived;
		private EventHandler<BindableCollectionEventArgs2<UserInfo>> e_usersChanged;
		private EventHandler<ObjectEventArgs<int>> e_disconnectUserEvent;
		private EventHandler<BindableCollectionEventArgs2<UserGroup>> e_userGroupsChanged;
		private EventHandler<BindableCollectionEventArgs2<RadioUser>> e_radioUsersChanged;
		private EventHandler<BindableCollectionEventArgs2<TLMProfile>> e_tlmProfilesChanged;
		private EventHandler<BindableCollectionEventArgs2<TMSProfile>> e_tmsProfilesChanged;
		private EventHandler<BindableCollectionEventArgs2<RadioStatusProfile>> e_RadioStatusProfilesChanged;
		private EventHandler<BindableCollectionEventArgs2<MobileClientProfile>> e_MobileClientProfilesChanged;
		private EventHandler<BindableCollectionEventArgs2<PolicyDescriptorBase>> e_policiesChanged;
		private EventHandler<BindableCollectionEventArgs2<ActivePolicyInfo>> e_activePoliciesChanged;
		private EventHandler<BindableCollectionEventArgs2<ScheduledTaskInfo>> e_scheduledTasksChanged;
		private EventHandler<BindableCollectionEventArgs2<CrossPatchDescriptor>> e_crossPatchDescriptorChanged;
		private EventHandler<BindableCollectionEventArgs2<Guid, CrossPatchSession>> e_crossPatchSessionChanged;
		private EventHandler<DownloadDataReceivedEventArgs> m_downloadDataReceived;
		private EventHandler<DataSessionRequestEventArgs> m_dataSessionRequestReceived;
		private EventHandler<BindableCollectionEventArgs2<SipContact>> e_phoneUserChanged;
		private EventHandler<BindableCollectionEventArgs2<PhoneContact>> e_phoneContactsChanged;
		private EventHandler<BindableCollectionEventArgs2<SipRedirect>> e_phoneRedirectChanged;
		private EventHandler<BindableCollectionEventArgs2<SipProfile>> e_sipProfileChanged;
		private EventHandler<SipConfigEventArgs> e_sipConfigChanged;
		private EventHandler<VoiceCallStateInfoEventArgs> e_voiceCallStateChanged;
		private EventHandler<InitTransmitResultEventArgs> e_initTransmitResult;
		private EventHandler<CallMergeEventArgs> e_voiceCallMerged;
		private EventHandler<ManageVideoStreamEventArgs> e_manageVideoStream;
		private EventHandler<ObjectEventArgs<DbInfo>> e_databaseInfoChanged;
		private EventHandler<ObjectEventArgs<BackupDatabaseInfo>> e_backupSettingChanged;
		private EventHandler<ReportDataReceivedEventArgs> m_reportDataReceived;
		private EventHandler<ObjectChangedArgs<ServerStatus>> e_serverStatusChanged;
		private EventHandler<ObjectChangedArgs<ServerParams>> e_serverParamsChanged;
		private EventHandler<ServerParamChangedEventArgs> e_serverParamChanged;
		private EventHandler<IOStateChangedEventArgs> e_IOStateChanged;
		private EventHandler<ServerErrorEventArgs> e_serverError;
		private EventHandler<ConnectionArgs> e_connectionChanged;
		private AuthRequestEventHandler e_authRequest;
		private EventHandler<ObjectChangedArgs<ServerTaskInfo>> e_serverTaskChanged;
		private EventHandler<ObjectChangedArgs<RequestToTalkProfile>> e_rttConfigChanged;
		private EventHandler<TranscriptEventArgs> e_transcriptChanged;

		#endregion

		#region Constructors and destructors

		/// <summary>
		/// Throws ArgumentNullException on a null manager. Both queues are given this instance as
		/// their processor, so commands from either queue are handled here.
		/// </summary>
		public Client(ClientManager clientManager)
		{
			if (clientManager == null) 
			{
				throw new ArgumentNullException(nameof(clientManager));
			}

			m_tcpClient = new TcpNetworkClient(new NetworkCrypter());
			m_dataQueue = new AQueue<NetworkCommand>("TCP Command Data", true, this);
			m_voiceQueue = new AQueue<NetworkCommand> ("TCP Command Voice", true, this);
			m_objectFactory = new ObjectDeserializer ();
			// AutoReset is false, so the timer fires refreshConnection once per Start; connectEx
			// starts it only after a successful handshake.
			m_timer = ThreadManager.CreateTimer("ClientAPI", refreshConnection);
			m_timer.Interval = 1000;
			m_timer.AutoReset = false;

			ClientManager = clientManager;
			// Links the manager back to this client so that each side can reach the other.
			ClientManager.Client = this;
			ChatClientManager = new ChatClientManager(this);

			// Must run after ChatClientManager is assigned, because the handler table is copied
			// from that manager's CallBackHandlers.
			_registeredCallBackHandlers = new System.Collections.ObjectModel.ReadOnlyDictionary<CommandEnum, Action<BinaryReader, ObjectFactory>>(ChatClientManager.CallBackHandlers);
		}

		public Client()
			: this(new ClientManager())
		{
		}

		/// <summary>
		/// Chains through the parameterless constructor, which first installs an
		/// ObjectDeserializer; the supplied factory then replaces it.
		/// </summary>
		public Client(ObjectFactory objectFactory)
			: this()
		{
			m_objectFactory = objectFactory;
		}

		public Client(ObjectFactory objectFactory, ClientManager clientManager)
			: this(clientManager)
		{
			m_objectFactory = objectFactory;
		}

		public ClientManager ClientManager { get; }
		public ChatClientManager ChatClientManager { get; }

		#endregion

		#region Properties

		/// <summary>
		/// The setter swaps the network client outright; testConnectionEx also replaces this
		/// instance after every test.
		/// </summary>
		public INetworkClient NetworkClient
		{
			get { return m_tcpClient; }
			set { m_tcpClient = value; }
		}

		public ServerInfo ServerInfo
		{
			get { return m_serverInfo; }
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Returns the current value and then advances the counter. Once the value reaches
		/// Int32.MaxValue the counter wraps to 1: the call that gets MaxValue is followed by a call
		/// that returns 1.
		/// </summary>
		public int GetNextRequestID()
		{
			int retVal = m_clientRequestId;

			if (m_clientRequestId == Int32.MaxValue)
			{
				m_clientRequestId = 1;
			}
			else
			{
				m_clientRequestId++;
			}

			return retVal;
		}

		/// <summary>
		/// Address of a point for the reports' street column, asked of the server.
		/// </summary>
		private System.Threading.Tasks.Task<string> getStreet(double lat, double lon, out bool isStatic)
		{
			// Runs GetAddress on the caller's thread and wraps its result in an already-completed
			// task; isStatic is always reported as false.
			isStatic = false;
			return System.Threading.Tasks.Task.FromResult(GetAddress(lat, lon));
		}

		#endregion
		
		#region Connection API

		/// <summary>
		/// Throws InvalidOperationException unless at least one server is marked Used. Any existing
		/// session is torn down first by the call to Disconnect.
		/// </summary>
		public void Connect (ConnectionParameters serverInfo, ClientInitFlags flags, ClientConnectionType connectionType, CancellationToken? cancellation = null, IntPtr? parentWindowHandle = null)
		{
			if (serverInfo == null || !serverInfo.ServersList.Exists(s => s.Used))
			{
				throw new InvalidOperationException();
			}

			Disconnect();

			Exception retError = null;

			m_token = string.Empty;

			try 
			{
				m_initFlags = flags;
				m_connectionType = connectionType;

				m_serverInfo = new ServerInfo();

				// Works on a copy, so dropping unused entries and sorting does not change the
				// caller's parameters; after sorting by Order, index 0 is treated as the main
				// server.
				m_serverInfo.Configuration = serverInfo.GetCopy();
				m_serverInfo.Configuration.ServersList.RemoveAll(s => !s.Used);
				m_serverInfo.Configuration.ServersList.Sort((x, y) => x.Order.CompareTo(y.Order));

				// With three used servers this gives two passes, the first with allowReserve true;
				// with a single server there is one pass and allowReserve stays false.
				int tryCount = m_serverInfo.Configuration.ServersList.Count > 1 ? 2 : 1;
				bool allowReserve = m_serverInfo.Configuration.ServersList.Count > 1;

				for (int tr = 0; tr < tryCount; tr++)
				{
					bool isExit = false;

					for (int i = 0; i < m_serverInfo.Configuration.ServersList.Count; i++)
					{
						try
						{
							var server = m_serverInfo.Configuration.ServersList[i];
							NetworkConnectionParam serverParam = new NetworkConnectionParam(server.ServerHost, server.ServerPort);
							UserInfo user = new UserInfo(m_serverInfo.Configuration.LoginType, m_serverInfo.Configuration.Login, m_serverInfo.Configuration.Password);
							// allowReserve is passed as connectEx's controlState, so on the first
							// pass a server that reports itself inactive fails with
							// LoginServerAlreadyConnected.
							connectEx(serverParam, user, allowReserve, m_initFlags, m_connectionType, cancellation, parentWindowHandle);

							m_serverInfo.Connection = server;
							m_serverInfo.ServerEndPoint = m_tcpClient.GetServerAddress();
							m_serverInfo.ConnectionTime = DateTimeEx.Now;
							// Any index other than 0 means a reserve server answered instead of
							// the main one.
							m_serverInfo.IsConnectionReserve = (i != 0);
							isExit = true;
							break;
						}
						catch (Exception e)
						{
                            // An obsolete-library error stops every remaining attempt in both
                            // passes and becomes the error that is thrown.
                            if (e is NSException nsEx && nsEx.ErrorCode == ExceptionCodes.LibraryObsolete)
                            {
                                retError = e;
                                isExit = true;
                                break;
                            }

							// workaround for version incopatiblity reserve might work fine, but main one isnt.
							if (i == 0 && (e is InvalidServerVersionException)) 
							{
								m_serverInfo.IsInvalidServerVersion = true;
								m_serverInfo.ServerVersion = ((InvalidServerVersionException) e).ServerVersion;
								m_serverInfo.IsAllowUpgrade = ((InvalidServerVersionException) e).AllowUpgrade;
							}

							// Only errors from the main server are kept, so if every server fails,
							// the exception thrown is the main server's.
							if (i == 0)
							{
								m_serverInfo.MasterError = e.Message;
								retError = e;

								// Moves on to the next server in the same pass when the main
								// server reports an already-connected login.
								if (allowReserve && e is NSException reserveEx && reserveEx.ErrorCode == ExceptionCodes.LoginServerAlreadyConnected)
								{
									continue;
								}

								// Any main-server failure other than socket, network or version
								// errors, such as a rejected login, ends all attempts.
								if (!(e is SocketException) && !(e is NetworkException) && !(e is InvalidServerVersionException))
								{
									isExit = true;
									break;
								}
							}
						}
					}

					if (isExit)
						break;

					// The second pass repeats the list without the server-state check, so a server
					// rejected as inactive on the first pass can now be used.
					allowReserve = false;
				}

				if (!m_isStarted)
				{
					// Reached when neither pass started a session; rethrows the recorded
					// main-server or obsolete-library error.
					throw retError;
				}
			}
			catch
			{
				// Tears down any partly built session before the original exception propagates.
				Disconnect();
				throw;
			}
			finally
			{
				m_token = string.Empty;
			}
		}

		/// <summary>
		/// Single-server form: there is no reserve handling and no state check, and the connection
		/// type is always Normal.
		/// </summary>
		public void Connect(NetworkConnectionParam serverParams, UserInfo user, ClientInitFlags flags)
		{
		    ConnectInternal(serverParams, user, flags, ClientConnectionType.Normal);
        }

		/// <summary>
		/// Opens only the transport connection, without starting the queues, checking the
		/// configuration or authorizing.
		/// </summary>
		internal void ConnectInternal(NetworkConnectionParam serverParams)
		{
			m_token = string.Empty;

			try
			{
				m_tcpClient.Connect(serverParams);
			}
			finally
			{
				m_token = string.Empty;
			}
		}

		public void ConnectInternal(NetworkConnectionParam serverParams, UserInfo user, ClientInitFlags flags, ClientConnectionType connectionType)
		{
			m_token = string.Empty;

			try
			{
				connectEx(serverParams, user, false, flags, connectionType);
			}
			finally
			{
				m_token = string.Empty;
			}
		}

		/// <summary>
		/// Throws InvalidOperationException if either the parameters or the user is null. Every
		/// step below must succeed in order; any failure runs disconnectClient and then rethrows.
		/// </summary>
		private void connectEx(NetworkConnectionParam serverParams, UserInfo user, bool controlState, ClientInitFlags flags, ClientConnectionType connectionType, CancellationToken? cancellation = null, IntPtr? parentWindowHandle = null)
		{
			if ((serverParams == null) || (user == null))
			{
				throw new InvalidOperationException();
			}

			try 
			{
				// Queues and data handlers must be in place before Connect, otherwise the reply to
				// QueryServerConfig could not be received and processed.
				m_dataQueue.StartQueue();
				m_voiceQueue.StartQueue();

				m_tcpClient.ClientCriticalError += m_tcpClient_ClientCriticalError;
				m_tcpClient.ClientDataRecieved += m_tcpClient_ClientDataRecieved;
				m_tcpClient.Connect(serverParams);

				ServerDescription config = null;

				try
				{
					config = QueryServerConfig();

					if (config == null)
						throw new Exception(Properties.Resources.Error_ServerNotResponse);
				}
				catch
				{
					// Any failure to get the configuration, including a null reply, is reported as
					// an invalid server version, with an unknown server version and this
					// assembly's version.
					throw new Exception(String.Format(Properties.Resources.Error_InvalidServerVersion,
														Properties.Resources.Version_Unknown,
														Assembly.GetExecutingAssembly().GetName().Version));
				}

				// Only an EnterpriseMainSvr is accepted.
				if (config.ServerType != ServerTypes.EnterpriseMainSvr)
				{
					throw new Exception(Properties.Resources.Error_InvalidServerType);
				}

				// Requires an exact match with this assembly's version; the exception carries the
				// server's version and upgrade flag, which Connect copies into ServerInfo.
				if (!config.ServerVersion.Equals(Assembly.GetExecutingAssembly().GetName().Version))
				{
					throw new InvalidServerVersionException(config.ServerVersion, config.AllowUpgrade);
				}

				// Encryption follows the server's setting before authorization, so the login
				// exchange already uses it.
				m_tcpClient.EncryptData = config.EncryptData;

				// When controlState is set, an inactive server is refused with
				// LoginServerAlreadyConnected, the code Connect uses to skip on to a reserve.
				if (controlState)
				{
					StateInfo stateInfo = QueryServerState();

					if (!stateInfo.Active)
						throw new NSException(ExceptionCodes.LoginServerAlreadyConnected, stateInfo.Message);
				}

				m_config = config;
				m_initFlags = flags;

				// The network codec, which applies globally, changes only when the server names
				// one; otherwise the previous codec stays.
				if (config.AudioCodecId != null)
				{
					AudioCodecInfo.Network = AudioCodecInfo.GetCodec(config.AudioCodecId.Value);
				}

				UserInfo returnUser = authorizeUser(user, flags, connectionType, cancellation, parentWindowHandle);

				if (returnUser == null)
					throw new Exception(Properties.Resources.Error_ServerNotResponse);

				m_connectionType = connectionType;

				m_voicePort = config.VoicePort;

				// The voice client is opened only after authorization succeeds, on the port taken
				// from the server configuration.
				openVoiceClient();

				m_user = returnUser;

				// When called from Connect, ServerInfo exists and its version-error flags are
				// cleared; when called from the other paths, ConnectionChanged is raised here
				// instead, with an online status.
				if (m_serverInfo != null)
				{
					m_serverInfo.IsInvalidServerVersion = false;
					m_serverInfo.ServerVersion = m_config.ServerVersion;
					m_serverInfo.IsAllowUpgrade = false;
				}
				else
				{
					OnConnectionChanged(new ConnectionArgs(
							serverParams,
							m_user,
							ClientStatus.OnLine,
							string.Empty,
							m_config));
				}

				// This handler is subscribed only after the handshake succeeds, so connection
				// changes during a failed attempt are not reported through it.
				m_tcpClient.ClientConnectionChanged += m_tcpClient_ClientConnectionChanged;
				m_isStarted = true;
				// The object library reaches the started client and its address lookup through these.
				CylaVan.Objects.Settings.Client = this;
				CylaVan.Objects.Custom.GPSByFilterHelper.Func = getStreet;

				m_timer.Start();
			}
			catch
			{
				disconnectClient();
				throw;
			}
		}

		#endregion

		#region Test Connection API

		/// <summary>
		/// Treats the target as the main server, so the request carries the MainServer option.
		/// </summary>
		public bool TestConnection(NetworkConnectionParam serverParams, UserInfo user, ClientConnectionType connectionType, out string errorText, out LogonTestResponse.ErrorCodes errorCode)
		{
			return testConnectionEx(serverParams, true, user, connectionType, out errorText, out errorCode);
		}

		internal bool TestConnection(NetworkConnectionParam serverParams, UserInfo user, ClientConnectionType connectionType, out string error)
		{
			LogonTestResponse.ErrorCodes errorCode;
			return testConnectionEx(serverParams, true, user, connectionType, out error, out errorCode);
		}

		/// <summary>
		/// Walks ServersList in its stored order, without sorting or filtering, and returns true on
		/// the first server whose test passes.
		/// </summary>
		internal bool TestConnection(ConnectionParameters serverInfo, UserInfo user, ClientConnectionType connectionType, out string error, IntPtr? parentWindowHandle = null)
		{
			error = string.Empty;

			try
			{
				if (serverInfo == null || !serverInfo.ServersList.Exists(s => s.Used))
				{
					throw new InvalidOperationException();
				}

				string mainServerErrorText = string.Empty;

				for (int i = 0; i < serverInfo.ServersList.Count; i++)
				{
					try
					{
						var server = serverInfo.ServersList[i];

						var isMainServer = (i == 0);
						string errorText;
						LogonTestResponse.ErrorCodes errorCode;
						if (testConnectionEx(new NetworkConnectionParam(server.ServerHost, server.ServerPort), isMainServer, user, connectionType, out errorText, out errorCode, parentWindowHandle))
						{
							return true;
						}

						if (isMainServer)
						{
							mainServerErrorText = errorText;

							// A password mismatch on the main server ends the search, since the
							// reserves are not tried.
							if (errorCode == LogonTestResponse.ErrorCodes.PasswordMismatch)
								break;
						}
					}
					catch (InvalidServerVersionException)
					{
						// A version mismatch is rethrown only for the main server; on a reserve it
						// is ignored and the loop continues.
						if (i == 0)
							throw;
					}
				}

				// Only the main server's error text is reported, even when reserves were also
				// tried.
				error = mainServerErrorText;
				return false;
			}
			catch (InvalidServerVersionException)
			{
				throw;
			}
			catch (Exception e)
			{
				error = e.Message;
				return false;
			}
		}

		/// <summary>
		/// Makes a one-off logon test without starting a session. errorCode stays NetworkError
		/// unless the server answered with a failure. The shared network client is always
		/// disconnected and disposed afterwards, and a new one takes its place, whatever the result.
		/// </summary>
		private bool testConnectionEx(NetworkConnectionParam serverParams, bool isMainServer, UserInfo user, ClientConnectionType connectionType, out string error, out LogonTestResponse.ErrorCodes errorCode, IntPtr? parentWindowHandle = null)
		{
			error = string.Empty;
			errorCode = LogonTestResponse.ErrorCodes.NetworkError;
			try
			{

				m_tcpClient.Connect(serverParams);

				try
				{
					AuthMethods authMethod;
					string loginUser;
					string pwd;

					if (user.LoginType == AuthMethods.Windows)
					{
						authMethod = AuthMethods.Windows;
						loginUser = Windows.GetCurrentUserId();
						pwd = string.Empty;
					}
					else if (user.LoginType == AuthMethods.AzureAd)
					{
						var config = QueryServerConfig();

						if (config == null)
							throw new Exception(Properties.Resources.Error_ServerNotResponse);

						
						var tokenAzure = string.Empty;

						var isWait = true;
						Exception logonException = null;
						// Runs the Azure login on a worker thread and polls every 100 ms until it
						// finishes; an exception from the login is captured there and rethrown on
						// this thread.
						ThreadManager.QueueUserWorkItem("TestLogonAzure", () =>
						{
							try
							{
								tokenAzure = Azure.Login(config.AzureConfig, true, null, parentWindowHandle);
							}
							catch (Exception exception)
							{
								logonException = exception;
							}
							isWait = false;
						});

						while (isWait)
						{
							ThreadManager.Sleep(100);
						}

						if (logonException != null)
						{
							throw logonException;
						}

						authMethod = AuthMethods.AzureAd;
						// The login identity sent for Azure is the user id read from the token,
						// and no password is sent.
						loginUser = Azure.GetTokenUser(tokenAzure, false).Id;
						pwd = string.Empty;
					}
					else
					{
						authMethod = AuthMethods.NcPassword;
						loginUser = user.Name;
						pwd = user.Password;
					}

					LogonTestRequest.TestOptions testOptions = LogonTestRequest.TestOptions.None;

					if (isMainServer)
					{
						testOptions = testOptions | LogonTestRequest.TestOptions.MainServer;
					}

					LogonTestRequest request = new LogonTestRequest(
						Assembly.GetExecutingAssembly().GetName().Version,
						authMethod,
						loginUser,
						pwd,
						Environment.MachineName,
						Environment.UserName,
						connectionType, testOptions);

					// Sends the request and waits for its reply in the same call, then turns the
					// reply into the boolean result.
					LogonTestResponse response = ExecuteSyncCommand<LogonTestRequest, LogonTestResponse>(request);

					if (response.Result == ServerResultCodes.Failed)
					{
						// A version mismatch is turned into an exception, which the outer catch
						// tags with VersionMimatch and rethrows.
						if (response.ErrorCode == LogonTestResponse.ErrorCodes.VersionMimatch)
						{
							throw new InvalidServerVersionException(response.ServerVersion, response.AllowUpgrade);
						}

						error = response.ErrorData;
						errorCode = response.ErrorCode;
					}

					return (response.Result == ServerResultCodes.OK);
				}
				finally
				{
					try
					{
						// Disconnect and Dispose are each guarded separately, so a failure in the
						// first still lets the second run.
						m_tcpClient.Disconnect();
					}
					catch
					{
						// we dont need to know any exceptions occured
					}

					try
					{
						m_tcpClient.Dispose();
                    }
					catch
					{
						// we dont need to know any exceptions occured
					}

					// The replacement client has none of the event subscriptions that connectEx
					// makes, and it becomes the client used from then on.
					m_tcpClient = new TcpNetworkClient(new NetworkCrypter());
				}
			}
			catch (InvalidServerVersionException)
			{
				errorCode = LogonTestResponse.ErrorCodes.VersionMimatch;
				throw;
			}
			catch (Exception e)
			{
				// Any other failure, including a network error, returns false with the exception's
				// message, and errorCode stays NetworkError.
				error = e.Message;
				return false;
			}
		}

		#endregion
	}
}
