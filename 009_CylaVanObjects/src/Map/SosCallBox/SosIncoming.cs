/*
 * Incoming SOS request from a call box: the first payload value is skipped and the second is taken
 * as the request time.
 */
using System.IO;

namespace CylaVan.Objects.Map.SosCallBox
{
    public class SosIncoming : BaseSosCallBoxIncoming
    {
        public SosIncoming(BinaryReader reader) : base(reader)
        {
        }

        public SosIncoming(string boxNumber, string data) : base(boxNumber, data) { }

        public override string CommandType => "SOS";
        public override string CommandSubType => "RQST";

        protected override void parse(string text)
        {
            var pars = ValueCollection.Create(text, 2);
            pars.Skip(1);
            m_date = pars.NextTimestamp();
        }
    }
}
