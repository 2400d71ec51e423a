/*
 * Returns a SwiftLicenseCounter, which reads and writes its own fields. Deserialize refills the
 * existing counter rather than creating a new one, so a counter assigned through the setter is the
 * one updated.
 */
using System.IO;
using CylaVan.Objects.Swift;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Swift
{
    public class GetSwiftLicenseLimitResponse : ResponseBase
    {
        public SwiftLicenseCounter SwiftLicenseCount { get { return m_swiftCount; } set { m_swiftCount = value; } }

        private SwiftLicenseCounter m_swiftCount = new SwiftLicenseCounter();

        protected override void OnSerialize(BinaryWriter writer)
        {
            m_swiftCount.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            m_swiftCount.Deserialize(reader);
        }
    }
}
