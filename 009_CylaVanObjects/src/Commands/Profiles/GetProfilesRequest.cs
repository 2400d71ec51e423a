/*
 * Request for the GetProfilesRequest command. Serialization writes and reads nothing, so only the
 * command id is sent.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Profiles
{
    //Все профили по email
    public class GetProfilesRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.GetProfilesRequest; } }

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
