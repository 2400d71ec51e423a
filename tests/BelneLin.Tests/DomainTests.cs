using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using BelneLin.CrossPatch;
using BelneLin.Database;
using BelneLin.ExportData.GoogleEarth;
using BelneLin.ExportData.Nmea;
using BelneLin.Map;
using BelneLin.Map.CoordinateConverter;
using BelneLin.Notifications;
using BelneLin.Pop3;
using BelneLin.Reporting;
using BelneLin.SMS;
using BelneLin.Status;
using BelneLin.Status.AudioPath;
using BelneLin.Swift;
using BelneLin.Swift.Conditions;
using BelneLin.Swift.Config;
using BelneLin.Swift.Event;
using BelneLin.Swift.Functions;
using BelneLin.SwiftV2.Agent;
using BelneLin.SwiftV2.Audio;
using BelneLin.ZebraPrinter;
using GALVETIX.Time;
using Xunit;

namespace BelneLin.Tests
{
    /// <summary>
    /// The domain half of 012: coordinates, Swift codec, audio container, exports, station
    /// configuration, reports, database settings and mail.
    /// </summary>
    public class DomainTests
    {
        [Fact]
        public void Coordinates_UtmAndEcefAgreeWithKnownPoints()
        {
            // Eiffel Tower: UTM 31U 448250.58 E 5411951.59 N (Krüger series).
            UTMConvertion.WGS84toUTM(48.85837, 2.294481, out double e, out double n, out int zone, out string band, out bool north);
            Assert.Equal((31, "U", true), (zone, band, north));
            Assert.Equal(448250.58, e, 1);
            Assert.Equal(5411951.59, n, 1);
            UTMConvertion.UtmToWgs84(zone, north, e, n, out double lat, out double lon);
            Assert.Equal(48.85837, lat, 4);
            Assert.Equal(2.294481, lon, 4);

            var ecef = new ECEFRef(new LatLng(0, 0, 0, BelneLin.Map.CoordinateConverter.Datum.WGS84Datum.Instance));
            Assert.Equal(6378137, ecef.X, 3);
            LatLng back = new ECEFRef(4201000, 172460, 4780100).ToLatLng();
            Assert.Equal(48.8, back.Latitude, 0);

            // SK-42 round trip in a two-digit zone (61.4°E is zone 11, x about 11 400 000).
            CK42Convertion.ConvertToCK42(55.16, 61.4, out double skY, out double skX);
            Assert.Equal(11, (int)(skX / 1000000));
            CK42Convertion.ConvertToWgs84(skX, skY, out double skLon, out double skLat);
            Assert.Equal(61.4, skLon, 4);
            Assert.Equal(55.16, skLat, 4);
        }

        [Fact]
        public void SwiftCodec_VarIntsStringsAndEventsRoundTrip()
        {
            var stream = new MemoryStream();
            Formatter.PackU32var(stream, 300);
            Formatter.PackS32var(stream, -2);
            Formatter.PackUnicodeString(stream, "Hé");
            byte[] bytes = stream.ToArray();
            Assert.Equal(new byte[] { 0xAC, 0x02, 0x03, 0x48, 0xE9, 0x01, 0x00 }, bytes);
            int offset = 0;
            Assert.Equal(300u, bytes.UnPackU32var(ref offset));
            Assert.Equal(-2, Formatter.UnPackS32var(bytes, ref offset));
            Assert.Equal("Hé", Formatter.UnPackUnicodeString(bytes, ref offset));

            // 6 data bits in the first byte, 0x40 continues, 0x80 is the caller's flag.
            Assert.Equal(0x1C5u, Formatter.UnPackU32varWflags(new byte[] { 0xC5, 0x07 }, 0, Formatter.FirstByteMask.Bits6, out int length));
            Assert.Equal(2, length);

            int start = 0;
            var report = new SwiftEventWReportData(7, 6, new byte[] { 1, 2, 3, 4, 5, 6 }, ref start);
            byte[] wire = report.Render();
            int index = 1;
            uint radio = wire.UnPackU32var(ref index), size = wire.UnPackU32var(ref index);
            var parsed = new List<SwiftEvent>();
            SwiftEventWReportData.UnPuckEvent(parsed, radio, size, wire, ref index);
            var location = Assert.IsType<SwiftEventWLocationReportData>(parsed.Single());
            Assert.Equal(7u, location.RadioId);
            Assert.Equal(wire.Length, index);

            var date = new DateTimeEx(2020, 2, 29, 13, 45, 30, DateTimeExKind.Utc);
            Assert.Equal(date, Formatter.IntToDateTime(Formatter.DateTimeToInt(date)));
            Assert.Throws<InvalidDataException>(() => { int o = 0; new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x01 }.UnPackU32var(ref o); });
        }

