/*
 * Carries one block of raw bytes, framed as a UInt16 length followed by the bytes themselves.
 */
using System.IO;

namespace CylaVan.Objects.Commands.Server
{
    public class InstallerResponseData : ResponseBase
    {
        private byte[] m_data;

        public byte[] Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            // A null array is sent as length 0 with no bytes, so the receiver gets an empty array.
            // The length must fit in 65535 for the cast to hold.
            writer.Write((ushort)(m_data == null ? 0 : m_data.Length));
            if (m_data != null)
            {
                writer.Write(m_data);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            int length = reader.ReadUInt16();
            m_data = reader.ReadBytes(length);
        }
    }
}
