/*
 * Answers an installer request with a lock flag, a file size and a file name. OnSerialize writes
 * them as a bool, an Int32 and a length-prefixed string, and OnDeserialize reads them back in that
 * order.
 */
using System.IO;

namespace CylaVan.Objects.Commands.Server
{
    public class InstallerResponse : ResponseBase
    {
        private bool m_locked;
        private int m_fileSize;
        /// <summary>
        /// Starts empty because BinaryWriter.Write throws on a null string, so an unset name still
        /// serializes.
        /// </summary>
        private string m_fileName = string.Empty;

        public bool Locked
        {
            get { return m_locked; }
            set { m_locked = value; }
        }

        public int FileSize
        {
            get { return m_fileSize; }
            set { m_fileSize = value; }
        }

        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_locked);
            writer.Write(m_fileSize);
            writer.Write(m_fileName);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            m_locked = reader.ReadBoolean();
            m_fileSize = reader.ReadInt32();
            m_fileName = reader.ReadString();
        }
    }
}
