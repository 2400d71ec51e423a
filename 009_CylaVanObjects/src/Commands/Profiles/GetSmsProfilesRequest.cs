/*
 * Request for the GetSmsProfilesRequest command. Serialization writes and reads nothing, so only
 * the command id is sent.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Profiles
{
    //Все профили по Sms
    public class GetSmsProfilesRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.GetSmsProfilesRequest; } }

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
