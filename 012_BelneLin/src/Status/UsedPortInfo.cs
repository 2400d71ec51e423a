/*
 * Records one port or port range in use, with its protocol, local interface, description and share
 * mode. All values are fixed at construction.
 */
using System.Net.Sockets;

namespace BelneLin.Status
{
    public class UsedPortInfo
    {
        public enum PortShareModes
        {
            None,
            Audio,
            Mnis,
            Ddms,
            DdmsAuth
        }

        /// <summary>
        /// Sets every property once. Leaving shareMode out gives PortShareModes.None.
        /// </summary>
        public UsedPortInfo(int port, int range, ProtocolType protocol, string localInterface, string description, PortShareModes shareMode = PortShareModes.None)
        {
            Port = port;
            Range = range;
            Protocol = protocol;
            LocalInterface = localInterface;
            Description = description;
            ShareMode = shareMode;
        }

        public int Port { get; }

        public int Range { get; }

        public ProtocolType Protocol { get; }

        public string LocalInterface { get; }

        public string Description { get; }

        public PortShareModes ShareMode { get; }
    }
}
