using System.Net;

namespace BelneLin.Policies
{
    /// <summary>
    /// A network host: address and port.
    /// </summary>
    public class AddressInfo
    {
        public AddressInfo() { }

        public AddressInfo(IPAddress address, int port)
        {
            Address = address;
            Port = port;
        }

        public IPAddress Address { get; set; } = IPAddress.Loopback;
        public int Port { get; set; }

        public override string ToString() => Address + ":" + Port;
    }
}
