using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Tags;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Tags
{
    /// <summary>
    /// Holds the request and response for listing all RF readers. The request has no payload. The
    /// response passes its list to a generic Write&lt;RfReader&gt; on the writer and
    /// ReadListOfItems&lt;RfReader&gt; on the reader, so the list's wire layout lives in those
    /// helpers.
    /// </summary>
    public class GetAllRfReadersRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ReqGetAllRfReaders; }
        }

        public override void Serialize(BinaryWriter writer) { }

        public override void Deserialize(BinaryReader reader) { }
    }

    public class GetAllRfReadersResponse : ResponseBase
    {
        public IList<RfReader> RfReaders
        {
            get { return m_rfReaders; }
            set { m_rfReaders = value; }
        }

        private IList<RfReader> m_rfReaders = new List <RfReader>();

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write<RfReader>(m_rfReaders);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            // The list is replaced rather than refilled, so a list passed in through the setter is
            // not changed by a read.
            RfReaders = reader.ReadListOfItems<RfReader>();
        }
    }
}
