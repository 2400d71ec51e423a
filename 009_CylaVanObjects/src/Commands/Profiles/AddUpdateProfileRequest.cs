/*
 * Request to add or update an email profile. Its payload is only the profile's serialization,
 * which is read back through the EmailProfile reader constructor.
 */
using System.IO;
using CylaVan.Objects.Profiles.EmailProfiles;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Profiles
{
    public class AddUpdateProfileRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.AddUpdateProfileRequest; } }
        public EmailProfile EmailProfile { get; set; }
        
        public AddUpdateProfileRequest()
        {
        }
        public AddUpdateProfileRequest(EmailProfile ep)
        {
            EmailProfile = ep;
        }
        
        public override void Serialize(BinaryWriter writer)
        {
            // EmailProfile must be set before serializing. The parameterless constructor leaves it
            // null.
            EmailProfile.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            EmailProfile = new EmailProfile(reader);
        }
    }
}
