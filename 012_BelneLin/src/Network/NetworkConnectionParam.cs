/*
 * Names a connection target by host name and port, resolves it to an IPEndPoint on demand, and
 * offers a comparer that matches targets by host and port alone.
 */
using System.Threading;
using Newtonsoft.Json;
using System.Net;
using System.Collections.Generic;

namespace BelneLin.Network
{
	public class NetworkConnectionParam
	{
		/// <summary>
		/// Kept out of JSON; a new instance holds CancellationToken.None.
		/// </summary>
		[JsonIgnore]
		public CancellationToken Cancellation { get; set; } = CancellationToken.None;

		public NetworkConnectionParam( string hostName, int port )
		{
			m_hostName = hostName;
			m_port = port;
		}

		/// <summary>
		/// NetworkClient process request hostName.
		/// </summary>
		public string HostName
		{
			get
			{
				return m_hostName;
			}
		}
		/// <summary>
		/// NetworkClient client request port.
		/// </summary>
		public int Port
		{
			get
			{
				return m_port;
			}
		}

		private string m_hostName;
		private int m_port;

		public IPEndPoint GetEndPoint( bool allowV6=false )
		{
			return new IPEndPoint( IpHelper.ResolveAddress( m_hostName, allowV6 ),m_port );

		}
		public static IEqualityComparer<NetworkConnectionParam> Comparer { get; } = new HostNamePortEqualityComparer();

		private sealed class HostNamePortEqualityComparer : IEqualityComparer<NetworkConnectionParam>
		{
			public bool Equals(NetworkConnectionParam x, NetworkConnectionParam y)
			{
				if (ReferenceEquals(x, y)) return true;
				if (ReferenceEquals(x, null)) return false;
				if (ReferenceEquals(y, null)) return false;
				if (x.GetType() != y.GetType()) return false;
				// Host names compare ordinally and case-sensitively, so Srv and srv differ;
				// objects of different runtime types never match, and Cancellation is ignored.
				return string.Equals(x.m_hostName, y.m_hostName) && x.m_port == y.m_port;
			}

			public int GetHashCode(NetworkConnectionParam obj)
			{
				unchecked
				{
					// A null host contributes 0, so the hash is then just the port.
					return ((obj.m_hostName != null ? obj.m_hostName.GetHashCode() : 0) * 397) ^ obj.m_port;
				}
			}
		}
	}

}
