/*
 * Requests the SIP routing configuration. The payload is empty, and the Command value identifies
 * it.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipGetConfigRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.SipGetConfig; }
        }

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
