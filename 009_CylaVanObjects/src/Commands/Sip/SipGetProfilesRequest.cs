/*
 * Requests the SIP profile list. Nothing is written or read, and the Command value identifies it.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Sip
{
    public class SipGetProfilesRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.SipGetProfiles; }
        }

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
