/*
 * Request for the stored GPS history of several devices over a From to To interval. It has options
 * for grouping, correction, radio source, stop borders and loading events. The longer constructor
 * chains to the shorter one and only adds the two event flags. Serialize writes the base request
 * data first and then each field in a fixed order, and Deserialize reads them in that same order.
 * The correction parameters appear on the wire only when Correct is true, so any new field must be
 * added at the same position in both methods.
 */
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Map;
using CylaVan.Objects.Reports.Filters;
using BelneLin.Network;
using GALVETIX.Time;

namespace CylaVan.Objects.Commands.History
{
    public class GetHistoryRequest : RequestWithIdBase
    {
        public override CommandEnum Command { get { return CommandEnum.GetHistory; } }
        public DateTimeEx From { get; set; }
        public DateTimeEx To { get; set; }
        public List<int> DevicesID { get; set; }
        public GPSCorrectParams GPSCorrectParams { get; set; }
        public bool GroupPoints { get; set; }
        public bool Correct { get; set; }
        public bool FromRadio { get; set; }
        public bool LoadEvents { get; set; }
        public bool LoadCanLogEvents { get; set; }
        /// <summary>
        /// StopBorders is backed by m_stopBorders. That field starts at 100 when the parameterless
        /// constructor is used or when the optional stopBorders argument is left out.
        /// </summary>
        public int StopBorders
        {
            get { return m_stopBorders; }
            set { m_stopBorders = value; }
        }

        int m_stopBorders = 100;

        public GetHistoryRequest() { }
        public GetHistoryRequest(DateTimeEx from, DateTimeEx to, List<int> devicesID, bool groupPoints, bool correct, GPSCorrectParams gpsCorrector, bool fromRadio, int requestId, int stopBorders = 100)
        : base(requestId)
        {
            From = from;
            To = to;
            DevicesID = devicesID;
            GPSCorrectParams = gpsCorrector;
            GroupPoints = groupPoints;
            Correct = correct;
            FromRadio = fromRadio;
            m_stopBorders = stopBorders;
        }

        /// <summary>
        /// Delegates every shared argument to the shorter constructor, then sets LoadEvents and
        /// LoadCanLogEvents. The shorter constructor leaves both flags false.
        /// </summary>
        public GetHistoryRequest(DateTimeEx from, DateTimeEx to, List<int> devicesID, bool groupPoints, bool correct, GPSCorrectParams gpsCorrector, bool fromRadio, int requestId, bool loadEvents, bool loadCanLogEvents, int stopBorders = 100):
        this(from, to, devicesID, groupPoints, correct, gpsCorrector, fromRadio, requestId, stopBorders)
        {
            LoadEvents = loadEvents;
            LoadCanLogEvents = loadCanLogEvents;
        }

        public override void Serialize(BinaryWriter writer)
        {
            // Base data goes first, so the request id handled by RequestWithIdBase comes before
            // this command's payload. Deserialize mirrors this by calling base.Deserialize first.
            base.Serialize(writer);
            writer.Write(From);
            writer.Write(To);
            // DevicesID must be non-null here. It is framed as an Int32 count followed by one
            // Int32 per id; for example, ids 5 and 9 write 2, 5 and then 9.
            writer.Write(DevicesID.Count);
            foreach (var value in DevicesID)
            {
                writer.Write(value);
            }
            writer.Write(GroupPoints);
            writer.Write(Correct);
            // GPSCorrectParams is written only when Correct is true, and it must then be non-null.
            // When Correct is false, the slot is missing from the stream entirely rather than
            // written empty.
            if (Correct)
            {
                GPSCorrectParams.Serialize(writer);
            }
            writer.Write(FromRadio);
            writer.Write(m_stopBorders);
            writer.Write(LoadEvents);
            writer.Write(LoadCanLogEvents);
        }
        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            From = reader.ReadDateTimeEx();
            To = reader.ReadDateTimeEx();
            var cnt = reader.ReadInt32();
            DevicesID = new List<int>();
            for (var i = 0; i < cnt; i++)
            {
                DevicesID.Add(reader.ReadInt32());
            }
            GroupPoints = reader.ReadBoolean();
            Correct = reader.ReadBoolean();
            // The correction parameters are read only when the flag says they were written. When
            // Correct is false, GPSCorrectParams keeps whatever value the instance already held.
            if (Correct)
            {
                GPSCorrectParams = new GPSCorrectParams();
                GPSCorrectParams.Deserialize(reader);
            }
            FromRadio = reader.ReadBoolean();
            // The stop borders value, LoadEvents and LoadCanLogEvents are read last, in the same
            // order Serialize wrote them.
            m_stopBorders = reader.ReadInt32();
            LoadEvents = reader.ReadBoolean();
            LoadCanLogEvents = reader.ReadBoolean();
        }
    }
}
