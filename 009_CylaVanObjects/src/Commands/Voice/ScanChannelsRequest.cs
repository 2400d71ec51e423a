/*
 * Turns scanning on or off for a master id. The payload is the 16-byte id and a one-byte flag,
 * read back in the same order.
 */
namespace CylaVan.Objects.Commands.Voice
{
    using System;
    using System.IO;
    using BelneLin.Network;

    public class ScanChannelsRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ScanChannelsRequest; }
        }

        public ScanChannelsRequest() { }

        public ScanChannelsRequest(Guid masterId, bool active)
        {
            this.MasterId = masterId;
            this.Active = active;
        }

        public Guid MasterId { get; set; }

        public bool Active { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(this.MasterId.ToByteArray());
            writer.Write(this.Active);
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.MasterId = new Guid(reader.ReadBytes(16));
            this.Active = reader.ReadBoolean();
        }
    }
}
