/*
 * Ends the call that has this Guid. The payload is only the 16 bytes of the id, read back with
 * ReadBytes(16).
 */
using System;
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipByeRequest : RequestBase
    {
        public SipByeRequest()
        {
        }

        public SipByeRequest(Guid callId)
        {
            CallID = callId;
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.SipBye; }
        }

        public Guid CallID { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(CallID.ToByteArray());
        }

        public override void Deserialize(BinaryReader reader)
        {
            CallID = new Guid(reader.ReadBytes(16));
        }
    }
}
