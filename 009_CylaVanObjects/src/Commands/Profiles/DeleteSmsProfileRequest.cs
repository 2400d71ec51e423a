/*
 * Request to delete an SMS profile. It sends the whole SmsProfile object rather than an id, and
 * rebuilds it with the reader constructor on read.
 */
using System.IO;
using CylaVan.Objects.Profiles.SmsProfiles;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Profiles
{
    public class DeleteSmsProfileRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.DeleteSmsProfileRequrest; } }
        public SmsProfile SmsProfile { get; set; }

        public DeleteSmsProfileRequest()
        {
        }
        public DeleteSmsProfileRequest(SmsProfile sp)
        {
            SmsProfile = sp;
        }
        
        public override void Serialize(BinaryWriter writer)
        {
            // SmsProfile must be non-null here, because the whole object is serialized as the
            // payload.
            SmsProfile.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            SmsProfile = new SmsProfile(reader);
        }
    }
}
