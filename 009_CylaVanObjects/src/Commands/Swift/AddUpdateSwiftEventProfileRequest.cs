/*
 * Sends one SwiftEventProfile to be added or updated. The profile writes itself through its
 * ObjectBase<int> Serialize. On receipt, a new profile is constructed straight from the reader.
 */
using System.IO;
using CylaVan.Objects.Swift;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Swift
{
    public class AddUpdateSwiftEventProfileRequest : RequestBase
    {
        public AddUpdateSwiftEventProfileRequest()
        { }

        /// <summary>
        /// Takes the whole profile object, which becomes the entire payload.
        /// </summary>
        public AddUpdateSwiftEventProfileRequest(SwiftEventProfile swiftEventProfileId)
        {
            SwiftEventProfile = swiftEventProfileId;
        }

        public override CommandEnum Command
        {
            get { return CommandEnum.ReqAddUpdateSwiftEventProfile; }
        }

        public SwiftEventProfile SwiftEventProfile { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            ((ObjectBase<int>)SwiftEventProfile).Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            SwiftEventProfile = new SwiftEventProfile(reader);
        }
    }
}