        [Fact]
        public void SwiftHandler_RendersConditionsFunctionsAndPoolIndexes()
        {
            var target = new SwiftHandler(42);
            target.SwiftFuns.Add(new SwiftRssiLevelRequestFun());
            var handler = new SwiftHandler(1);
            handler.SwiftConditions.Add(new SwiftDeltaAccelerationCondition { DeltaThreshold = 200 });
            handler.SwiftConditions.Add(new SwiftResultOfTheHandler { HandlerID = 42, Result = SwiftResultOfTheHandler.HandlerResult.Any });
            handler.SwiftFuns.Add(new SwiftExecuteHandlerFromPool { HandlerID = 42 });
            var config = new SwiftConfig();
            config.SwiftHandlersPool.AddRange(new SwiftConfigObj[] { handler, target });

            Assert.True(handler.Validate(config));
            var blocks = new List<BelneLin.Swift.Config.MemBlock>();
            int page = 0;
            handler.ToMemBlocks(blocks, ref page);
            Assert.Equal(new byte[] { 0x84, 0xC8, 0x01, 0x03, 0x01, 0x02, 0x01 }, blocks[0].Data);
            Assert.Equal(1, page);

            byte[] message = BelneLin.Swift.Config.MemBlock.ToMessage(blocks, 64).Single();
            int crcAt = 1;
            Assert.Equal(Formatter.calc_crc16(message, 3, message.Length - 3), Formatter.ReadLeUInt16(message, ref crcAt));

            config.SwiftHandlersPool.Remove(target);
            Assert.False(handler.Validate(config));
        }

        [Fact]
        public void GsmSmsConfig_ShortDataStillRendersEightSlots()
        {
            var entry = new MemoryStream();
            new BelneLin.SwiftV2.Device.Properties.GsmSms { Pin = BelneLin.Swift.Data.SwiftInputPins.Pin1, On = true, Sms = "Alarm" }.RenderParameters(entry);
            int offset = 0;
            var config = new BelneLin.SwiftV1.Device.Properties.GsmSmsConfig(entry.ToArray(), ref offset);
            var output = new MemoryStream();
            config.RenderParameters(output);
            Assert.Equal(8 * 32, output.Length);
            Assert.Equal(entry.ToArray(), output.ToArray().Take(32).ToArray());
            offset = 0;
            var output2 = new MemoryStream();
            new BelneLin.SwiftV2.Device.Properties.GsmSmsConfig(entry.ToArray(), ref offset).RenderParameters(output2);
            Assert.Equal(output.ToArray(), output2.ToArray());
        }

        [Fact]
        public void TnaContainer_WriterOutputReadsBackAndWavIsChecked()
        {
            byte[] pcm = Enumerable.Range(0, 960).Select(i => (byte)i).ToArray();
            byte[] tna = TnaAudioWriter.Create(AudioCodecInfo.PCM8k, null, pcm, new List<SessionParameter>(), new List<ChannelParameter>());
            using (var reader = new TnaAudioReader(tna))
            {
                Assert.Equal(TimeSpan.FromMilliseconds(60), reader.GetSessions()[0].Duration);
                Assert.Equal(pcm, reader.GetPcm8000X16());
            }
            Assert.IsType<Pcm8K16AudioFile>(AudioFile.Create("a.tna", tna));

            Assert.Equal(pcm, AudioFile.Create("a.wav", Wav(8000, pcm)).Payload);
            Assert.Throws<NotSupportedException>(() => AudioFile.Create("b.wav", Wav(16000, pcm)));
        }

