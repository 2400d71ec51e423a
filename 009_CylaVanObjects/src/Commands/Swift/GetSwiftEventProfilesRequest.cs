/*
 * Holds the request and response pair for listing Swift event profiles. The request has no payload
 * beyond its command value. The response list is written and read by Serialize and Deserialize
 * extension methods called on the list itself.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Swift;
using BelneLin.Helpers;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Swift
{
    public class GetSwiftEventProfilesRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ReqGetSwiftEventProfiles; }
        }

        public override void Serialize(BinaryWriter writer) { }

        public override void Deserialize(BinaryReader reader) { }
    }

    public class GetSwiftEventProfilesResponse : ResponseBase
    {
        public List<SwiftEventProfile> SwiftEventProfiles { get { return m_swiftEventProfiles; } set { m_swiftEventProfiles = value; } }

        /// <summary>
        /// Created with the object, so the response starts with an empty, usable list.
        /// </summary>
        private List<SwiftEventProfile> m_swiftEventProfiles = new List<SwiftEventProfile>();

        protected override void OnSerialize(BinaryWriter writer)
        {
            m_swiftEventProfiles.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            // Fills the current list instance rather than replacing it, so a list assigned through
            // the setter is the one that receives the profiles.
            m_swiftEventProfiles.Deserialize(reader);
        }

    }
}
