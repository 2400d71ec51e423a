/*
 * Requests the SIP registrations. It has an empty payload, so only the Command value identifies
 * it.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipGetRegistrationRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.SipGetRegistration; }
        }

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
