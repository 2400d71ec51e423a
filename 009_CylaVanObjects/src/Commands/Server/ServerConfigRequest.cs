/*
 * Asks for the server configuration, optionally carrying the client's version as four UInt16
 * parts. A missing version is signalled by an empty payload.
 */
using System;
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Server
{
    public class ServerConfigRequest : RequestBase
    {
        private Version m_clientVersion;

        public override CommandEnum Command
        {
            get { return CommandEnum.ServerConfig; }
        }

        public Version ClientVersion
        {
            get { return m_clientVersion; }
            set { m_clientVersion = value; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            // When no version is set nothing is written, and the empty payload is what Deserialize
            // checks for.
            if (m_clientVersion != null)
            {
                // Each part is cast to ushort, so parts must lie between 0 and 65535 to come back
                // unchanged.
                writer.Write((ushort)m_clientVersion.Major);
                writer.Write((ushort)m_clientVersion.Minor);
                writer.Write((ushort)m_clientVersion.Build);
                writer.Write((ushort)m_clientVersion.Revision);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            if (reader.BaseStream.Length == 0L)
            {
                m_clientVersion = null;
                return;
            }
            m_clientVersion = new Version(reader.ReadUInt16(), reader.ReadUInt16(), reader.ReadUInt16(), reader.ReadUInt16());
        }
    }
}
