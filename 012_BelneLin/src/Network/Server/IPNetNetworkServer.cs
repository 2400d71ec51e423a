/*
 * Combines a TCP server and a UDP server behind one INetworkServer, starting, stopping and
 * disposing them together on the same port or endpoint. While started, ClientConnected,
 * CriticalError and ServerDataRecieved from both inner servers are re-raised as this object's own
 * events. StatusChanged is forwarded from the TCP server only. Per-client calls find the client by
 * asking TCP first and then UDP for its address, where a non-null address means the server holds
 * that ID. SendMessage and DisconnectClient go to both servers. Exceptions thrown by subscribers
 * are caught and turned into CriticalError events.
 */
using System;
using BelneLin.Network.Server;
using System.Net;
using BelneLin.Common;
using BelneLin.Security;
using BelneLin.Exceptions;
using BelneLin.Properties;

namespace BelneLin.Network.Server
{
    /// <summary>
    /// Сетевой сервер для IPNet с возможностью использования как TCP, так и UDP.
    /// При одновременной работе обеих серверов, клиенты могут быть подключены к обоим.
    /// Запросы от TCP и UDP клиентов будут обрабатываться одинаково. Также как и отправка.
    /// </summary>
    public class IPNetNetworkServer : INetworkServer, IDisposable
    {		
        /// <summary>
        /// Создает сетевой сервер для IPNet.
        /// </summary>
        /// <param name="maxClientConnections">Максимальное количество клиентских подключений.</param>
        /// <param name="crypter">Класс, осуществляющий шифрова/дешифровку.</param>
        public IPNetNetworkServer(Int32 maxClientConnections, ICrypter crypter)
        {
            // Both inner servers receive the same client limit and the same crypter.
            m_serverUdp = new UdpNetworkServer(maxClientConnections, crypter, true);
            m_serverTcp = new TcpNetworkServer(maxClientConnections, crypter);            
            // Subscribed once here and not in bindEvents, so status changes come only from the TCP
            // server and keep being forwarded after Stop.
            m_serverTcp.StatusChanged += new ServerEventHandler(server_StatusChanged);
        }

        private UdpNetworkServer m_serverUdp = null;
        private TcpNetworkServer m_serverTcp = null;
        #region Events

        private ConnectionEventHandler e_clientConnected;
        public event ConnectionEventHandler ClientConnected
        {
            add { e_clientConnected += value; }
            remove { e_clientConnected -= value; }
        }

        private void OnClientConnected(ConnectionEventArgs args)
        {
            // An exception from a subscriber is caught and reported as CriticalError, so it does
            // not propagate back into the inner server that raised the event.
            if ((e_clientConnected != null))
			{
				try
				{
					e_clientConnected(this, args);
				}
				catch (Exception exc)
				{
					OnCriticalError(new CriticalErrorEventArgs("Network: Unhandled exception in ClientConnected handler", exc));
				}
			}
        }
		
		private DataRecievedEventHandler e_serverDataReceived;
		public event DataRecievedEventHandler ServerDataRecieved
		{
			add { e_serverDataReceived += value; }
			remove { e_serverDataReceived -= value; }
		}
		
		private void OnServerDataReceived(DataRecievedEventArgs e)
		{
			if ((e_serverDataReceived != null))
			{
				try
				{
					e_serverDataReceived(this, e);
				}
				catch (Exception exc)
				{
                    OnCriticalError(new CriticalErrorEventArgs("Network: Unhandled exception in ServerDataReceived handler", exc));
				}
			}
		}
		
		private ServerEventHandler e_statusChanged;
		public event ServerEventHandler StatusChanged
		{
			add { e_statusChanged += value; }
			remove { e_statusChanged -= value; }
		}
		
		private void OnServerStatusChanged(ServerEventArgs args)
		{
			if ((e_statusChanged != null))
			{
				try
				{
					e_statusChanged(this, args);
				}
				catch (Exception exc)
				{
                    OnCriticalError(new CriticalErrorEventArgs("Network: Unhandled exception in ServerStatusChanged handler", exc));
				}
			}
		}
		
		private EventHandler<CriticalErrorEventArgs> e_criticalError;
		public event EventHandler<CriticalErrorEventArgs> CriticalError
		{
			add { e_criticalError += value; }
			remove { e_criticalError -= value; }
		}
		
		private void OnCriticalError(CriticalErrorEventArgs args)
		{
			if ((e_criticalError != null))
			{
				// Exceptions from CriticalError handlers are swallowed, because reporting them
				// through OnCriticalError would re-enter this same method.
				try
				{
					e_criticalError(this, args);
				}
				catch { }
			}
		}

        #endregion

