/*
 * Outgoing reply marking an SOS request as served. It shares the SOS and RQST pair with
 * SosIncoming, and the outgoing flag tells them apart when records are read back.
 */
using System.IO;

namespace CylaVan.Objects.Map.SosCallBox
{
    public class SosServed : BaseSosCallBoxOutgoing
    {
        public SosServed(BinaryReader reader) : base(reader) { }

        public SosServed(string boxNumber, GALVETIX.Time.DateTimeEx servedTime) : base(boxNumber)
        {
            m_date = servedTime;
        }

        public override string GetText()
        {
            // Produces "SOS,RQST,END,<14-digit time>".
            return $"{this.CommandType},{this.CommandSubType},{"END"},{DateTimeParser.CreateString(m_date)}";
        }

        public override string CommandType => "SOS";
        public override string CommandSubType => "RQST";
    }
}
