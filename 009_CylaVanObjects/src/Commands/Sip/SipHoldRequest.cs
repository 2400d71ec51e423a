/*
 * Changes the hold state of the call that has this Guid. The payload is the 16-byte id followed by
 * the Hold flag as one bool, read back in that order.
 */
using System;
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipHoldRequest : RequestBase
    {
        public SipHoldRequest()
        {
        }

        public SipHoldRequest(Guid callId, bool hold)
        {
            CallID = callId;
            Hold = hold;
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.SipHold; }
        }

        public Guid CallID { get; set; }

        public bool Hold { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(CallID.ToByteArray());
            writer.Write(Hold);
        }

        public override void Deserialize(BinaryReader reader)
        {
            CallID = new Guid(reader.ReadBytes(16));
            Hold = reader.ReadBoolean();
        }
    }
}
