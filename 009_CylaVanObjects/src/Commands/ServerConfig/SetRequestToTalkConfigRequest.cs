/*
 * Sends a RequestToTalkProfile to the server. The profile serializes and deserializes its own
 * fields.
 */
using System.IO;
using CylaVan.Objects.Profiles.RequestToTalkProfiles;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.ServerConfig
{
    public class SetRequestToTalkConfigRequest : RequestBase
    {
        public SetRequestToTalkConfigRequest()
        {
        }

        /// <summary>
        /// Copies the given profile into the owned instance with Update, so later changes to the
        /// argument do not reach this request.
        /// </summary>
        public SetRequestToTalkConfigRequest(RequestToTalkProfile profile)
        {
            Profile.Update(profile);
        }

        /// <summary>
        /// Get-only and created here, so Deserialize loads into this same instance.
        /// </summary>
        public RequestToTalkProfile Profile { get; } = new RequestToTalkProfile();

        public override CommandEnum Command
        {
            get { return CommandEnum.SetRequestToTalkConfig; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            Profile.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            Profile.Deserialize(reader);
        }
    }
}
