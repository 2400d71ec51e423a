/*
 * Reports the client's installed version and a set of named byte values for the installer command.
 * The payload is a format byte, the four Version parts as Int32, a UInt16 file count, and then,
 * per file, the name, a one-byte length and the bytes. Deserialize reads the format byte only when
 * the stream has data left, and ignores the rest when that byte is below C_VERSION. An empty
 * payload therefore keeps the defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelneLin;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Server
{
    public class InstallerRequest : RequestBase
    {
        /// <summary>
        /// Format marker written first. Deserialize accepts the fields only when the received
        /// marker is at least this value.
        /// </summary>
        private const byte C_VERSION = 1;

        private Version m_currentVersion = Constants.C_EMPTY_VERSION;
        /// <summary>
        /// Exposed without a setter, so callers add entries to this instance directly. Deserialize
        /// adds to it without clearing it first, and a name already present makes Dictionary.Add
        /// throw.
        /// </summary>
        private Dictionary<string, byte[]> m_currentFiles = new Dictionary<string, byte[]>();

        public override CommandEnum Command
        {
            get { return CommandEnum.Installer; }
        }

        public Version CurrentVersion
        {
            get { return m_currentVersion; }
            set { m_currentVersion = value; }
        }

        public Dictionary<string, byte[]> CurrentFiles
        {
            get { return m_currentFiles; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(m_currentVersion.Major);
            writer.Write(m_currentVersion.Minor);
            writer.Write(m_currentVersion.Build);
            writer.Write(m_currentVersion.Revision);
            // The count is cast to ushort, so at most 65535 entries can be described.
            writer.Write((ushort)m_currentFiles.Count);
            foreach (KeyValuePair<string, byte[]> file in m_currentFiles)
            {
                writer.Write(file.Key);
                // The length is stored in one byte, so each value must be at most 255 bytes long.
                // For example, a 20-byte value is written as 20 followed by the 20 bytes.
                writer.Write((byte)file.Value.Length);
                writer.Write(file.Value);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            byte version = 0;
            // With no bytes left, version stays 0, which fails the check below and leaves the
            // version and files at their defaults.
            if (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                version = reader.ReadByte();
            }
            if (version >= C_VERSION)
            {
                m_currentVersion = new Version(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
                int count = reader.ReadUInt16();
                for (int i = 0; i < count; i++)
                {
                    m_currentFiles.Add(reader.ReadString(), reader.ReadBytes(reader.ReadByte()));
                }
            }
        }
    }
}
