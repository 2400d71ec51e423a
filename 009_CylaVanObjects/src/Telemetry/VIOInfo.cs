/*
 * Carries one telemetry VIO reading (its ID, type and 16-bit value), with a copy constructor and a
 * fixed 4-byte binary form.
 */
using System.IO;

using BelneLin.Common;

namespace CylaVan.Objects.Telemetry
{
    public class VIOInfo : ISerializableObject
    {
		private byte m_vioId;
        private TelemetryVioTypes m_vioType;
		private ushort m_value;

        /// <summary>
        /// The constructor takes the type before the ID, but the binary form writes the ID first.
        /// </summary>
        public VIOInfo(TelemetryVioTypes vioType, byte vioId, ushort value)
		{
            m_vioId = vioId;
            m_vioType = vioType;
			m_value = value;
		}

        public VIOInfo(VIOInfo source)
		{
			m_vioId = source.m_vioId;
        	m_vioType = source.m_vioType;
			m_value = source.m_value;
		}

        public VIOInfo(BinaryReader reader)
		{
            Deserialize(reader);
		}

		public byte VioId
		{
			get { return m_vioId; }
            set { m_vioId = value; }
		}

        public TelemetryVioTypes VioType
        {
            get { return m_vioType; }
            set { m_vioType = value; }
        }

        public ushort Value
		{
			get { return m_value; }
            set { m_value = value; }
		}

		public void Serialize(BinaryWriter writer)
		{
            // The form is one byte of ID, one byte of type, then the value as a little-endian
            // UInt16. For ID 2 and value 1000 the stream holds 02, the type byte, E8, 03.
            writer.Write(m_vioId);
            writer.Write((byte)m_vioType);
            writer.Write(m_value);
        }

		public void Deserialize(BinaryReader reader)
		{
			m_vioId = reader.ReadByte();
            m_vioType = (TelemetryVioTypes)reader.ReadByte();
            m_value = reader.ReadUInt16();
		}
	}
}
