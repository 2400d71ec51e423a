/*
 * Asks for a report. The sender writes the report type, name, a request id, then the report's
 * parameters. The receiver does not rebuild the report: it keeps the name and takes every
 * remaining byte of the stream as raw Params.
 */
using CylaVan.Objects.Reporting;
using BelneLin.Network;
using System.IO;
using BelneLin.Reporting;
using BelneLin.Helpers;

namespace CylaVan.Objects.Commands.Reports
{
	public class GetReportRequest : RequestBase
	{
		public override CommandEnum Command => CommandEnum.GetReport;

		/// <summary>
		/// Report is set only by the sending constructor. ReportName and Params are filled only by
		/// Deserialize.
		/// </summary>
		public ReportBase Report { get; private set; }
		public string ReportName { get; private set; }
		public ReportEnum ReportType { get; private set; }
		public int RequestID { get; private set; }
		public byte[] Params { get; private set; }

		/// <summary>
		/// Запрос отчета по параметрам
		/// </summary>
		public GetReportRequest()
        {
         
        }

		/// <summary>
		/// Запрос отчета по параметрам
		/// </summary>
		public GetReportRequest(ReportBase report, ReportEnum type, int requestId)
		{
			Report = report;
			ReportType = type;
			RequestID = requestId;
		}
		
		/// <summary>
		/// Сериализованный объект
		/// </summary>
		public override void Serialize(BinaryWriter writer)
		{
			// The type goes out as a 2-byte short, then the name as a string, then a 4-byte
			// RequestID. Serialize needs Report to be a ReportClient, because the next step casts
			// it.
			writer.Write((short)ReportType);
			writer.Write(Report.Name);
			writer.Write(RequestID);
			((ReportClient)Report).WriteParams(writer);
		}

		/// <summary>
		/// Десериализованный объект
		/// </summary>
		public override void Deserialize(BinaryReader reader)
        {
			ReportType = (ReportEnum)reader.ReadInt16();
			ReportName = reader.ReadString();
			RequestID = reader.ReadInt32();
			// For example, a stream of 100 bytes with the position at 30 after the header gives 70
			// bytes of Params. This needs a seekable stream, and the parameters must be the last
			// thing in it.
			var paramsLen = (int)(reader.BaseStream.Length - reader.BaseStream.Position);
            Params = reader.ReadBytes(paramsLen);
        }
    }
}
