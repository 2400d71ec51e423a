/*
 * Asks for deletion of one Swift configuration, named only by its integer id. The id is sent as 4
 * bytes and is set through the property, because only the implicit constructor exists.
 */
using System.IO;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Swift
{
    public class DeleteSwiftConfiguration : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ReqDeleteSwiftConfiguration; }
        }

        public int SwiftConfigurationId {
            get;
            set;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(SwiftConfigurationId);
        }

        public override void Deserialize(BinaryReader reader)
        {
            SwiftConfigurationId = reader.ReadInt32();
        }
    }
}
