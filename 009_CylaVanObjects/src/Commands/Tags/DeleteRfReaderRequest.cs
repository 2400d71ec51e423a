/*
 * Asks for deletion of an RF reader. The whole RfReader object is sent through its ObjectBase<int>
 * Serialize, not just an id, and a full RfReader is rebuilt from the reader on receipt.
 */
using System.IO;
using CylaVan.Objects.Tags;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Tags
{
    public class DeleteRfReaderRequest : RequestBase
    {
        public RfReader RfReader { get; set; }

        public override CommandEnum Command
        {
            get { return CommandEnum.ReqDeleteRfReader; }
        }

        public DeleteRfReaderRequest()
        {}

        public DeleteRfReaderRequest(RfReader rfReader)
        {
            RfReader = rfReader;
        }

        public override void Serialize(BinaryWriter writer)
        {
            ((ObjectBase<int>)RfReader).Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            RfReader = new RfReader(reader);
        }
    }
}
