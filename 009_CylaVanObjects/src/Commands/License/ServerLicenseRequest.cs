/*
 * Request for the ServerLicenseRequest command. It is sent with an empty payload, so only its
 * command identity reaches the receiver.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.License
{
    public class ServerLicenseRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.ServerLicenseRequest;

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
