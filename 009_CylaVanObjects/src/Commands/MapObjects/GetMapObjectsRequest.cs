/*
 * Asks for all map objects; there is no payload, so Serialize and Deserialize do nothing and the
 * command code alone identifies the request.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.MapObjects
{
    public class GetMapObjectsRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.GetMapObjects; }
        }

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
