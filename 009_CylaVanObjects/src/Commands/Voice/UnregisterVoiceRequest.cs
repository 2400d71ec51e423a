/*
 * Unregisters voice on a port, which is sent as an unsigned 16-bit value, the same encoding the
 * register request uses.
 */
namespace CylaVan.Objects.Commands.Voice
{
    using System.IO;
    using CylaVan.Objects.Commands.Messages;
    using BelneLin.Common;
    using BelneLin.Network;

    public class UnregisterVoiceRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.UnregisterVoiceRequest; }
        }

        public int Port { get; set; }

        public UnregisterVoiceRequest()
        {
        }

        public UnregisterVoiceRequest(int port)
        {
            this.Port = port;
        }

        public override void Serialize(BinaryWriter writer)
        {
            // Values outside 0 to 65535 wrap: 65537 is written as 1.
            writer.Write((ushort)this.Port);
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.Port = reader.ReadUInt16();
        }
    }
}
