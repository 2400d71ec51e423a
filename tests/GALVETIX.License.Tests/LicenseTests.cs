using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using GALVETIX.License;
using GALVETIX.License.UsbKey;
using GALVETIX.License.UsbKey.Other;
using GALVETIX.Time;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GALVETIX.License.Tests
{
    /// <summary>Every job with the licence absent, as it is here: no service, no valid file, no dongle.</summary>
    public class LicenseTests : IDisposable
    {
        // Declared as the product's feature table declares them (009 LicenseFeatures).
        static readonly LicenseFeature GPS = new LicenseFeature("AllowGPSMonitoring", "GPS Positioning");
        static readonly LicenseFeature Reporting = new LicenseFeature("AllowReporting", "Reports and Statistics");
        static readonly LicenseFeature Tickets = new LicenseFeature("AllowJobTicketing", "Job Ticketing");
        static readonly LicenseFeature Indoor = new LicenseFeature("AllowIndoorMonitoring", "Indoor Positioning");
        static readonly LicenseFeature Army = new LicenseFeature("ArmyIcons", "Army Icons");
        static readonly LicenseFeature Video = new LicenseFeature("AllowVideo", "Video calls", default, FeatureDataTypes.Count, 5);
        static readonly LicenseFeature WebConsole = new LicenseFeature("AllowToUseWebConsole", "Web Console", isFree: true);
        static readonly LicenseFeature Redundancy = new LicenseFeature("UseRedundancyHID", "Redundancy", false, FeatureDataTypes.HwidList, new List<string>(), true);
        static readonly LicenseFeature[] Features = { GPS, Reporting, Tickets, Indoor, Army, Video, WebConsole, Redundancy };

        readonly string m_folder = Path.Combine(Path.GetTempPath(), "lic-" + Guid.NewGuid().ToString("N"));

        public LicenseTests()
        {
            Directory.CreateDirectory(m_folder);
            LicenseService.LicenseService.Address = "http://127.0.0.1:1/LicenseService";
            LicenseValidator.LicenseTestType = LicenseTestTypes.Server;
            LicenseInfo.Initialize(m_folder, string.Empty, Features);
        }

        public void Dispose()
        {
            RalreNexStickKeeper.Dispose();
            LicenseValidator.LicenseTestType = LicenseTestTypes.Unknown;
            Directory.Delete(m_folder, true);
        }

        [Fact]
        public void Load_WithNoSourceGivesAnInvalidLicenceWithoutFeatures()
        {
            Assert.False(LicenseInfo.Current.IsLicenseValid);
            Assert.False(LicenseInfo.LoadedFromService);
            Assert.Empty(LicenseInfo.Current.Features);
            Assert.Contains(LicenseInfo.AvailableFeatures, f => f.Name == EnumFixedFeatures.UseRalreNexStick.ToString());
        }

        [Fact]
        public void TestFeature_IsFalseForEveryFeature()
        {
            foreach (var feature in Features)
            {
                Assert.False(LicenseValidator.TestFeature(feature));
                Assert.False(LicenseValidator.TestFeature(feature.Name));
            }
            Assert.False(LicenseValidator.TestFeaturesAny(Features));
            Assert.Equal(0, LicenseValidator.GetFeatureDataInteger(Video));
        }

        [Fact]
        public void LimitChecks_RefuseWhatAnAbsentLicenceLimitsToZero()
        {
            Assert.False(LicenseValidator.TestStationCount(1));
            Assert.True(LicenseValidator.TestStationCount(0));
            Assert.False(LicenseValidator.TestStationAdd());
            Assert.False(LicenseValidator.TestAbonentCount(1));
            Assert.False(LicenseValidator.TestAgentCount(1));
            Assert.False(LicenseValidator.TestDispatcherCount(1));
            Assert.False(LicenseValidator.TestUserCount(1));
            Assert.False(LicenseValidator.TestPeersCount(1));
            Assert.False(LicenseValidator.TestPeerSerial("PEER1"));
            Assert.False(LicenseValidator.TestStationSerial("ST1"));
            Assert.False(LicenseValidator.TestProductCode(LicenseProductCodes.RalreNex));
            Assert.False(LicenseValidator.TestSystemUsed(SystemTypeInfo.SystemTypes.CapacityPlus));
        }

        [Fact]
        public void FullCheck_ReportsTheLicenceInvalid()
        {
            Assert.False(LicenseValidator.TestLicense());
            Assert.False(LicenseValidator.TestLicenseRuntimeReparable());
            Assert.Equal("License is not valid. USB Key is not found.", LicenseValidator.GetLicenseError());
            Assert.False(LicenseValidator.IsServerMain());
            Assert.False(LicenseValidator.IsServerHidRedundant());
        }

        [Fact]
        public void Viewer_ShowsTheErrorInRed()
        {
            string text = LicenseViewer.GetFullDescription(LicenseInfo.Current, true);
            Assert.Contains("<font color='#800000'>License is not valid. USB Key is not found.</font>", text);
            Assert.StartsWith("Check instance name", LicenseViewer.NotmalizeText(text));
            Assert.Equal(string.Empty, LicenseViewer.GetDemoText(LicenseInfo.Current));
        }

        [Fact]
        public void LoadingAnInvalidBlobOrFile_LeavesTheLicenceInvalid()
        {
            LicenseInfo.Load(new byte[] { 1, 2, 3, 4 });
            Assert.False(LicenseInfo.Current.IsLicenseValid);
            Assert.False(LicenseValidator.TestLicense());

            File.WriteAllText(Path.Combine(m_folder, "server.license"), "LicenseID=x");
            LicenseInfo.Initialize(m_folder, string.Empty, Features);
            Assert.False(LicenseInfo.Current.IsLicenseValid);
            Assert.False(LicenseValidator.TestFeature(GPS));
            Assert.Equal("License is not valid. USB Key is not found.", LicenseValidator.GetLicenseError());
        }

        [Fact]
        public void ServiceCheck_WithoutServiceNeverStartsOrCallsBack()
        {
            var calls = new List<string>();
            LicenseServerChecker.StartChecking(() => calls.Add("stop"), () => calls.Add("quit"), (s, o) => calls.Add(s.ToString()));
            Assert.False(LicenseInfo.TryLoadLicenseFromService(out var bytes));
            Assert.Null(bytes);
            Assert.Empty(calls);
            Assert.False(LicenseInfo.LoadedFromService);
        }

        [ServiceContract(Name = "ILicenseService")]
        public interface IServedLicense
        {
            [OperationContract(Action = "http://tempuri.org/ILicenseService/GetLicense", ReplyAction = "http://tempuri.org/ILicenseService/GetLicenseResponse")]
            byte[] GetLicense(string instanceName);
        }

        public class ServedLicense : IServedLicense
        {
            public byte[] GetLicense(string instanceName) => new byte[] { 7, 7, 7 };
        }

        [Fact]
        public void Service_AnswerIsCheckedByTheLicenceLibraryAndRefused()
        {
            string address = "http://127.0.0.1:" + (20000 + new Random().Next(20000)) + "/LicenseService";
            var host = new ServiceHost(typeof(ServedLicense), new Uri(address));
            host.AddServiceEndpoint(typeof(IServedLicense), new BasicHttpBinding(), "");
            host.Open();
            try
            {
                LicenseService.LicenseService.Address = address;
                Assert.True(LicenseInfo.TryLoadLicenseFromService(out var bytes));
                Assert.Equal(new byte[] { 7, 7, 7 }, bytes);
                Assert.False(LicenseInfo.Current.IsLicenseValid);
                Assert.False(LicenseInfo.LoadedFromService);
            }
            finally { host.Close(); }
        }

        [Fact]
        public void Dongle_NoneAttachedSoTheSessionIsNeverValid()
        {
            Assert.Empty(RalreNexStick.GetAllStringSerialKeys());
            RalreNexStickKeeper.Init(new[] { "0123456789ABCDEF01234567" });
            Assert.True(RalreNexStickKeeper.IsInited);
            Assert.False(RalreNexStickKeeper.UsbKeyIsValid);
        }

        // ---- the rules behind the jobs ----

        /// <summary>A licence that claims validity still fails on each later rule, in order.</summary>
        [Fact]
        public void FullCheck_RulesAfterValidity()
        {
            var lic = new LicenseInfo { IsLicenseValid = true, InstanceName = "other" };
            Assert.Equal("Instance is not linsed", LicenseValidator.GetLicenseError(lic));
            lic.InstanceName = string.Empty;
            lic.ExpirationDate = DateTimeEx.Today.AddDays(-1);
            Assert.Equal("Expired", LicenseValidator.GetLicenseError(lic));
            lic.ExpirationDate = null;
            lic.ReleaseMaxDate = LicenseValidator.ReleaseDate.AddDays(-1);
            Assert.Equal("Patch Updates Not Allowed", LicenseValidator.GetLicenseError(lic));
            lic.ReleaseMaxDate = LicenseValidator.ReleaseDate;
            Assert.Equal("Wrong Hardware ID", LicenseValidator.GetLicenseError(lic)); // server list set, machine not in it
            LicenseValidator.LicenseTestType = LicenseTestTypes.Unknown;
            Assert.Equal("unknown", LicenseValidator.GetLicenseError(lic));
        }

        [Fact]
        public void FullCheck_DongleFeatureNeedsAListedAndPresentKey()
        {
            var lic = new LicenseInfo { IsLicenseValid = true, UseServerHardwares = false, ReleaseMaxDate = LicenseValidator.ReleaseDate };
            lic.Features["UseRalreNexStick"] = new LicenseFeatureValue(true, FeatureDataTypes.SerialList, new List<string>());
            Assert.StartsWith("\"Use RalreNex", LicenseValidator.GetLicenseError(lic));
            lic.Features["UseRalreNexStick"] = new LicenseFeatureValue(true, FeatureDataTypes.SerialList, new List<string> { "0123456789ABCDEF01234567" });
            Assert.Equal("USB Key does not found. Contact the system administrator.", LicenseValidator.GetLicenseError(lic));
            LicenseValidator.ConfigMode = true;
            try { Assert.Equal("USB Key does not found. Contact the system administrator.", LicenseValidator.GetLicenseError(lic)); }
            finally { LicenseValidator.ConfigMode = false; }
        }

        [Fact]
        public void CalcExpiration_TakesTheEarlierDateAndTrialMeansAnyDate()
        {
            var lic = new LicenseInfo();
            Assert.Equal(DateTimeEx.MinValue, LicenseValidator.CalcExpiration(lic));
            Assert.False(LicenseValidator.TestLicenseTrial(lic));
            lic.ExpirationDate = new DateTimeEx(2030, 6, 1, DateTimeExKind.Utc);
            lic.EvaluationDate = new DateTimeEx(2030, 3, 1, DateTimeExKind.Utc);
            Assert.Equal(lic.EvaluationDate, LicenseValidator.CalcExpiration(lic));
            Assert.True(LicenseValidator.TestLicenseTrial(lic));
            Assert.Equal(new DateTimeEx(2026, 11, 20, DateTimeExKind.Utc), LicenseValidator.ReleaseDate);
        }

        [Fact]
        public void Keys_FeaturesListsAndLimitsAreParsed()
        {
            var lic = new LicenseInfo();
            lic.AllFeatures.AddRange(Features);
            lic.SetKeys(new SortedList(StringComparer.InvariantCultureIgnoreCase)
            {
                { "Features", "{AllowGPSMonitoring}{ArmyIcons:false}{AllowVideo:true:9}{UseRedundancyHID:true:{hw1}{hw2}}{Unknown}" },
                { "UseStationCount", "true" }, { "StationCount", "3" }, { "UseSystemTypes", "True" }, { "SystemTypes", "{CapacityPlus:5}" },
                { "LicenseID", "1a2b3c4d-0000-0000-0000-000000000000" },
            });
            Assert.True(lic.Features["AllowGPSMonitoring"].Value);
            Assert.False(lic.Features["ArmyIcons"].Value);
            Assert.Equal(9, lic.Features["AllowVideo"].Data);
            Assert.Equal(new[] { "HW1", "HW2" }, (IEnumerable<string>)lic.Features["UseRedundancyHID"].Data);
            Assert.True(lic.Features["AllowToUseWebConsole"].Value); // free: on unless the licence turns it off
            Assert.False(lic.Features.ContainsKey("Unknown"));
            Assert.Equal(3, lic.StationCount);
            Assert.Equal(SystemTypeInfo.SystemTypes.CapacityPlus, lic.SystemTypes.Single().SystemType);
            Assert.Equal(5, lic.SystemTypes.Single().Count);
            Assert.Equal("1A2B-3C4D-0000-0000", lic.LicenseCode);
            Assert.Throws<FormatException>(() => lic.SetKeys(new SortedList { { "UseStationCount", "maybe" } }));
        }

        [Fact]
        public void Serialize_RoundTripKeepsValidityAndExpiredFeatures()
        {
            var lic = new LicenseInfo();
            lic.AllFeatures.AddRange(Features);
            lic.SetKeys(new SortedList(StringComparer.InvariantCultureIgnoreCase) { { "Features", "{AllowGPSMonitoring}" }, { "OwnerName", "Owner" } });
            lic.Features["AllowGPSMonitoring"].IsExpired = true;
            var copy = new LicenseInfo();
            using (var reader = new BinaryReader(new MemoryStream(LicenseInfo.LicenseToBytes(lic))))
                copy.Deserialize(reader);
            Assert.False(copy.IsLicenseValid);
            Assert.Equal("Owner", copy.OwnerName);
            Assert.True(copy.Features["AllowGPSMonitoring"].IsExpired);
            Assert.False(LicenseValidator.TestFeature(copy, GPS));
        }

        [Fact]
        public void LicenseFiles_AreMatchedByInstanceName()
        {
            foreach (var name in new[] { "a.license", "a.north.license", ".license" })
                File.WriteAllText(Path.Combine(m_folder, name), "x");
            Assert.Equal(new[] { "a.license" }, LicenseInfo.GetLicenseFiles(m_folder).Select(Path.GetFileName));
            LicenseInfo.Initialize(m_folder, "north", Features);
            Assert.Equal(new[] { "a.north.license" }, LicenseInfo.GetLicenseFiles(m_folder).Select(Path.GetFileName));
        }

        [Fact]
        public void Helpers_HexAndTimeRules()
        {
            Assert.Equal(new byte[] { 0x0A, 0xBC }, UsbKeyHelper.HexStrToByteArray("ABC"));
            Assert.Equal("0ABC", UsbKeyHelper.ByteArrayToHexStr(new byte[] { 0x0A, 0xBC }));
            Assert.False(UsbKeyHelper.IsEqual(null, null));
            Assert.True(DateHelper.TimeExpired(DateTimeEx.Now.AddMinutes(-3), 2, DateInterval.Minute));
            Assert.False(DateHelper.TimeExpired(DateTimeEx.Now.AddMinutes(5), 2, DateInterval.Minute));
            Assert.Equal("#800000", LicenseViewer.GetColorCode(128, 0, 0));
            Assert.EndsWith("2030", LicenseViewer.DisplayData(new LicenseFeatureValue(true, FeatureDataTypes.TimeStamp, new DateTimeEx(2030, 3, 1, 12, 0, DateTimeExKind.Utc))));
            Assert.Equal("Any", LicenseViewer.DisplayData(new LicenseFeatureValue(true, FeatureDataTypes.HwidList, null, true)));
            Assert.Equal("3:a:b", FeatureDataEnumeratorItem.Parse("3:a:b").ToString());
        }
    }
}
