/*
 * Request for the GetCustomTagRequest command. It has no payload, so Serialize and Deserialize
 * write and read nothing.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Modbus.SCADA
{
    public class GetCustomTagsRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.GetCustomTagRequest; } }

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }
}
