using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using GALVETIX.Common;
using GALVETIX.Common.Helpers;
using GALVETIX.Common.Logger;
using GALVETIX.Common.Mmf;
using GALVETIX.Common.Threading;
using GALVETIX.Time;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GALVETIX.Common.Tests
{
    public class CommonTests
    {
        [Fact]
        public void StyleLists_ArePackUrisInMergeOrder()
        {
            var lists = new[] { IconsAndColorScheme.Enterprise, BaseWidgetStyles.Enterprise, WindowsControls.Enterprise, ApplicationSpecificStyles.Enterprise, CompositeConsoleStyles.Enterprise, ApplicationSpecificStyles.Watch };
            Assert.Equal(new[] { 2, 5, 4, 17, 8, 1 }, lists.Select(l => l.Count()));
            Assert.All(lists.SelectMany(l => l), uri => Assert.Matches(@"^/[A-Za-z.]+;component/.+\.xaml$", uri));
            var appStyles = ApplicationSpecificStyles.Enterprise.ToList();
            Assert.True(appStyles.FindIndex(u => u.Contains("Default/EnhancedTextBox")) < appStyles.FindIndex(u => u.Contains("Custom/EnhancedTextBox")));
        }

        [Fact]
        public void LoggerFile_WritesOnlyFromItsLevelUp()
        {
            var path = Path.Combine(Path.GetTempPath(), "galvetix-common-" + Guid.NewGuid() + ".log");
            try
            {
                ILogger logger = new LoggerMulti(new LoggerFile(path) { LoggingLevel = LogSeverity.Warning });
                logger.WriteLog(LogSeverity.Debug, "quiet entry");
                logger.WriteLog(LogSeverity.Error, "loud entry");
                for (int i = 0; i < 100 && !(File.Exists(path) && File.ReadAllText(path).Contains("loud entry")); i++)
                    Thread.Sleep(50);
                Thread.Sleep(200);
                var text = File.ReadAllText(path);
                Assert.Contains("Error: loud entry", text);
                Assert.DoesNotContain("quiet entry", text);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void LockManager_ReadWaitsForWriterAndLockTimesOut()
        {
            var obj = new object();
            LockManager.BeginWrite(obj);
            var reader = Task.Run(() => { LockManager.BeginRead(obj); LockManager.EndRead(obj); });
            Assert.False(reader.Wait(200));
            LockManager.EndWrite(obj);
            Assert.True(reader.Wait(3000));
            // A writer that gives up on a held read lock leaves it open to further readers.
            var read = new object();
            LockManager.BeginRead(read);
            Assert.Throws<Exception>(() => Task.Run(() => LockManager.BeginWrite(read)).GetAwaiter().GetResult());
            Assert.True(Task.Run(() => { LockManager.BeginRead(read); LockManager.EndRead(read); }).Wait(1000));
            LockManager.EndRead(read);
            using (var held = LockManager.Lock(obj))
                Assert.Throws<Exception>(() => Task.Run(() => LockManager.Lock(obj, TimeSpan.FromMilliseconds(50))).GetAwaiter().GetResult());
        }

        [Fact]
        public void MmfRecords_WrittenToMappedFileAndReadBack()
        {
            var first = new MmfRecord(1, false, Guid.NewGuid(), Guid.Empty, "привет, こんにちは", new byte[] { 1, 2, 3 });
            var second = new MmfRecord(2, true, Guid.NewGuid(), first.OwnGuid, new byte[0]);
            var name = "galvetix-common-test-" + Guid.NewGuid().ToString("N");
            var payload = new List<MmfRecord> { first, second }.GetComplexBytes();
            byte[] read;
            using (var writer = new MmfWriter(name, payload.Length + 10240))
            {
                writer.Open();
                writer.Write("header", payload);
                using (var map = System.IO.MemoryMappedFiles.MemoryMappedFile.OpenExisting(name))
                using (var view = map.CreateViewAccessor())
                {
                    Assert.Equal(6, view.ReadInt32(0));
                    read = new byte[view.ReadInt32(4)];
                    view.ReadArray(8 + 6, read, 0, read.Length);
                }
            }

            var records = read.GetSubArray(4, read.Length - 4).GetListOfMmfRecords(BitConverter.ToInt32(read, 0));
            Assert.Equal(new[] { 1, 2 }, records.Select(r => r.Id));
            Assert.Equal(first.Message, records[0].Message);
            Assert.Equal(new byte[] { 1, 2, 3 }, records[0].Data);
            Assert.Equal(first.OwnGuid, records[1].PrevGuid);
            Assert.True(records[1].IsConfirmOnly);
            Assert.True(DateHelper.IsEqual(first.RecordDate, records[0].RecordDate, 1, DateInterval.Second));

            var broken = first.Pack();
            broken[0] = 0xFF;
            Assert.Throws<ArgumentException>(() => MmfRecord.Unpack(broken));
        }

        [Fact]
        public void DateHelper_ComparesWithinPrecisionAndExpires()
        {
            var now = DateTimeEx.Now;
            Assert.True(DateHelper.IsEqual(now, now.AddSeconds(59), 1, DateInterval.Minute));
            Assert.False(DateHelper.IsEqual(now, now.AddSeconds(61), 1, DateInterval.Minute));
            Assert.True(DateHelper.TimeExpired(now.AddHours(-2), 1, DateInterval.Hour));
            Assert.False(DateHelper.TimeExpired(now.AddHours(-2), TimeSpan.FromHours(3)));
            Assert.False(DateHelper.TimeExpired(now.AddHours(1), 0));
        }
    }
}
