/*
 * Asks for all active device lists; the request has no payload, so both Serialize and Deserialize
 * are empty and the command code alone identifies it.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Devices
{
    public class GetDeviceActiveListsRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get
            {
                return CommandEnum.GetDeviceActiveLists;
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
