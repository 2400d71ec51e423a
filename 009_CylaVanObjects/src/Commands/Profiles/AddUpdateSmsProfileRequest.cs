/*
 * Request to add or update an SMS profile. Its payload is only the profile's serialization, which
 * is read back through the SmsProfile reader constructor.
 */
using System.IO;
using CylaVan.Objects.Profiles.SmsProfiles;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Profiles
{
    public class AddUpdateSmsProfileRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.AddUpdateSmsProfileRequest; } }
        public SmsProfile SmsProfile { get; set; }
        
        public AddUpdateSmsProfileRequest()
        {
        }
        public AddUpdateSmsProfileRequest(SmsProfile sp)
        {
            SmsProfile = sp;
        }
        
        public override void Serialize(BinaryWriter writer)
        {
            // SmsProfile must be set before serializing. The parameterless constructor leaves it
            // null.
            SmsProfile.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            SmsProfile = new SmsProfile(reader);
        }
    }
}
