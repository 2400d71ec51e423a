/*
 * Registers voice endpoint details and answers with them. The request writes the port as 16 bits,
 * the protocol type as one byte and then the 32-bit SSRC. The response writes the port and SSRC in
 * the same way. Both Dump overrides append these values after the base output.
 */
namespace CylaVan.Objects.Commands.Voice
{
    using System.IO;
    using System.Net.Sockets;
    using System.Text;
    using BelneLin.Common;
    using BelneLin.Network;

    public class RegisterVoiceRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.RegisterVoiceRequest; }
        }

        public RegisterVoiceRequest()
        {
        }

        public RegisterVoiceRequest(int port, ProtocolType protocol, uint ssrc)
        {
            this.Port = port;
            this.Protocol = protocol;
            this.Ssrc = ssrc;
        }

        public int Port { get; set; }

        public ProtocolType Protocol { get; set; }

        public uint Ssrc { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            // The port is cast to 16 bits, so values above 65535 wrap: 65540 is written as 4.
            writer.Write((ushort)this.Port);
            // Only the low byte of the protocol enum is kept. This holds common values such as Tcp
            // (6) and Udp (17) unchanged.
            writer.Write((byte)this.Protocol);
            writer.Write(this.Ssrc);
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.Port = reader.ReadUInt16();
            this.Protocol = (ProtocolType)reader.ReadByte();
            this.Ssrc = reader.ReadUInt32();
        }

        public override void Dump(StringBuilder sb)
        {
            base.Dump(sb);
            sb.AppendLine("Protocol: " + this.Protocol);
            sb.AppendLine("Port: " + this.Port);
            sb.AppendLine("SSRC: " + this.Ssrc);
        }
    }

    public class RegisterVoiceResponse : ResponseBase
    {
        public int Port { get; set; }

        public uint Ssrc { get; set; }

        protected override void OnSerialize(BinaryWriter writer)
        {
            // Uses the same 16-bit port and 32-bit SSRC encoding as the request, so a round trip
            // preserves any valid port.
            writer.Write((ushort)this.Port);
            writer.Write(this.Ssrc);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            this.Port = reader.ReadUInt16();
            this.Ssrc = reader.ReadUInt32();
        }

        public override void Dump(StringBuilder sb)
        {
            base.Dump(sb);
            sb.AppendLine("Port: " + this.Port);
            sb.AppendLine("SSRC: " + this.Ssrc);
        }
    }
}
