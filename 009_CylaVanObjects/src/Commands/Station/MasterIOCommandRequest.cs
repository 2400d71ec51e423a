/*
 * Carries one I/O command for a master: the master's Guid, the command kind, an output number and
 * an integer value. Deserialize recovers the fields by position only, so it must read them in the
 * order Serialize writes them: 16 Guid bytes, one command byte, then two 32-bit integers, 25 bytes
 * in all.
 */
using System;
using System.IO;
using BelneLin.Network;
using BelneLin.Status;

namespace CylaVan.Objects.Commands.Station
{
    public class MasterIOCommandRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ReqMasterIoCommand; }
        }

        public MasterIOCommandRequest() {}

        public MasterIOCommandRequest(Guid masterId, IOCommandTypes command, int outId, int value)
        {
            MasterId = masterId;
            IOCommand = command;
            OutID = outId;
            Value = value;
        }

        public Guid MasterId { get; set; }
        public IOCommandTypes IOCommand { get; set; }
        public int OutID { get; set; }
        public int Value { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(MasterId.ToByteArray());
            // The command is cast to a single byte, so only enum values from 0 to 255 survive the
            // round trip. Deserialize casts that byte back to the enum.
            writer.Write((byte)IOCommand);
            writer.Write(OutID);
            writer.Write(Value);
        }

        public override void Deserialize(BinaryReader reader)
        {
            MasterId = new Guid(reader.ReadBytes(16));
            IOCommand = (IOCommandTypes)reader.ReadByte();
            OutID = reader.ReadInt32();
            Value = reader.ReadInt32();
        }
    }
}
