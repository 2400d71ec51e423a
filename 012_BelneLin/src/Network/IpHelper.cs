using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace BelneLin.Network
{
    /// <summary>
    /// Address helpers of the network and voice code.
    /// </summary>
    public static class IpHelper
    {
        private const int SIO_UDP_CONNRESET = -1744830452;

        /// <summary>
        /// An address as given, or the first address the name resolves to; IPv4 is taken unless
        /// allowV6 lets an IPv6 address come first.
        /// </summary>
        public static IPAddress ResolveAddress(string hostName, bool allowV6)
        {
            if (IPAddress.TryParse(hostName, out IPAddress address))
                return address;
            IPAddress[] addresses = Dns.GetHostAddresses(hostName);
            IPAddress result = allowV6 ? addresses.FirstOrDefault() : addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            if (result == null)
                throw new SocketException((int)SocketError.HostNotFound);
            return result;
        }

        public static bool IsNone(IPAddress address) => address == null || address.Equals(IPAddress.None) || address.Equals(IPAddress.IPv6None);

        public static bool IsAny(IPAddress address) => address != null && (address.Equals(IPAddress.Any) || address.Equals(IPAddress.IPv6Any));

        /// <summary>The any-address of the family (IPv4 or IPv6).</summary>
        public static IPAddress Any(AddressFamily family) => family == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any;

        /// <summary>
        /// Buffer sizes from NetworkConfig; on Windows an ICMP "port unreachable" no longer breaks
        /// the next receive of the socket.
        /// </summary>
        public static void ConfigureUdpSocket(Socket socket)
        {
            socket.ReceiveBufferSize = NetworkConfig.UdpReceiveBufferSize;
            socket.SendBufferSize = NetworkConfig.UdpSendBufferSize;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                try { socket.IOControl(SIO_UDP_CONNRESET, new byte[4], null); }
                catch { }
            }
        }

        /// <summary>
        /// An IPv4 address held in an Int32 whose lowest byte is the first octet, and back.
        /// </summary>
        public static IPAddress ConvertIpV4Address(int address) => new IPAddress((long)(uint)address);

        public static int ConvertIpV4Address(IPAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            return bytes[0] | (bytes[1] << 8) | (bytes[2] << 16) | (bytes[3] << 24);
        }

        /// <summary>
        /// The gateway of the local interface whose subnet holds the address, else the first
        /// gateway of any working interface; IPAddress.None when there is none.
        /// </summary>
        public static IPAddress GetGatewayAddress(IPAddress address)
        {
            IPAddress fallback = IPAddress.None;
            foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (item.OperationalStatus != OperationalStatus.Up) continue;
                IPInterfaceProperties properties = item.GetIPProperties();
                IPAddress gateway = properties.GatewayAddresses.Select(g => g.Address).FirstOrDefault(g => g.AddressFamily == address.AddressFamily);
                if (gateway == null) continue;
                if (fallback.Equals(IPAddress.None)) fallback = gateway;
                foreach (UnicastIPAddressInformation unicast in properties.UnicastAddresses)
                {
                    if (unicast.IPv4Mask != null && unicast.Address.AddressFamily == AddressFamily.InterNetwork && address.AddressFamily == AddressFamily.InterNetwork
                        && sameSubnet(unicast.Address, address, unicast.IPv4Mask))
                        return gateway;
                }
            }
            return fallback;
        }

        private static bool sameSubnet(IPAddress a, IPAddress b, IPAddress mask)
        {
            byte[] x = a.GetAddressBytes(), y = b.GetAddressBytes(), m = mask.GetAddressBytes();
            for (int i = 0; i < m.Length; i++)
                if ((x[i] & m[i]) != (y[i] & m[i])) return false;
            return true;
        }
    }
}
