// Stands in for the dispatch server's report queries: the rows it answers a report request with,
// made from the stand-in's state (positions, messages, calls) in the columns the clients read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelneLin.Reporting;
using CylaVan.Objects.Commands.Reports;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Map;
using CylaVan.Objects.Messages;
using CylaVan.Objects.Reporting;
using CylaVan.Objects.Reports;
using CylaVan.Objects.Voice;
using GALVETIX.Time;

namespace CylaVan.StandInServer
{
    public static class ReportRows
    {
        /// <summary>A recordset header and its rows (values in column order).</summary>
        public sealed class Result
        {
            public ReportRecordset Recordset;
            public List<object[]> Rows = new List<object[]>();
        }

        private static ReportRecordset recordset(string name, string columns) =>
            new ReportRecordset(name, columns.Split(' ').Select(c => c.Split(':')).Select(c => new ReportDataColumn(c[0], (ReportColumnTypes)Enum.Parse(typeof(ReportColumnTypes), c[1]))).ToArray());

        /// <summary>
        /// The report's parameters are read by its 009 class (chosen by the report kind); kinds
        /// the stand-in does not query answer no recordset.
        /// </summary>
        public static List<Result> Run(GetReportRequest request, List<object> objects)
        {
            ReportBase report;
            switch (request.ReportType)
            {
                case ReportEnum.GPSByFilter: case ReportEnum.GpsLogs: report = new GPSByFilterReport(request.ReportType, request.ReportName); break;
                case ReportEnum.GPSTraceDetail: case ReportEnum.DriveActivityDetail: case ReportEnum.GpsTraceDetailExport: report = new GPSTraceDetailReport(request.ReportType, request.ReportName); break;
                case ReportEnum.GPSRegion: case ReportEnum.RegionStayingDetailed: report = new GPSRegionReport(request.ReportType, request.ReportName); break;
                case ReportEnum.DevicesIdleTime: case ReportEnum.DevicesIdleTimeDetail: report = new DevicesIdleTimeReport(request.ReportType, request.ReportName); break;
                case ReportEnum.NotifyMessagesByFilter: report = new NotifyMessagesByFilterReport(request.ReportType, request.ReportName); break;
                case ReportEnum.QueryTransmits: report = new TransmitsReport(request.ReportType, request.ReportName); break;
                default: return new List<Result>();
            }
            report.ReadParams(new BinaryReader(new MemoryStream(request.Params)), report.ParamVersion);
            var period = (ReportByPeriodBase)report;
            var devices = objects.OfType<Device>().ToDictionary(d => d.ID);
            // the positions of the report's radios in its period, per radio in time order
            var tracks = (report as ReportByPeriodAndDevices)?.Devices.Where(devices.ContainsKey).Select(id => objects.OfType<GPSInfo>()
                .Where(g => g.DeviceID == id && g.InfoDate >= period.DateBeg && g.InfoDate <= period.DateEnd).OrderBy(g => g.InfoDate.UtcDateTime).ToList()).ToList();
            var result = new Result();
            switch (report)
            {
                case GPSByFilterReport _:
                    result.Recordset = recordset("positions", "device_id:Integer name:String date:Datetime latitude:Double longitude:Double altitude:Double speed:Double direction:Integer description:String");
                    result.Rows.AddRange(tracks.SelectMany(t => t).OrderBy(g => g.InfoDate.UtcDateTime).Select(g => new object[] { g.DeviceID, devices[g.DeviceID].Name, g.InfoDate, g.Latitude, g.Longitude, g.Altitude, g.Speed, g.Direction, string.Empty }));
                    break;
                case GPSTraceDetailReport _:
                    // a drive from one position to the next when the radio moved, else a stop there
                    result.Recordset = recordset("DATA", "device_id:Integer name:String date_beg:Datetime date_end:Datetime delta_time:TimeSpan delta_location:Double action:Byte latitude:Double longitude:Double description:String");
                    foreach (var track in tracks)
                        for (int i = 1; i < track.Count; i++)
                        {
                            double km = BelneLin.GPSUtils.CalcDelta(track[i - 1].Latitude, track[i - 1].Longitude, track[i].Latitude, track[i].Longitude);
                            result.Rows.Add(new object[] { track[i].DeviceID, devices[track[i].DeviceID].Name, track[i - 1].InfoDate, track[i].InfoDate, track[i].InfoDate - track[i - 1].InfoDate,
                                km, (byte)(km > 0 ? ActionTypes.Drive : ActionTypes.Stop), track[i - 1].Latitude, track[i - 1].Longitude, string.Empty });
                        }
                    break;
                case DevicesIdleTimeReport idle:
                    // each position with the time until the next one: idle at or below the idle speed, else moving
                    result.Recordset = recordset("DATA", "device_id:Integer name:String date:Datetime active:Boolean latitude:Double longitude:Double speed:Double description:String action:Integer idle_time:Long move_time:Long");
                    foreach (var track in tracks)
                        for (int i = 0; i + 1 < track.Count; i++)
                        {
                            long ticks = (track[i + 1].InfoDate - track[i].InfoDate).Ticks;
                            bool isIdle = track[i].Speed <= idle.IdleSpeed;
                            result.Rows.Add(new object[] { track[i].DeviceID, devices[track[i].DeviceID].Name, track[i].InfoDate, devices[track[i].DeviceID].IsActive, track[i].Latitude, track[i].Longitude,
                                track[i].Speed, string.Empty, 0, isIdle ? ticks : 0L, isIdle ? 0L : ticks });
                        }
                    break;
                case GPSRegionReport regions:
                    // each stay: the positions in a row inside the region's bounds, at least MinDuration long
                    result.Recordset = recordset("DATA", "device_id:Integer name:String region:String date_beg:Datetime date_end:Datetime delta_time:TimeSpan");
                    foreach (var region in regions.Regions.Select(r => objects.OfType<RestrictedMapObject>().FirstOrDefault(o => o.ID == r.ID) ?? r))
                    {
                        region.RecalculateBounds();
                        foreach (var track in tracks)
                            for (int i = 0, j; i < track.Count; i = j + 1)
                            {
                                for (j = i; j < track.Count && inside(region, track[j]); j++) { }
                                if (j > i && track[j - 1].InfoDate - track[i].InfoDate >= regions.MinDuration)
                                    result.Rows.Add(new object[] { track[i].DeviceID, devices[track[i].DeviceID].Name, region.Name, track[i].InfoDate, track[j - 1].InfoDate, track[j - 1].InfoDate - track[i].InfoDate });
                            }
                    }
                    break;
                case NotifyMessagesByFilterReport messages:
                    result = notifications(objects, period, m => (messages.NotifyClass == 0 || (m.NotifyClass & messages.NotifyClass) != 0)
                        && m.Text.IndexOf(messages.Filter ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0 && (messages.Devices.Count == 0 || messages.Devices.Contains(m.DeviceID)));
                    break;
                case TransmitsReport calls:
                    result = notifications(objects, period, m => m.NotifyClass == NotifyClass.Voice
                        && (calls.Types.Count == 0 || calls.Types.Contains(m.NotifyType == NotifyTypes.CallGroup ? CallTypes.GroupCall : CallTypes.PrivateCall))
                        && (calls.Initializers.Count == 0 || calls.Initializers.Any(c => same(c, m.SenderContact)))
                        && (calls.Targets.Count == 0 || calls.Targets.Any(c => same(c, m.RecipientContact))));
                    break;
            }
            return new List<Result> { result };
        }

        private static bool same(BelneLin.Objects.ContactInfo a, BelneLin.Objects.ContactInfo b) => a.ContactType == b.ContactType && a.ContactId == b.ContactId;

        /// <summary>The messages and calls of the period in the columns of a notification record (NotifyMessage(record)).</summary>
        private static Result notifications(List<object> objects, ReportByPeriodBase period, Func<NotifyMessage, bool> match)
        {
            var result = new Result
            {
                Recordset = recordset("messages", "id:Long protocol:Integer is_out:Boolean severity:Integer sender_contact:String recipient_contact:String text:String date:Datetime " +
                    "device_id:Integer is_delivered:Boolean audio_record_id:String message_type:Integer message_data:String master_station_id:Guid master_station_name:String comment:String " +
                    "extended_note:Array gps_date:Datetime latitude:Double longitude:Double beacon_info:String")
            };
            foreach (var m in objects.OfType<NotifyMessage>().Where(m => m.Date >= period.DateBeg && m.Date <= period.DateEnd && match(m)).OrderBy(m => m.Date.UtcDateTime))
                result.Rows.Add(new object[] { m.NotifyID, (int)m.NotifyClass, m.IsOut, (int)m.Severity, m.SenderContact.SaveToString(), m.RecipientContact.SaveToString(), m.Text, m.Date,
                    m.DeviceID, m.IsDelivered, m.AudioRecordID ?? string.Empty, (int)m.NotifyType, m.NotifyData ?? string.Empty, m.MasterStationId, m.MasterStationName ?? string.Empty, string.Empty,
                    null, null, 0.0, 0.0, null });
            return result;
        }

        private static bool inside(RestrictedMapObject region, GPSInfo g) =>
            g.Latitude >= region.Bounds.MinLat && g.Latitude <= region.Bounds.MaxLat && g.Longitude >= region.Bounds.MinLon && g.Longitude <= region.Bounds.MaxLon;
    }
}