        /// <summary>
        /// Статус сервера.
        /// </summary>
        public NetworkServerStatus Status
        {
            get
            {
                // Both Started gives Started. One Starting with the other Starting or Started
                // gives Starting. Both Stopped gives Stopped. One Stopping with the other Stopping
                // or Stopped gives Stopping.
                if (m_serverTcp.Status == NetworkServerStatus.Started && m_serverUdp.Status == NetworkServerStatus.Started)
                    return NetworkServerStatus.Started;
                else if ((m_serverTcp.Status == NetworkServerStatus.Starting && (m_serverUdp.Status == NetworkServerStatus.Starting || m_serverUdp.Status == NetworkServerStatus.Started)) ||
                            (m_serverUdp.Status == NetworkServerStatus.Starting && (m_serverTcp.Status == NetworkServerStatus.Starting || m_serverTcp.Status == NetworkServerStatus.Started)))
                    return NetworkServerStatus.Starting;
                else if (m_serverTcp.Status == NetworkServerStatus.Stopped && m_serverUdp.Status == NetworkServerStatus.Stopped)
                    return NetworkServerStatus.Stopped;
                else if ((m_serverTcp.Status == NetworkServerStatus.Stopping && (m_serverUdp.Status == NetworkServerStatus.Stopping || m_serverUdp.Status == NetworkServerStatus.Stopped)) ||
                        (m_serverUdp.Status == NetworkServerStatus.Stopping && (m_serverTcp.Status == NetworkServerStatus.Stopping || m_serverTcp.Status == NetworkServerStatus.Stopped)))
                    return NetworkServerStatus.Stopping;

                // Any other mix falls through to Started; for example, TCP Started with UDP
                // Stopped, or TCP Starting with UDP Stopped, both report Started.
                return NetworkServerStatus.Started;
            }
        }

        public int ConnectedClientsCount
        {
            get { return m_serverTcp.ConnectedClientsCount + m_serverUdp.ConnectedClientsCount; }
        }

        public IPEndPoint GetClientAddress(int clientId)
        {
            // TCP is asked first; null from both servers means neither holds the ID, and null is
            // returned.
            IPEndPoint res = m_serverTcp.GetClientAddress(clientId);
            if (res == null)
                res = m_serverUdp.GetClientAddress(clientId);

            return res;
        }

        /// <summary>
        /// Признак использования шифрования данных.
        /// По умолчанию false.
        /// </summary>
        public bool EncryptData
        {
            // Reads the TCP value only; the setter writes both servers, so they agree as long as
            // they are changed only through this property.
            get { return m_serverTcp.EncryptData; }
            set { m_serverTcp.EncryptData = m_serverUdp.EncryptData = value; }
        }
		
		/// <summary>
        /// Запустить сервер.
        /// </summary>
        /// <param name="port">Порт для прослушивания входящих подключений.</param>
        public void Start(Int32 port)
		{
            // Events are bound before starting so that connections or data arriving during
            // start-up are already forwarded. TCP starts before UDP, so if TCP's Start throws, UDP
            // is not started.
            bindEvents(m_serverTcp);
            bindEvents(m_serverUdp);
            m_serverTcp.Start(port);
            m_serverUdp.Start(port);
		}

        /// <summary>
        /// Запустить сервер.
        /// </summary>
        /// <param name="localEndPoint">Конечная точка локального адреса сервера для прослушивания входящих подключений.</param>
        public void Start(IPEndPoint localEndPoint)
		{
            // Same order as Start(port): bind events, then start TCP, then start UDP on the same
            // endpoint.
            bindEvents(m_serverTcp);
            bindEvents(m_serverUdp);
            m_serverTcp.Start(localEndPoint);
            m_serverUdp.Start(localEndPoint);
		}

        /// <summary>
        /// Остановить сервер.
        /// </summary>
        public void Stop()
        {
            // Unbinding first stops forwarding of events raised during shutdown. Each inner Stop
            // has its own try block, so a TCP failure still lets UDP stop, and both failures are
            // swallowed.
            unbindEvents(m_serverTcp);
            unbindEvents(m_serverUdp);

            try
            {
                m_serverTcp.Stop();
            }
            catch { }
            try
            {
                m_serverUdp.Stop();
            }
            catch { }
        }

        /// <summary>
        /// Аутентифицировать клиента на сервере.
        /// </summary>
        /// <param name="clientId">Идентификатор клиента.</param>
        /// <param name="userName">Имя пользователя.</param>
        /// <param name="credentials">Пароль пользователя в виде строки.</param>
        /// <param name="authMethod">Метод аутентификации.</param>
        /// <param name="user">Представитель пользователя для работы через систему безопасности.</param>
        /// <returns>Истина в случае успешной аутентификации, иначе, ложь.</returns>
        public bool AuthenticateClient(Int32 clientId, string userName, string credentials, AuthMethods authMethod, out SystemPrincipalInfo user, out string errorText)
        {
            // Routes the call to whichever server reports an address for the ID, TCP first. An ID
            // known to neither server throws NotConfirmedException instead of returning false.
            if (m_serverTcp.GetClientAddress(clientId) != null)
                return m_serverTcp.AuthenticateClient(clientId, userName, credentials, authMethod, out user, out errorText);
            else if (m_serverUdp.GetClientAddress(clientId) != null)
                    return m_serverUdp.AuthenticateClient(clientId, userName, credentials, authMethod, out user, out errorText);

            throw new NotConfirmedException();
        }

