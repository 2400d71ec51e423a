/*
 * Holds the state kept for one connected client: a TCP or a UDP stream, the remote address and
 * port, an authentication stream link, and bookkeeping for received messages, pings and activity
 * time. Which stream is set depends on the constructor used, and the other stays null. Both
 * constructors draw the client ID from one process-wide counter, so TCP and UDP clients share a
 * single sequence of IDs.
 */
using System;
using BelneLin.Network.Server;
using System.Net;
using System.IO;
using i_StreamLink = BelneLin.Common.StreamLink;
using BelneLin.Common;

namespace BelneLin.Network
{
	/// <summary>
	/// Класс информации о подключённом клиенте.
	/// </summary>
	internal class NetworkClientInfo
	{
		public NetworkClientInfo(TcpNetworkStream stream, IPAddress address, int port)
		{
			m_clientId = nextClientId();
			m_tcpStream = stream;
			m_address = address;
			m_port = port;
			// Each client gets its own fixed 10-byte buffer, exposed through HeaderBuffer.
			m_headerBuffer = new byte[10];
		}

		public NetworkClientInfo(UdpNetworkStream stream, IPAddress address, int port)
		{
			m_clientId = nextClientId();
			m_udpStream = stream;
			m_address = address;
			m_port = port;
			m_headerBuffer = new byte[10];
		}

		private static object m_uniqueClientIDSync = new object();
		private static int m_uniqueClientID = 1;

		private static Int32 nextClientId()
		{
			Int32 result;
			// The lock makes the read and the increment one step across threads; for example, two
			// connections created at once get 1 and 2, never both 1.
			lock (m_uniqueClientIDSync)
			{
				result = m_uniqueClientID;
				m_uniqueClientID++;
			}
			return result;
		}

		internal TcpNetworkStream TcpStream
		{
			get { return m_tcpStream; }
		}

		internal UdpNetworkStream UdpStream
		{
			get { return m_udpStream; }
		}

		private TcpNetworkStream m_tcpStream = null;
		private UdpNetworkStream m_udpStream = null;

		internal i_StreamLink AuthStream
		{
			get { return m_authStream; }
			set
			{
				m_authStream = value;
			}
		}

		private i_StreamLink m_authStream = null;
		internal byte[] HeaderBuffer
		{
			get { return m_headerBuffer; }
		}
		private byte[] m_headerBuffer;

		private int m_lastMessageId;

		public int LastMessageId
		{
			get { return m_lastMessageId; }
			set { m_lastMessageId = value; }
		}

		/// <summary>
		/// Set from ThreadManager.SyncTime when the instance is created, so a new client's activity
		/// time is its creation time until something updates it.
		/// </summary>
		private TimeSpan m_lastActivity = ThreadManager.SyncTime;
		public TimeSpan LastActivity
		{
			get { return m_lastActivity; }
			set { m_lastActivity = value; }
		}

		private int m_receiveId;
		public int ReceiveId
		{
			get { return m_receiveId; }
			set { m_receiveId = value; }
		}
		private MemoryStream m_receiveBuffer;
		public MemoryStream ReceiveBuffer
		{
			get { return m_receiveBuffer; }
			set { m_receiveBuffer = value; }
		}

		private Int32 m_clientId;
		public int ClientID
		{
			get { return m_clientId; }
			// The internal setter lets code in this assembly replace the ID that nextClientId
			// assigned.
			internal set { m_clientId = value; }
		}

		private IPAddress m_address = IPAddress.None;
		public IPAddress Address
		{
			get { return m_address; }
		}

		private Int32 m_port;
		public Int32 Port
		{
			get { return m_port; }
		}

		private bool m_allowPingAck = true;
		public bool AllowPingAck
		{
			get { return m_allowPingAck; }
			set { m_allowPingAck = value; }
		}

		public bool CompatibilityEncryptionOrder { get; set; }

	}
}
