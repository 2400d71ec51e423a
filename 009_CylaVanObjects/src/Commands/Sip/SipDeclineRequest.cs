/*
 * Declines the incoming call that has this Guid. The payload is just the 16-byte id from
 * ToByteArray, rebuilt on read.
 */
using System;
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipDeclineRequest : RequestBase
    {
        public SipDeclineRequest()
        {
        }

        public SipDeclineRequest(Guid callId)
        {
            CallID = callId;
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.SipDecline; }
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
