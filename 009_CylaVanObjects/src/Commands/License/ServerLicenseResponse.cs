/*
 * Response that carries a LicenseInfo. Its body is exactly that object's own serialization, and
 * reading rebuilds a new LicenseInfo from the stream.
 */
using System.IO;
using GALVETIX.License;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.License
{
    public class ServerLicenseResponse : ResponseBase
    {
        public LicenseInfo LicenseInfo { get; set; }

        protected override void OnSerialize(BinaryWriter writer)
        {
            // LicenseInfo must be set before serializing, because calling Serialize on a null
            // reference throws.
            LicenseInfo.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            LicenseInfo = new LicenseInfo();
            LicenseInfo.Deserialize(reader);
        }
    }
}
