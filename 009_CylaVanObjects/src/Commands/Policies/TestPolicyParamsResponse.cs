/*
 * Response to a policy parameter test, holding a success flag, a message and an optional typed
 * byte payload. On the wire it is a boolean, then a length-prefixed string, then one type byte. A
 * type byte of zero means no payload follows; otherwise an Int32 length and the raw bytes come
 * next.
 */
using System.IO;
using BelneLin.Common;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Policies
{
    public class TestPolicyParamsResponse : ResponseBase
    {
        private bool m_success;
        private string m_message = string.Empty;
        private ObjectType m_type;
        private byte[] m_data;

        public bool Success
        {
            get => m_success;
            set => m_success = value;
        }

        public string Message
        {
            get => m_message;
            set => m_message = value;
        }

        public ObjectType DataType
        {
            get => m_type;
            set => m_type = value;
        }

        public byte[] Data
        {
            get => m_data;
            set => m_data = value;
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_success);
            // A null message is written as an empty string, so the reader's ReadString always
            // finds a string at this position.
            writer.Write(m_message ?? string.Empty);
            if (m_data == null)
            {
                // Null data is marked by a single zero byte with nothing after it. On that path
                // Deserialize leaves DataType and Data unchanged.
                writer.Write((byte)0);
                return;
            }
            writer.Write((byte)m_type);
            // The length comes before the bytes. For example, a 3-byte payload writes 3 as an
            // Int32 and then those 3 bytes.
            writer.Write(m_data.Length);
            writer.Write(m_data);
        }
        
        protected override void OnDeserialize(BinaryReader reader)
        {
            m_success = reader.ReadBoolean();
            m_message = reader.ReadString();

            // This byte holds the data type; zero means no data follows.
            var data = reader.ReadByte();
            if (data != 0)
            {
                m_type = (ObjectType)data;
                var length = reader.ReadInt32();
                m_data = reader.ReadBytes(length);
            }
        }
    }
}
