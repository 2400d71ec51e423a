using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using BelneLin.AsyncQueue;
using BelneLin.Common;
using BelneLin.Helpers;
using BelneLin.Network;
using BelneLin.Network.Audio;
using BelneLin.Network.IP;
using BelneLin.Network.Map;
using BelneLin.Network.Motorola;
using BelneLin.Reporting;
using BelneLin.Scheduler;
using GALVETIX.Time;
using Xunit;

namespace BelneLin.Tests
{
    public class CoreTests
    {
        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 500 && !condition(); i++) Thread.Sleep(10);
            return condition();
        }

        [Fact]
        public void Queue_ProcessesInOrderOnItsThread_StopForceDropsPending()
        {
            var done = new List<int>();
            var gate = new ManualResetEventSlim();
            int caller = Thread.CurrentThread.ManagedThreadId, worker = caller;
            var queue = new AQueue<string>("test", true, s =>
            {
                worker = Thread.CurrentThread.ManagedThreadId;
                gate.Wait();
                lock (done) done.Add(int.Parse(s));
            });
            queue.EnqueueItem("0");
            Assert.Equal(0, queue.ItemCount);              // not started: dropped
            queue.StartQueue();
            for (int i = 1; i <= 3; i++) queue.EnqueueItem(i.ToString());
            gate.Set();
            Assert.True(WaitFor(() => { lock (done) return done.Count == 3; }));
            Assert.Equal(new[] { 1, 2, 3 }, done);
            Assert.NotEqual(caller, worker);

            gate.Reset();
            queue.EnqueueItem("4");
            queue.EnqueueItem("5");
            Thread.Sleep(100);
            queue.StopForce();
            gate.Set();
            Thread.Sleep(100);
            Assert.DoesNotContain(5, done);
        }

        [Fact]
        public void Scheduler_RepeatsRepeatableTasks_RunsOthersOnce()
        {
            int repeated = 0, once = 0;
            var scheduler = new Scheduler.Scheduler();
            scheduler.AddTask(new SchedulerTask(TimeSpan.FromMilliseconds(50), true, () => Interlocked.Increment(ref repeated)));
            scheduler.AddTask(new SchedulerTask(TimeSpan.FromMilliseconds(50), false, () => Interlocked.Increment(ref once)));
            Assert.True(WaitFor(() => repeated >= 3));
            scheduler.Stop();
            Assert.Equal(1, once);
            int stopped = repeated;
            Thread.Sleep(300);
            Assert.Equal(stopped, repeated);
        }

        [Fact]
        public void RtpClients_ExchangePacketsOverUdp_ServerRoutesBySsrc()
        {
            var received = new List<IRTPPacket>();
            var a = new RTPClient();
            var b = new RTPClient((client, from, packet) => { lock (received) received.Add(packet); });
            try
            {
                a.OpenUdp(IPAddress.Loopback);
                b.OpenUdp(IPAddress.Loopback);
                a.Bind(b.LocalEndPoint);
                a.Send(new RTPPacketOut(8, new byte[] { 1, 2, 3, 4 }) { SSRC = 77, SequenceNumber = 5 });
                Assert.True(WaitFor(() => { lock (received) return received.Count > 0; }));
                Assert.Equal(77u, received[0].SSRC);
                Assert.Equal(8, received[0].PayloadType);
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, received[0].Payload);
            }
            finally
            {
                a.Dispose();
                b.Dispose();
            }

            var server = new RTPServer(null);
            server.Open(AudioProtocolTypes.Udp, false, IPAddress.Loopback);
            IRTPPacket audio = null, video = null;
            server.Subscribe(Guid.NewGuid(), 1, p => audio = p, 2, p => video = p);
            server.ProcessPacket(null, null, new RTPPacketOut(0, new byte[1]) { SSRC = 2 });
            Assert.Null(audio);
            Assert.Equal(2u, video.SSRC);
            server.Dispose();
        }

        [Fact]
        public void IpPackets_RenderAndParse_WithValidChecksums()
        {
            var udp = new UDPPacket { SourcePort = 4001, DestinationPort = 4007, SourceAddress = IPAddress.Parse("12.0.0.1"), DestinationAddress = IPAddress.Parse("12.0.1.2"), Data = new byte[] { 9, 8, 7 } };
            var ip = new IPPacket { IPProtocol = ProtocolType.Udp, SourceAddress = udp.SourceAddress, DestinationAddress = udp.DestinationAddress, TimeToLive = 64, Data = udp.Render() };
            byte[] raw = ip.Render();
            var parsedIp = new IPPacket(raw, 0);
            Assert.True(parsedIp.IsValidCRC);
            Assert.Equal(ProtocolType.Udp, parsedIp.IPProtocol);
            var parsedUdp = new UDPPacket(parsedIp.Data, 0, parsedIp.SourceAddress, parsedIp.DestinationAddress);
            Assert.True(parsedUdp.IsValidCRC);
            Assert.Equal(4007, parsedUdp.DestinationPort);
            Assert.Equal(new byte[] { 9, 8, 7 }, parsedUdp.Data);
        }

        [Fact]
        public void Mototrbo_RadioIdAddressPortAndRangeRules()
        {
            IPAddress radio = CAINetwork.GetAddressByRadioID(0x010203);
            Assert.Equal(new byte[] { CAINetwork.NetworkID, 1, 2, 3 }, radio.GetAddressBytes());
            Assert.Equal(0x010203, CAINetwork.GetIdByAddress(radio));
            Assert.Equal(MotorolaPortTypes.TMS, MotorolaPortConverter.Convert(MotorolaPortConverter.Convert(MotorolaPortTypes.TMS)));
            var range = IPAddressRange.Parse("10.1.0.0/16");
            Assert.True(range.Contains(IPAddress.Parse("10.1.255.3")));
            Assert.False(range.Contains(IPAddress.Parse("10.2.0.1")));
            Assert.False(IPAddressRange.TryParse("10.1.0.0/40", out _, out string error));
            Assert.NotNull(error);

            var route = new NetworkRouteInfo(IPAddress.Parse("12.0.0.0"), IPAddress.Parse("255.0.0.0"), IPAddress.Parse("192.168.1.1"));
            var node = new XmlDocument().MarkingXmlDocument();
            route.Serialize(node);
            var copy = new NetworkRouteInfo();
            copy.Deserialize(node);
            Assert.Equal(route.Gateway, copy.Gateway);
            var memory = new MemoryStream();
            route.Serialize(new BinaryWriter(memory));
            memory.Position = 0;
            copy.Deserialize(new BinaryReader(memory));
            Assert.Equal(route.Address, copy.Address);
        }

        [Fact]
        public void ServerLoader_WritesOnlyItsOwnChunksInOrder()
        {
            var loader = new ServerLoader(5);
            loader.GetData(null, new ServerLoaderDataEventArgs(5, new byte[] { 1, 2 }));
            loader.GetData(null, new ServerLoaderDataEventArgs(6, new byte[] { 9 }));
            loader.GetData(null, new ServerLoaderDataEventArgs(5, new byte[] { 3 }));
            string target = Path.GetTempFileName();
            File.Delete(target);
            Assert.True(loader.CopyAndCloseFile(target, out string error), error);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(target));
            File.Delete(target);
        }

        [Fact]
        public void Helpers_NaturalSortAndPttPriorityRule()
        {
            var names = new List<string> { "Radio 10", "radio 2", "Radio 1" };
            names.Sort(StringLogicalComparer.Compare);
            Assert.Equal(new[] { "Radio 1", "radio 2", "Radio 10" }, names);
            Assert.True(PttPriorityHelper.TestAllowInterrupt(5, 2, false));    // higher priority interrupts
            Assert.False(PttPriorityHelper.TestAllowInterrupt(2, 5, true));    // lower does not
            Assert.False(PttPriorityHelper.TestAllowInterrupt(1, 1, true));    // 1 can't be interrupted
            Assert.True(PttPriorityHelper.TestAllowInterrupt(11, 9, false));   // 11 always can
            Assert.Equal(PttPriorityHelper.TestAllowInterrupt(0, 6, true), PttPriorityHelper.TestAllowInterrupt(6, 6, true));
        }

        [Fact]
        public void Report_RecordFromAReaderTakesADateTimeColumn()
        {
            var table = new DataTable();
            table.Columns.Add("At", typeof(DateTime));
            table.Rows.Add(new DateTime(2024, 3, 1, 12, 30, 0, DateTimeKind.Utc));
            var reader = table.CreateDataReader();
            var recordset = new ReportRecordset("DATA0", reader);
            reader.Read();
            var at = Assert.IsType<DateTimeEx>(new ReportDataRecord(recordset, reader)["At"]);
            Assert.Equal(new DateTime(2024, 3, 1, 12, 30, 0), at.UtcDateTime);
        }
    }
}
