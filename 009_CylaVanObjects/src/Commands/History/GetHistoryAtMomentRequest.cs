/*
 * Request message for the GetHistoryAtMoment command. Its whole payload is a single DateTimeEx.
 * Serialize writes it through a writer overload and Deserialize reads it back with ReadDateTimeEx,
 * so these two calls must stay paired for both sides to agree on the bytes.
 */
using System.IO;
using CylaVan.Objects.Map;
using BelneLin.Common;
using BelneLin.Network;
using GALVETIX.Time;

namespace CylaVan.Objects.Commands.History
{
    public class GetHistoryAtMomentRequest : RequestBase
    {
        public override CommandEnum Command { get { return CommandEnum.GetHistoryAtMoment; } }

        public GetHistoryAtMomentRequest()
        {
        }

        /// <summary>
        /// Sets Date when sending. The parameterless constructor leaves Date at its default until
        /// Deserialize fills it from the stream.
        /// </summary>
        public GetHistoryAtMomentRequest(DateTimeEx date)
        {
            Date = date;
        }

        public DateTimeEx Date { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(Date);
        }

        public override void Deserialize(BinaryReader reader)
        {
            Date = reader.ReadDateTimeEx();
        }

    }
}
