/*
 * Reads and sets volume for a master id. The get request sends the 16-byte id and a system flag,
 * the response carries a volume record, and the set request sends the id, the flag and the volume
 * record. Both readers create a new VolumeInfo and let it deserialize itself, so its own field
 * order defines the tail of these payloads.
 */
namespace CylaVan.Objects.Commands.Voice
{
    using System.IO;
    using BelneLin.Network;
    using BelneLin.Status;
    using System;

    public class GetVolumeRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.GetVolumeRequest; }
        }

        public Guid MasterID { get; set; }

        /// <summary>
        /// Inside this class the simple name System resolves to this property, so a reference to
        /// the System namespace here would need the global:: prefix.
        /// </summary>
        public bool System { get; set; }

        public GetVolumeRequest()
        {
        }

        public GetVolumeRequest(Guid masterId, bool system)
        {
            this.MasterID = masterId;
            this.System = system;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(this.MasterID.ToByteArray());
            writer.Write(this.System);
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.MasterID = new Guid(reader.ReadBytes(16));
            this.System = reader.ReadBoolean();
        }
    }

    public class GetVolumeResponse : ResponseBase
    {
        public VolumeInfo Volume { get; set; }

        protected override void OnSerialize(BinaryWriter writer)
        {
            // Volume must be set before serializing, because no presence flag is written.
            this.Volume.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            this.Volume = new VolumeInfo();
            this.Volume.Deserialize(reader);
        }
    }

    public class SetVolumeRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.SetVolumeRequest; }
        }

        public Guid MasterID { get; set; }

        /// <summary>
        /// As in the get request, this property hides the System namespace by simple name within
        /// the class.
        /// </summary>
        public bool System { get; set; }

        public VolumeInfo Volume { get; set; }

        public SetVolumeRequest()
        {
        }

        public SetVolumeRequest(Guid masterId, bool system, VolumeInfo volume)
        {
            this.MasterID = masterId;
            this.System = system;
            this.Volume = volume;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(this.MasterID.ToByteArray());
            writer.Write(this.System);
            // Volume must be set before serializing. The record is written without a presence
            // flag, and the reader always constructs one.
            this.Volume.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.MasterID = new Guid(reader.ReadBytes(16));
            this.System = reader.ReadBoolean();
            this.Volume = new VolumeInfo();
            this.Volume.Deserialize(reader);
        }
    }
}
