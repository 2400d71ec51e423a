/*
 * Reports the outcome of an init-transmit request: the request id, a success flag, an error code,
 * a message and the init info. It is sent as binary through Serialize and rebuilt by the reader
 * constructor. Both sides use the same field order: request id, flag, code byte, string, then the
 * nested InitTransmitInfo.
 */
using System;
using System.Text;
using BelneLin.Common;
using System.IO;
using BelneLin.Status;
using BelneLin.Exceptions;

namespace CylaVan.Objects.Event_args
{
    public class InitTransmitResultEventArgs : EventArgs, ISerializableObject
    {
        private bool m_success;
        private ExceptionCodes m_errorCode;
        private string m_message;
        private InitTransmitInfo m_init;
        private int m_requestId;

        public InitTransmitResultEventArgs(int requestId, bool success, ExceptionCodes errorCode, string message, InitTransmitInfo init)
        {
            m_requestId = requestId;
            m_success = success;
            m_errorCode = errorCode;
            m_message = message;
            m_init = init;
        }

        /// <summary>
        /// The reader must be positioned at data written by Serialize, since Deserialize reads the
        /// fields in exactly that order.
        /// </summary>
        public InitTransmitResultEventArgs(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public bool Success
        {
            get { return m_success; }
            set { m_success = value; }
        }

        public ExceptionCodes ErrorCode
        {
            get { return m_errorCode; }
            set { m_errorCode = value; }
        }

        public string Message
        {
            get { return m_message; }
            set { m_message = value; }
        }

        public InitTransmitInfo Init
        {
            get { return m_init; }
        }

        public int RequestId
        {
            get { return m_requestId; }
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(m_requestId);
            writer.Write(m_success);
            // The code is cast to one byte, so it only survives the round trip if its value is
            // between 0 and 255.
            writer.Write((byte)m_errorCode);
            // BinaryWriter.Write(string) throws on null, so Message must be set before
            // serializing; the string is written with a length prefix.
            writer.Write(m_message);
            // The nested info writes its own fields after the message, so m_init must not be null
            // here.
            m_init.Serialize(writer);
        }

        public void Deserialize(BinaryReader reader)
        {
            m_requestId = reader.ReadInt32();
            m_success = reader.ReadBoolean();
            m_errorCode = (ExceptionCodes)reader.ReadByte();
            m_message = reader.ReadString();

            // InitTransmitInfo reads its own fields, continuing where the message string ended.
            m_init = new InitTransmitInfo(reader);
        }

        /// <summary>
        /// Only a failed result adds the error code and message lines; the request id and init line
        /// are always written.
        /// </summary>
        internal void Dump(StringBuilder sb)
        {
            sb.AppendLine("Success: " + m_success.ToString());

            if (!m_success)
            {
                sb.AppendLine("ErrorCode: " + m_errorCode.ToString());
                sb.AppendLine("Message: " + m_message);
            }

            sb.AppendLine(string.Format("RequestId: {0}, Init: {1}", m_requestId, m_init.ToString()));
        }
    }
}
