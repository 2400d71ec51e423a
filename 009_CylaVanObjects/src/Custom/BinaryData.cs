using System.IO;
using BelneLin.Common;

namespace CylaVan.Objects.Custom
{
    /// <summary>
    /// Transports a byte array.
    /// </summary>
    public class BinaryData : ISerializableObjectExt
    {
        /// <summary>
        /// The default constructor starts with an empty array. The array passed to the other
        /// constructor is kept as given, not copied.
        /// </summary>
        private byte[] m_data;

        public BinaryData()
        {
            m_data = new byte[0];
        }

        public BinaryData(byte[] data)
        {
            m_data = data;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public BinaryData(BinaryReader reader)
        {
            Deserialize(reader);
        }

        /// <summary>
        /// Gets data
        /// </summary>
        public byte[] Data => m_data;
        
        /// <summary>
        /// Serialize object to BinaryWriter
        /// </summary>
        /// <param name="writer"></param>
        public void Serialize(BinaryWriter writer)
        {
            // The data is prefixed with its length as a 32-bit int. Deserialize reads that many
            // bytes back.
            writer.Write(m_data.Length);
            writer.Write(m_data);
        }

        /// <summary>
        /// Deserialize object from BinaryReader
        /// </summary>
        /// <param name="reader"></param>
        public void Deserialize(BinaryReader reader)
        {
            int length = reader.ReadInt32();
            // ReadBytes returns fewer bytes if the stream ends early. No error is raised for that.
            m_data = reader.ReadBytes(length);
        }

        /// <summary>
        /// Gets object type
        /// </summary>
        /// <returns></returns>
        public ObjectType ObjectType => ObjectType.BinaryData;
    }
}
