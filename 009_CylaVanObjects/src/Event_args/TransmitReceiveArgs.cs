/*
 * Pairs a request id with CallChannelInfo and serializes both as binary: the id as an Int32, then
 * the info's own fields.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using BelneLin.Common;
using CylaVan.Objects.Voice;

namespace CylaVan.Objects.Event_args
{
    public class TransmitReceiveArgs : EventArgs, ISerializableObject
    {
        private int m_requestId;
        private CallChannelInfo m_info;

        /// <summary>
        /// Creates an empty info, so Serialize and Dump have an object to work on even without
        /// data.
        /// </summary>
        public TransmitReceiveArgs()
        {
            m_info = new CallChannelInfo();
        }

        public TransmitReceiveArgs(int requestId, CallChannelInfo info)
        {
            RequestId = requestId;
            m_info = info;
        }

        /// <summary>
        /// Leaves RequestId at 0 unless it is set later through the property.
        /// </summary>
        public TransmitReceiveArgs(CallChannelInfo info)
        {
            m_info = info;
        }

        /// <summary>
        /// Rebuilds from a stream written by Serialize.
        /// </summary>
        public TransmitReceiveArgs(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public int RequestId
        {
            get { return m_requestId; }
            set { m_requestId = value; }
        }

        public CallChannelInfo Info
        {
            get { return m_info; }
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(m_requestId);
            m_info.Serialize(writer);
        }

        public void Deserialize(BinaryReader reader)
        {
            m_requestId = reader.ReadInt32();
            m_info = new CallChannelInfo(reader);
        }

        public void Dump(StringBuilder sb)
        {
            sb.AppendLine("RequestId: " + m_requestId.ToString());
            // Dump adds the info's text with Append and no newline, so any line break has to come
            // from the info's text.
            sb.Append(m_info.Dump());
        }
    }
}