        private static byte[] Wav(int rate, byte[] data)
        {
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + data.Length); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
            w.Write(Encoding.ASCII.GetBytes("data")); w.Write(data.Length); w.Write(data);
            return stream.ToArray();
        }

        [Fact]
        public void AgentRecord_IsReadOnlyWithMatchingCrcs()
        {
            var stream = new MemoryStream();
            foreach (int size in new[] { 12, 12, 28 })
            {
                var payload = new byte[size];
                payload[0] = size == 12 && stream.Length == 0 ? (byte)BelneLin.SwiftV2.Agent.Properties.EModels.SwiftOB : (byte)0;
                var w = new BinaryWriter(stream);
                w.Write(Formatter.calc_crc16(payload));
                w.Write(payload);
            }
            byte[] record = stream.ToArray();
            Assert.IsType<CSwiftTransfer>(BaseDevice.OnReadData(record));
            record[20] ^= 1;
            Assert.Null(BaseDevice.OnReadData(record));
        }

        [Fact]
        public void KmlAndNmea_TwoPositionsAreWritten()
        {
            string dir = Path.Combine(Path.GetTempPath(), "kml" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var kml = new KmlDocument { FileName = Path.Combine(dir, "track.kml") };
            kml.AddPlacemark("R1", 2.2945, 48.8584, "1", "10", "now", "first");
            kml.AddPlacemark("R2", -0.1276, 51.5072, "2", "20", "now", "second");
            kml.Save();
            var doc = new XmlDocument();
            doc.Load(kml.FileName);
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("k", "http://earth.google.com/kml/2.2");
            // The placemarks are written in the KML namespace, under the template's "Base" folder.
            Assert.Equal(2, doc.SelectNodes("//k:Folder[k:name='Base']/k:Placemark", ns).Count);

            string nmea = Path.Combine(dir, "track.nmea");
            var time = new DateTimeEx(2021, 5, 1, 12, 30, 15, DateTimeExKind.Utc);
            NmeaDocument.AddGPGGA(nmea, time, 48.5, 2.25);
            NmeaDocument.AddGPGLL(nmea, -33.5, -70.75, time);
            string[] lines = File.ReadAllLines(nmea);
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("$GPGGA,123015.00,4830.0000,N,00215.0000,E,", lines[0]);
            Assert.StartsWith("$GPGLL,3330.0000,S,07045.0000,W,", lines[1]);
            string body = lines[1].Substring(1, lines[1].IndexOf('*') - 1);
            Assert.EndsWith(NmeaDocument.CalcChecksum(body), lines[1]);
        }

        [Fact]
        public void StationConfig_XmlAndBinaryRoundTrip()
        {
            var repeater = new StationInfoMototrboRepeater { Name = "Site 1", SystemType = SystemTypes.CapacityPlus };
            repeater.AudioPaths.Add(new StationInfoMototrboSlot { SlotId = 1, PrivacyKeyId = 0x0203 });
            repeater.Slots[1].RadioConfig.RadioGroups = new long[] { 10, 20 };
            var doc = new XmlDocument();
            XmlElement node = doc.AppendChild(doc.CreateElement("Station")) as XmlElement;
            repeater.Serialize(node);
            var copy = new StationInfoMototrboRepeater();
            copy.Deserialize(node);
            Assert.True(copy.EqualsContent(repeater));
            Assert.Equal(0x0203, copy.AudioPaths.Single().PrivacyKeyId);

            var path = new AudioPathInfo { PathType = AudioPathType.PrivateCall, TargetId = 5, PrivacyUsed = true };
            path.PrivacyKeyIdByRadioId.Add(new PrivacyRadioKeyInfo { RadioId = 7, KeyId = 3 });
            XmlElement pathNode = doc.CreateElement("AudioPath");
            path.Serialize(pathNode);
            var pathCopy = new AudioPathInfo();
            pathCopy.Deserialize(pathNode);
            Assert.Equal((path.Id, 5u, 3), (pathCopy.Id, pathCopy.TargetId, pathCopy.PrivacyKeyIdByRadioId.Single().KeyId));
            pathNode.SelectSingleNode("Privacy/KeyIdByRadioId").Attributes.RemoveNamedItem("KeyId");
            Assert.Throws<ArgumentNullException>(() => new AudioPathInfo().Deserialize(pathNode));

            // A target above int.MaxValue is written as a negative int and must load back.
            var cloud = new StationInfoCloud { Name = "Cloud" };
            cloud.AudioPaths.Add(new AudioPathInfo { PathType = AudioPathType.GroupCall, TargetId = 3000000000u });
            XmlElement cloudNode = doc.CreateElement("Cloud");
            cloud.Serialize(cloudNode);
            var cloudCopy = new StationInfoCloud();
            cloudCopy.Deserialize(cloudNode);
            Assert.Equal(3000000000u, cloudCopy.AudioPaths.Single().TargetId);

            var status = new ServerStatus();
            var system = new SystemInfo();
            system.Channels.Add(new ServiceInfo { Type = ServiceTypes.Repeater, StationType = StationTypes.MobileRepeater });
            system.Channels[0].State.Active = true;
            system.Channels[0].RadioMode.Config.Zones.Add(new RadioZone(1, "Z") { Channels = { new RadioChannel(2, "C", 9) { Frequency = 446006250 } } });
            status.Systems.Add(system);
            var stream = new MemoryStream();
            status.Serialize(new BinaryWriter(stream));
            stream.Position = 0;
            ServiceInfo service = new ServerStatus(new BinaryReader(stream)).GetAllServices().Single();
            Assert.True(service.State.Active);
            Assert.Equal(446006250ul, service.RadioMode.Config.Zones[0].Channels[0].Frequency);
        }

        [Fact]
        public void ContactInfo_ConfigStringParsesBack_EqualContactsHashAlike()
        {
            var mail = new BelneLin.Objects.ContactInfo(BelneLin.Objects.ContactTypes.Email, "dispatch@example.com", "Dispatch");
            var mailCopy = BelneLin.Objects.ContactInfo.Parse(mail.SaveToString());
            Assert.Equal(("dispatch@example.com", Guid.Empty, "Dispatch"), (mailCopy.ContactIdStr, mailCopy.SystemId, mailCopy.Caption));

            Guid system = Guid.NewGuid();
            var sited = new BelneLin.Objects.ContactInfo(BelneLin.Objects.ContactTypes.Email, "dispatch@example.com", system, 3, "Dispatch");
            var sitedCopy = BelneLin.Objects.ContactInfo.Parse(sited.SaveToString());
            Assert.Equal(("dispatch@example.com", system, 3), (sitedCopy.ContactIdStr, sitedCopy.SystemId, sitedCopy.SiteId));

            // Radio contacts are equal whatever their system, so they must hash alike.
            var radio = new BelneLin.Objects.ContactInfo(BelneLin.Objects.ContactTypes.Radio, 5, Guid.NewGuid(), 1, "R5");
            var sameRadio = new BelneLin.Objects.ContactInfo(BelneLin.Objects.ContactTypes.Radio, 5, Guid.NewGuid(), 2, "R5");
            Assert.True(radio.Equals(sameRadio));
            Assert.Contains(sameRadio, new HashSet<BelneLin.Objects.ContactInfo> { radio });
        }

        [Fact]
        public void SmallObjects_ZebraReplyAndPatchFilter()
        {
            var zebra = new ZebraConfig(Encoding.ASCII.GetBytes("030,1,0,1245,000,1,1,0\r\n001,0,0,1,1,2,6,0\r\n"));
            Assert.Equal((true, false, (ushort)1245, true, true), (zebra.PaperOut, zebra.PauseFlag, zebra.LabelLength, zebra.BufferFull, zebra.RibbonOut));

            var filter = new BinaryPatchFilter { SourceRepeaterId = Guid.NewGuid(), TargetSlotId = 2, PrivateCall = true, TargetId = 99 };
            var doc = new XmlDocument();
            XmlElement node = doc.CreateElement("Filter");
            filter.Serialize(node);
            var copy = new BinaryPatchFilter();
            copy.Deserialize(node);
            Assert.Equal((filter.SourceRepeaterId, (byte)2, true, 99u), (copy.SourceRepeaterId, copy.TargetSlotId, copy.PrivateCall, copy.TargetId));
        }

        [Fact]
        public void Report_RecordsetsAndRecordsTravelAsMessages()
        {
            var columns = new[] { new ReportDataColumn("name", ReportColumnTypes.String), new ReportDataColumn("speed", ReportColumnTypes.Double), new ReportDataColumn("at", ReportColumnTypes.Datetime) };
            var recordset = new ReportRecordset("DATA0", columns);
            var server = new FixedReport(recordset, new ReportDataRecord(recordset, "R1", 12.5, new DateTimeEx(2020, 1, 2, DateTimeExKind.Utc)), new ReportDataRecord(recordset, "R2", DBNull.Value));
            var messages = new List<(ReportMessage, byte[])>();
            server.Write((m, b) => messages.Add((m, b)));
            Assert.Equal(new[] { ReportMessage.Recordset, ReportMessage.Record, ReportMessage.Record, ReportMessage.Result }, messages.Select(m => m.Item1).ToArray());

            var received = new ReportRecordset(new BinaryReader(new MemoryStream(messages[0].Item2)));
            received.UnboundColumns.Add(new ReportDataColumn("kmh", ReportColumnTypes.String));
            received.UnboundData += (s, a) => a.Value = a.Record["speed"] + " km/h";
            var first = new ReportDataRecord(received, new BinaryReader(new MemoryStream(messages[1].Item2)));
            var second = new ReportDataRecord(received, new BinaryReader(new MemoryStream(messages[2].Item2)));
            Assert.Equal(("R1", "12.5 km/h"), (first["name"], first["kmh"]));
            Assert.Equal(2020, ((DateTimeEx)first["at"]).UtcDateTime.Year);
            Assert.Equal(DBNull.Value, second["speed"]);
        }

        private class FixedReport : ReportServer
        {
            private readonly ReportRecordset m_recordset;
            private readonly ReportDataRecord[] m_records;
            public FixedReport(ReportRecordset recordset, params ReportDataRecord[] records) { m_recordset = recordset; m_records = records; }
            protected override IEnumerable<ReportRecordset> GetRecordsets() { yield return m_recordset; }
            protected override IEnumerable<ReportDataRecord> GetRecords(ReportRecordset recordset) => m_records;
        }

        [Fact]
        public void Database_SettingsRoundTrip()
        {
            var settings = new DbProperties(new BelneLin.Network.NetworkCrypter(), ServerType.MSSQL, "Dispatch") { Server = "127.0.0.1", LoginType = LoginType.SQL, Username = "sa", Password = "p@ss" };
            var doc = new XmlDocument();
            XmlElement root = doc.AppendChild(doc.CreateElement("Db")) as XmlElement;
            settings.Save(doc, root);
            Assert.DoesNotContain("p@ss", doc.OuterXml);
            var loaded = new DbProperties(new BelneLin.Network.NetworkCrypter(), ServerType.MSSQL);
            loaded.Load(root);
            Assert.Equal(settings.ConnectionString, loaded.ConnectionString);

            // A password with ';' and a quote survives the connection string and reads back whole.
            settings.Password = "pa;ss'word";
            Assert.Equal("pa;ss'word", new System.Data.SqlClient.SqlConnectionStringBuilder(settings.ConnectionString).Password);
            Assert.Equal("pa;ss'word", new DbProperties(new BelneLin.Network.NetworkCrypter(), settings.ConnectionString).Password);

            // The backup schedule (days and start time) is saved and read back.
            var backup = new BelneLin.Objects.Database.BackupDatabaseInfo { BackupEnabled = true, DaysOfWeekAsByte = 34, StartTime = new TimeSpan(2, 30, 0) };
            XmlElement backupNode = root.AppendChild(doc.CreateElement("Backup")) as XmlElement;
            backup.Serialize(backupNode);
            var backupCopy = new BelneLin.Objects.Database.BackupDatabaseInfo();
            backupCopy.Deserialize(backupNode);
            Assert.Equal(new[] { DayOfWeek.Monday, DayOfWeek.Friday }, backupCopy.DaysOfWeek.ToArray());
            Assert.Equal(new TimeSpan(2, 30, 0), backupCopy.StartTime);
        }

        [Fact]
        public void Notifications_Pop3MailArrivesAndInactiveGatewaysRefuse()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var server = new Thread(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream);
                    var writer = new StreamWriter(stream) { NewLine = "\r\n", AutoFlush = true };
                    writer.WriteLine("+OK ready");
                    for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                    {
                        if (line.StartsWith("STAT")) writer.WriteLine("+OK 1 120");
                        else if (line.StartsWith("RETR")) writer.Write("+OK\r\nFrom: Radio <radio@example.com>\r\nSubject: =?utf-8?B?QWxhcm0gw6Q=?=\r\n\r\nUnit 7 down\r\n.\r\n");
                        else { writer.WriteLine("+OK"); if (line.StartsWith("QUIT")) break; }
                    }
                }
            });
            server.Start();

            var manager = new NotificationManager();
            var received = new List<IncomingEmailMessage>();
            manager.MessageRecieved += (s, e) => received.Add(e.Message);
            manager.Init(new IncomingEmailProperties { Server = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port, UseSsl = false, Login = "u", Password = "p" });
            manager.ProcessRecieve();
            server.Join(5000);
            listener.Stop();
            Assert.Equal(("radio@example.com", "Alarm ä", "Unit 7 down"), (received.Single().From, received.Single().Subject, received.Single().Text));

            Assert.False(manager.AllowSendEmail);
            Assert.NotNull(new SmtpClientWrapper().TrySendMessage(new List<string> { "a@example.com" }, "s", "t", null));
            Assert.IsType<SmsClickatellClient>(BaseHttpSmsClient.CreateSmsClient(GSMGatewayType.Clickatell, new SmsParams(), null));
            ISmsClient none = BaseHttpSmsClient.CreateSmsClient(GSMGatewayType.None, new SmsParams(), null);
            Assert.False(none.SendMessage("123", "x", out string error));
            Assert.False(string.IsNullOrEmpty(error));
        }
    }
}
