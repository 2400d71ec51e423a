/*
 * Maps numeric ids to IPv4 addresses and back. The first octet picks a family: NetworkID,
 * NetworkID+1, NetworkID+2, or NetworkGroupID for groups. The remaining three octets carry a
 * 24-bit id. All methods share the private static fields behind the property setters, so changing
 * NetworkID or NetworkGroupID alters how every later address is built and classified. The Test
 * methods read only the first octet, GetIdByAddress drops it, and the Normalize methods rebuild an
 * address from that id. RegisterNetworkRoutes adds a /8 route per family through one gateway.
 */
using System;
using System.Net;
using BelneLin.Common;

namespace BelneLin.Network.Motorola
{
	/// <summary>
	/// Summary description for CAINetwork.
	/// </summary>
	public static class CAINetwork
	{
		public static byte NetworkID
		{
			get { return CAINetwork.m_networkID; }
			set { CAINetwork.m_networkID = value; }
		}

		public static byte NetworkGroupID
		{
			get { return CAINetwork.m_networkGroupID; }
			set { CAINetwork.m_networkGroupID = value; }
		}

		/// <summary>
		/// РџРѕСЂС‚ РґР°РЅРЅС‹С… РєРѕСЂРѕС‚РєРёС… РџР”РЈ РџРЎРЎР 
		/// </summary>
		public static ushort ShortDataPort
		{
			get { return CAINetwork.m_shortDataPort; }
			set { CAINetwork.m_shortDataPort = value; }
		}

		/// <summary>
		/// РљРѕРґ CRC16 РІ СѓРїСЂР°РІР»РµРЅС‡РµСЃРєРёС… СЃРѕРѕР±С‰РµРЅРёСЏС…
		/// </summary>
		public static bool ControlCRC
		{
			get { return CAINetwork.m_controlCRC; }
			set { CAINetwork.m_controlCRC = value; }
		}

		public static IPAddress GetAddressByRadioID(int radioId)
		{
			return new IPAddress(new byte[] { CAINetwork.NetworkID
				, (byte)((radioId >> 16) & 0xFF), (byte)((radioId >> 8) & 0xFF), (byte)(radioId & 0xFF) });
		}

		public static IPAddress GetAddressByAccessuarID(int radioId)
		{
			// The byte cast wraps the family octet, so NetworkID 255 yields a first octet of 0.
			return new IPAddress(new byte[] { (byte)(CAINetwork.NetworkID+1)
				, (byte)((radioId >> 16) & 0xFF), (byte)((radioId >> 8) & 0xFF), (byte)(radioId & 0xFF) });
		}

		public static IPAddress GetAddressByBluetoothID(int radioId)
		{
			return new IPAddress(new byte[] { (byte)(CAINetwork.NetworkID+2)
				, (byte)((radioId >> 16) & 0xFF), (byte)((radioId >> 8) & 0xFF), (byte)(radioId & 0xFF) });
		}

		public static IPAddress GetAddressByGroupID(int groupId)
		{
			return new IPAddress(new byte[] { CAINetwork.NetworkGroupID
				, (byte)((groupId >> 16) & 0xFF), (byte)((groupId >> 8) & 0xFF), (byte)(groupId & 0xFF) });
		}

		public static byte GetNetworkID(
			IPAddress address)
		{
			// Returns the family octet, which is what the Test methods compare.
			return address.GetAddressBytes()[0];
		}

		public static int GetIdByAddress(IPAddress address)
		{
			int id = 0;
			byte[] bytes = address.GetAddressBytes();
			for(int i = 1; i < 4; i++)
			{
				id <<= 8;
				id |= bytes[i];
			}
			return id;
		}

		public static uint GetSUIDByAddress(IPAddress address)
		{
			uint id = 0;
			byte[] bytes = address.GetAddressBytes();
			for(int i = 0; i < 4; i++)
			{
				id <<= 8;
				id |= bytes[i];
			}
			return id;
		}

		public static IPAddress GetAddressBySUID(uint ipv4)
		{
			return new System.Net.IPAddress(new byte[] {
				(byte)((ipv4 >> 24) & 0xFF)
				, (byte)((ipv4 >> 16) & 0xFF)
				, (byte)((ipv4 >> 8) & 0xFF)
				, (byte)((ipv4) & 0xFF) });
		}

		public static bool TestAddressGroup(IPAddress address)
		{
			return (address.GetAddressBytes()[0] == CAINetwork.m_networkGroupID) ? true : false;
		}

		public static bool TestAddressAccessuar(IPAddress address)
		{
			return (address.GetAddressBytes()[0] == CAINetwork.m_networkID+1) ? true : false;
		}

		public static bool TestAddress(
			IPAddress address
			, bool allowGroup)
		{
			byte[] bytes = address.GetAddressBytes();
			// Accepts any of the three non-group families, and the group family only when
			// allowGroup is true.
			return (
				bytes[0] == CAINetwork.m_networkID
				|| bytes[0] == CAINetwork.m_networkID + 1
				|| bytes[0] == CAINetwork.m_networkID + 2
				|| (allowGroup && bytes[0] == CAINetwork.m_networkGroupID)
				) ? true : false;
		}

		public static bool TestAddressEquals(
			IPAddress address1
			, IPAddress address2)
		{
			return (
				(CAINetwork.TestAddressGroup(address1) == CAINetwork.TestAddressGroup(address2))
				&& (CAINetwork.GetIdByAddress(address1) == CAINetwork.GetIdByAddress(address2))
				) ? true : false;
		}

		public static IPAddress NormalizeRadioAddress(IPAddress address)
		{
			if(CAINetwork.TestAddressGroup(address))
			{
				return address;
			}

			return CAINetwork.GetAddressByRadioID(CAINetwork.GetIdByAddress(address));
		}

