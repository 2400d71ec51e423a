/*
 * Request that sends one mobile client profile for update. Its payload is only that profile's
 * serialization, which is read back through the MobileClientProfile reader constructor.
 */
using System.IO;
using CylaVan.Objects.Profiles.MobileClientProfiles;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.MobileClient
{
    public class UpdateMobileClientProfileRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.UpdateMobileClientConfigRequest; } }
        public MobileClientProfile Profile { get; set; }

        public UpdateMobileClientProfileRequest() {}

        public UpdateMobileClientProfileRequest(MobileClientProfile profile)
        {
            Profile = profile;
        }

        public override void Serialize(BinaryWriter writer)
        {
            // Profile must be set before serializing. The parameterless constructor leaves it
            // null, while Deserialize creates it from the reader.
            Profile.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            Profile = new MobileClientProfile(reader);
        }
    }
}