        /// <summary>
        /// Отправить сообщение.
        /// </summary>
        /// <param name="data">Данные сообщения.</param>
        /// <param name="cmd">Команда.</param>
        /// <param name="clients">Список идентификаторов клиентов для получения данного сообщения. Если не указано, сообщение отсылается всем подключённым клиентам.</param>
        public void SendMessage(Byte[] data, UInt16 requestId, CommandEnum cmd, params Int32[] clients)
        {
            // Both inner servers receive the identical call, with the same data, request ID,
            // command and client list.
            m_serverTcp.SendMessage(data, requestId, cmd, clients);
            m_serverUdp.SendMessage(data, requestId, cmd, clients);
        }
        /// <summary>
        /// Отправить сообщение не зависимо от статуса аутентификации
        /// </summary>
        public void SendMessageForce(Byte[] data, UInt16 requestId, CommandEnum cmd, Int32 client)
        {
            // Unlike SendMessage, this targets one client on one server, found TCP first. An
            // unknown ID throws a plain Exception with the Info_ClientDisconnected resource text.
            if (m_serverTcp.GetClientAddress(client) != null)
                m_serverTcp.SendMessageForce(data, requestId, cmd, client);
            else if (m_serverUdp.GetClientAddress(client) != null)
                m_serverUdp.SendMessageForce(data, requestId, cmd, client);
            else
                throw new Exception(Resources.Info_ClientDisconnected);
        }
        /// <summary>
        /// Отключить клиента от сервера.
        /// </summary>
        /// <param name="clientId">Идентификатор клиента в сети.</param>
        public void DisconnectClient(int clientId, bool force)
        {
            // Sent to both servers without a lookup, so the server that does not hold the ID
            // receives it as well.
            m_serverTcp.DisconnectClient(clientId, force);
            m_serverUdp.DisconnectClient(clientId, force);
        }

        /// <summary>
        /// Пинг клиента.
        /// </summary>
        /// <param name="clientId">Идентификатор клиента.</param>
        /// <returns>Истина в случае успешного получения пинга от клиента, иначе, ложь.</returns>
        public bool PingClient(int clientId)
        {
            // An ID known to neither server returns false, the same result as a failed ping.
            if (m_serverTcp.GetClientAddress(clientId) != null)
                return m_serverTcp.PingClient(clientId);
            else if (m_serverUdp.GetClientAddress(clientId) != null)
                    return m_serverUdp.PingClient(clientId);

            return false;
        }

        public void SetClientPingAck(Int32 clientId, bool value)
        {
            // An ID known to neither server is ignored without any error.
            if (m_serverTcp.GetClientAddress(clientId) != null)
            {
                m_serverTcp.SetClientPingAck(clientId, value);
                return;
            }
            else if (m_serverUdp.GetClientAddress(clientId) != null)
            {
                m_serverUdp.SetClientPingAck(clientId, value);
                return;
            }                
        }

        private void bindEvents(INetworkServer server)
        {
            // Removing first keeps repeated Start calls from attaching duplicate handlers. Removal
            // with a new delegate works because delegates for the same method on the same instance
            // compare equal.
            unbindEvents(server);

            server.ClientConnected += new ConnectionEventHandler(server_ClientConnected);
            server.CriticalError += new EventHandler<CriticalErrorEventArgs>(server_CriticalError);
            server.ServerDataRecieved += new DataRecievedEventHandler(server_ServerDataRecieved);
        }
        private void unbindEvents(INetworkServer server)
        {
            // Removing a handler that was never added does nothing, so this can run before any
            // bindEvents call.
            server.ClientConnected -= new ConnectionEventHandler(server_ClientConnected);
            server.CriticalError -= new EventHandler<CriticalErrorEventArgs>(server_CriticalError);
            server.ServerDataRecieved -= new DataRecievedEventHandler(server_ServerDataRecieved);
        }

        /// <summary>
        /// These relays replace the inner server as sender, so subscribers see this object rather
        /// than the TCP or UDP server.
        /// </summary>
        void server_ServerDataRecieved(object sender, DataRecievedEventArgs args)
        {
            OnServerDataReceived(args);
        }

        void server_CriticalError(object sender, CriticalErrorEventArgs args)
        {
            OnCriticalError(args);
        }

        void server_StatusChanged(object sender, ServerEventArgs args)
        {
            OnServerStatusChanged(args);
        }

        void server_ClientConnected(object sender, ConnectionEventArgs args)
        {
            OnClientConnected(args);
        }

        public void Dispose()
        {
            try
            {
                // As in Stop, each Dispose runs in its own try block, so a TCP failure does not
                // prevent UDP from being disposed, and errors are swallowed. Events are not
                // unbound here.
                m_serverTcp.Dispose();
            }
            catch { }
            try
            {
                m_serverUdp.Dispose();
            }
            catch { }
        }
    }
}
