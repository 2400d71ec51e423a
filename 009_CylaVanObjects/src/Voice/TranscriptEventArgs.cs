/*
 * Carries one transcription progress event for a call stream: the task, call type, call, session,
 * SSRC, contact, state and text. Values are set once, either by the constructor or by reading from
 * a BinaryReader, and Serialize writes them in the order Deserialize reads them.
 */
using System;
using System.IO;
using BelneLin.Objects;

namespace CylaVan.Objects.Voice
{
    /// <summary>
    /// Статус передачи сообщения о транскрипции.
    /// </summary>
    public class TranscriptEventArgs : EventArgs
    {
        #region States enum

        /// <summary>
        /// Статус передачи сообщения о транскрипции.
        /// </summary>
        public enum States : int
        {
            /// <summary>
            /// Инициализация транскрибатора.
            /// </summary>
            Initialize = 0x00,

            /// <summary>
            /// Передача транскрибированного сообщения выполняется.
            /// </summary>
            InProcess = 0x01,

            /// <summary>
            /// Передача транскрибированного сообщения завершена
            /// </summary>
            Finish = 0x02,
            /// <summary>
            /// The enum is declared with an int base but is serialized as one byte, so its values
            /// must stay within 0 to 255.
            /// </summary>
            Error = 0x03
        }

        #endregion

        /// <summary>
        /// A null text becomes an empty string so that Serialize can write it. contact must be
        /// non-null for Serialize to succeed.
        /// </summary>
        public TranscriptEventArgs(
            Guid taskId,
            CallTypes callType,
            Guid callId,
            Guid sessionId,
            uint ssrc,
            ContactInfo contact,
            States state,
            string text = null
        )
        {
            TaskId = taskId;
            CallType = callType;
            CallId = callId;
            SessionId = sessionId;
            Ssrc = ssrc;
            Contact = contact;
            State = state;
            Text = text ?? String.Empty;
        }

        public TranscriptEventArgs(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public Guid TaskId { get; private set; }
        public CallTypes CallType { get; private set; }
        public Guid CallId { get; private set; }
        public Guid SessionId { get; private set; }
        public uint Ssrc { get; private set; }
        public ContactInfo Contact { get; private set; }
        public States State { get; private set; }
        public string Text { get; private set; }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(TaskId.ToByteArray());
            // The call type is narrowed to one byte and read back with the same cast.
            writer.Write((byte)CallType);
            writer.Write(CallId.ToByteArray());
            writer.Write(SessionId.ToByteArray());
            writer.Write(Ssrc);
            // The contact is written without a presence flag, and Deserialize always constructs a
            // ContactInfo from the reader at this point.
            Contact.Serialize(writer);
            writer.Write((byte)State);
            writer.Write(Text);
        }

        public void Deserialize(BinaryReader reader)
        {
            TaskId = new Guid(reader.ReadBytes(16));
            CallType = (CallTypes)reader.ReadByte();
            CallId = new Guid(reader.ReadBytes(16));
            SessionId = new Guid(reader.ReadBytes(16));
            Ssrc = reader.ReadUInt32();
            Contact = new ContactInfo(reader);
            State = (States)reader.ReadByte();
            // Reads the text last, matching its position at the end of the written record.
            Text = reader.ReadString();
        }
    }
}
