using System;
using System.Xml;
using BelneLin.Common;

namespace BelneLin.Network
{
    /// <summary>
    /// Process-wide network settings, kept in the "NetworkConfig" element of a settings file.
    /// Times are in milliseconds except TcpConnectTimeout; zero TcpConnectTimeout waits until the
    /// connect ends.
    /// </summary>
    public static class NetworkConfig
    {
        public static TimeSpan TcpConnectTimeout { get; set; } = TimeSpan.FromSeconds(10);
        public static int TcpReceiveBufferSize { get; set; } = 64 * 1024;
        public static int TcpSendBufferSize { get; set; } = 64 * 1024;
        public static int UdpReceiveBufferSize { get; set; } = 256 * 1024;
        public static int UdpSendBufferSize { get; set; } = 256 * 1024;
        /// <summary>Longest expected network delay, ms.</summary>
        public static int MaxDelay { get; set; } = 1000;
        /// <summary>How long a voice echo is awaited, ms.</summary>
        public static int PingDelay { get; set; } = 2000;

        public static void Save(XmlElement node)
        {
            XmlDocument document = node.OwnerDocument;
            document.AppendAttribute(node, "TcpConnectTimeout", (int)TcpConnectTimeout.TotalMilliseconds);
            document.AppendAttribute(node, "TcpReceiveBufferSize", TcpReceiveBufferSize);
            document.AppendAttribute(node, "TcpSendBufferSize", TcpSendBufferSize);
            document.AppendAttribute(node, "UdpReceiveBufferSize", UdpReceiveBufferSize);
            document.AppendAttribute(node, "UdpSendBufferSize", UdpSendBufferSize);
            document.AppendAttribute(node, "MaxDelay", MaxDelay);
            document.AppendAttribute(node, "PingDelay", PingDelay);
        }

        /// <summary>A missing attribute keeps the current value.</summary>
        public static void Load(XmlElement node)
        {
            TcpConnectTimeout = TimeSpan.FromMilliseconds(node.TryGetAttributeInt("TcpConnectTimeout", (int)TcpConnectTimeout.TotalMilliseconds));
            TcpReceiveBufferSize = node.TryGetAttributeInt("TcpReceiveBufferSize", TcpReceiveBufferSize);
            TcpSendBufferSize = node.TryGetAttributeInt("TcpSendBufferSize", TcpSendBufferSize);
            UdpReceiveBufferSize = node.TryGetAttributeInt("UdpReceiveBufferSize", UdpReceiveBufferSize);
            UdpSendBufferSize = node.TryGetAttributeInt("UdpSendBufferSize", UdpSendBufferSize);
            MaxDelay = node.TryGetAttributeInt("MaxDelay", MaxDelay);
            PingDelay = node.TryGetAttributeInt("PingDelay", PingDelay);
        }
    }
}
