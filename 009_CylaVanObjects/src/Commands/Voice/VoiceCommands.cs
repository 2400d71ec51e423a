/*
 * Defines two session-level transmit requests. TerminateTransmitRequest writes the 16-byte session
 * id and then the 32-bit request id. TransmitSendSignalRequest writes the data string first and
 * the session id after it. Each Deserialize reads its fields in the order of its own Serialize, so
 * the two layouts are not interchangeable.
 */
namespace CylaVan.Objects.Commands.Voice
{
    using CylaVan.Objects.Voice;
    using BelneLin.Network;
    using System;
    using System.IO;

    public class TerminateTransmitRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.TerminateTransmitRequest; }
        }

        public Guid SessionID { get; set; }

        public int RequestID { get; set; }

        public TerminateTransmitRequest()
        {
        }

        public TerminateTransmitRequest(Guid sessionId, int requestId)
        {
            this.SessionID = sessionId;
            this.RequestID = requestId;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(this.SessionID.ToByteArray());
            writer.Write(this.RequestID);
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.SessionID = new Guid(reader.ReadBytes(16));
            this.RequestID = reader.ReadInt32();
        }
    }

    public class TransmitSendSignalRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.TransmitSendSignalRequest; }
        }

        public string Data { get; set; }

        public Guid SessionID { get; set; }

        public TransmitSendSignalRequest()
        {
        }

        public TransmitSendSignalRequest(Guid sessionId, string data)
        {
            this.Data = data;
            this.SessionID = sessionId;
        }

        public override void Serialize(BinaryWriter writer)
        {
            // BinaryWriter prefixes the string with its length, which tells the reader where the
            // following 16 GUID bytes start.
            writer.Write(this.Data);
            writer.Write(this.SessionID.ToByteArray());
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.Data = reader.ReadString();
            this.SessionID = new Guid(reader.ReadBytes(16));
        }
    }
}