		public static IPAddress NormalizeAccessuarAddress(IPAddress address)
		{
			if(CAINetwork.TestAddressGroup(address))
			{
				return address;
			}

			return CAINetwork.GetAddressByAccessuarID(CAINetwork.GetIdByAddress(address));
		}

		public static int NormalizeUdpPort(
			int port)
		{
			// Folds several ports onto 4001, 4007 or 4008: 4061 and 4066 give 4007, 4062 and 4067
			// give 4008, and 4063 and 4068 give 4001. Unlisted ports come back as given.
			switch(port)
			{
				case 4001:
					return 4001;
				case 4005:
					return 4005;
				case 4007:
					return 4007;
				case 4008:
					return 4008;
				case 4061:
					return 4007;
				case 4062:
					return 4008;
				case 4063:
					return 4001;
				case 4066:
					return 4007;
				case 4067:
					return 4008;
				case 4068:
					return 4001;
				default:
					return port;
			}
		}

		public static ushort User1Port
		{
			get { return CAINetwork.m_user1Port; }
			set { CAINetwork.m_user1Port = value; }
		}

		public static ushort User2Port
		{
			get { return CAINetwork.m_user2Port; }
			set { CAINetwork.m_user2Port = value; }
		}

		public static ushort User3Port
		{
			get { return CAINetwork.m_user3Port; }
			set { CAINetwork.m_user3Port = value; }
		}

		public static IPAddress GetInterfaceAddress(
			IPAddress address)
		{
			byte[] bytes = address.GetAddressBytes();
			// The byte wraps in the default unchecked context, so a last octet of 0 becomes 255.
			bytes[3] -= 1;
			return new IPAddress(bytes);
		}

		public static IPAddress NormalizeStationAddress(
			IPAddress address)
		{
			var result = address;
			try
			{
				if(IpHelper.GetGatewayAddress(result).Equals(CAINetwork.GetInterfaceAddress(result)))
				{
					return result;
				}
			}
			catch { }

			try
			{
				var bytes = address.GetAddressBytes();
				bytes[3] += 1;
				result = new IPAddress(bytes);
				if(IpHelper.GetGatewayAddress(result).Equals(CAINetwork.GetInterfaceAddress(result)))
				{
					return result;
				}
			}
			catch { }

			return address;
		}

		public static IPAddress ReplaceID(
			IPAddress address
			, int id)
		{
			byte[] bytes = address.GetAddressBytes();
			// Overwrites octets 1 to 3 with the low 24 bits of id and keeps the family octet.
			ConverterBinaryBE.WriteUInt24(bytes, 1, (uint)id);
			return new IPAddress(bytes);
		}

		public static void RegisterNetworkRoutes(IPAddress interfaceAddress)
		{
			// Each of the four routes has its own try, so one failed registration is logged and
			// the rest are still attempted. The result of RegisterRoute is logged at Warning
			// severity.
			try
			{
				NetworkRouteInfo routeInfo;

				try
				{
					routeInfo = new NetworkRouteInfo
					{
						Address = new IPAddress(new byte[] { CAINetwork.NetworkID, 0, 0, 0 }),
						Mask = new IPAddress(new byte[] { 255, 0, 0, 0 }),
						Gateway = interfaceAddress,
					};
					GALVETIX.Logger.Settings.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Warning, routeInfo.RegisterRoute());
				}
				catch(Exception exc)
				{
					GALVETIX.Logger.Settings.Logger.WriteLog(exc);
				}

				try
				{
					routeInfo = new NetworkRouteInfo
					{
						Address = new IPAddress(new byte[] { (byte)(CAINetwork.NetworkID + 1), 0, 0, 0 }),
						Mask = new IPAddress(new byte[] { 255, 0, 0, 0 }),
						Gateway = interfaceAddress,
					};
					GALVETIX.Logger.Settings.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Warning, routeInfo.RegisterRoute());
				}
				catch(Exception exc)
				{
					GALVETIX.Logger.Settings.Logger.WriteLog(exc);
				}

				try
				{
					routeInfo = new NetworkRouteInfo
					{
						Address = new IPAddress(new byte[] { (byte)(CAINetwork.NetworkID + 2), 0, 0, 0 }),
						Mask = new IPAddress(new byte[] { 255, 0, 0, 0 }),
						Gateway = interfaceAddress,
					};
					GALVETIX.Logger.Settings.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Warning, routeInfo.RegisterRoute());
				}
				catch(Exception exc)
				{
					GALVETIX.Logger.Settings.Logger.WriteLog(exc);
				}

				try
				{
					routeInfo = new NetworkRouteInfo
					{
						Address = new IPAddress(new byte[] { CAINetwork.NetworkGroupID, 0, 0, 0 }),
						Mask = new IPAddress(new byte[] { 255, 0, 0, 0 }),
						Gateway = interfaceAddress,
					};
					GALVETIX.Logger.Settings.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Warning, routeInfo.RegisterRoute());
				}
				catch(Exception exc)
				{
					GALVETIX.Logger.Settings.Logger.WriteLog(exc);
				}
			}
			catch(Exception exc)
			{
				GALVETIX.Logger.Settings.Logger.WriteLog(exc);
			}
		}

		/// <summary>
		/// These defaults apply until the property setters replace them, and every method reads the
		/// current value at call time.
		/// </summary>
		private static byte m_networkID = 12;

		private static byte m_networkGroupID = 225;

		private static ushort m_shortDataPort = 65535;

		private static bool m_controlCRC = true;

		private static ushort m_user1Port = 4010;

		private static ushort m_user2Port = 4011;

		private static ushort m_user3Port = 4012;
	}
}
