/*
 * Turns monitoring on or off for a master id. The payload is the 16-byte id followed by a one-byte
 * active flag, read back in the same order.
 */
namespace CylaVan.Objects.Commands.Voice
{
    using System;
    using System.IO;
    using BelneLin.Network;

    public class MonitorChannelRequest : RequestBase
    {
        #region Specific
        public override CommandEnum Command
        {
            get { return CommandEnum.MonitorChannelRequest; }
        }

        public Guid MasterId { get; set; }

        public bool Active { get; set; }

        #endregion

        public MonitorChannelRequest()
        {

        }

        public MonitorChannelRequest(Guid masterId, bool active)
        {
            this.MasterId = masterId;
            this.Active = active;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(this.MasterId.ToByteArray());
            writer.Write(this.Active);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Sixteen bytes is exactly what ToByteArray writes, so the flag that follows stays
            // aligned.
            this.MasterId = new Guid(reader.ReadBytes(16));
            this.Active = reader.ReadBoolean();
        }
    }
}
