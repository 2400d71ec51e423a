/*
 * Request to delete an email profile. It sends the whole EmailProfile object rather than an id,
 * and rebuilds it with the reader constructor on read.
 */
using System.IO;
using CylaVan.Objects.Profiles.EmailProfiles;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Profiles
{
    public class DeleteProfileRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.DeleteProfileRequrest; } }
        public EmailProfile EmailProfile { get; set; }

        public DeleteProfileRequest()
        {
        }
        public DeleteProfileRequest(EmailProfile ep)
        {
            EmailProfile = ep;
        }
        
        public override void Serialize(BinaryWriter writer)
        {
            // EmailProfile must be non-null here, because the whole object is serialized as the
            // payload.
            EmailProfile.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            EmailProfile = new EmailProfile(reader);
        }
    }
}
