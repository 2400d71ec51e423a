using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BelneLin.Network;
using CylaVan.ClientAPI;
using CylaVan.ClientAPI.UpgradeClient;
using CylaVan.Objects;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Event_args;
using CylaVan.Objects.Map;
using CylaVan.Objects.Messages;
using CylaVan.Objects.Reports.Filters;
using CylaVan.Objects.Users;
using CylaVan.StandInServer;
using GALVETIX.Time;
using Xunit;

namespace CylaVan.StandInServer.Tests
{
    public partial class ServerTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);
        private readonly int m_port = freePort();
        private StandInServer m_server;
        private readonly List<Client> m_clients = new List<Client>();

        public ServerTests() => start();

        private void start(Action<DataFile> change = null)
        {
            var data = DataFile.Load(Path.Combine(Path.GetDirectoryName(typeof(ServerTests).Assembly.Location), "data.json"));
            change?.Invoke(data);
            m_server?.Dispose();
            m_server = new StandInServer(data);
            m_server.Start(new IPEndPoint(IPAddress.Loopback, m_port));
        }

        private static BlockingCollection<T> events<T>(Action<EventHandler<T>> subscribe)
        {
            var received = new BlockingCollection<T>();
            subscribe((s, e) => received.Add(e));
            return received;
        }

        private static T next<T>(BlockingCollection<T> received, Func<T, bool> match)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (received.TryTake(out T item, Wait - watch.Elapsed))
                if (match(item)) return item;
            throw new TimeoutException(typeof(T).Name);
        }

        private static Device device(Client client, int id) => client.LoadRegisteredDevicesFromServer().Single(d => d.ID == id);

        public void Dispose()
        {
            foreach (var client in m_clients) try { client.Disconnect(); } catch { }
            m_server.Dispose();
        }

        private static int freePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private ConnectionParameters parameters(string login, string password)
        {
            var connection = new ConnectionParameters { Login = login, Password = password };
            connection.ServersList.Add(new ServerParameters("127.0.0.1", m_port) { Used = true });
            return connection;
        }

        /// <summary>Connects as the web console does (Settings.connectEx): one server, a database logon.</summary>
        private Client connect(string login = "admin", string password = "admin")
        {
            var client = new Client(new ClientManager());
            m_clients.Add(client);
            client.Connect(parameters(login, password), ClientInitFlags.AllowCustomLanguage | ClientInitFlags.AllowConfig | ClientInitFlags.AllowLocationFormat, ClientConnectionType.Control);
            return client;
        }

        [Fact]
        public void Connect_LogsOnAgainstTheData_WrongPasswordRefused()
        {
            var client = connect();
            Assert.True(client.IsStarted);
            Assert.Equal("admin", client.User.Name);
            Assert.True(client.User.Admin);
            var ex = Assert.ThrowsAny<Exception>(() => connect("admin", "wrong"));
            Assert.Contains("Invalid user name or password", ex.Message);
        }

        [Fact]
        public void WebConsoleStart_LoadsTheCollectionsFromTheData_NoLicence()
        {
            var client = connect();
            // the web console's set (008 WebLoadingObjects): everything else off
            var loading = new DefaultLoadingObjects();
            foreach (var name in ("UnregisteredBeacons BeaconMaps Routes SwiftEventProfiles SwiftConfigurations VirtualModbusDevices ModbusConfigurations ScadaQueries " +
                "CrossPatchSessions ExternalConnections SerialPortConfigs Tags UnregisteredTags TagSupervisors RfReaders MessageTemplates DeviceLists DeviceActiveLists " +
                "EmailProfiles EmailConfigs SmsProfiles SmsConfigs CrossPatchDescriptors ScheduledTasks IndoorLayerContainers IndoorLayers TmsProfiles TlmProfiles SipProfiles " +
                "RadioStatusProfiles CameraConfigs UnregisteredDevices Triggers PhoneUsers PhoneContacts PhoneRedirects SystemScadaTags CustomScadaTags RequestedScadaTags " +
                "PublicAnnouncementConfigs PublicAnnouncementZones PublicAnnouncementCommands BinaryPatchModes UserRoles ObjectLocations").Split(' '))
                typeof(DefaultLoadingObjects).GetProperty("Load" + name).SetValue(loading, false);
            Assert.False(client.GetServerLicense().IsLicenseValid);
            client.ClientManager.Load(loading);
            client.GetServerParams();
            client.LoadServerStatus();
            client.LogonFinish();
            Assert.Single(client.LoadDispatchersFromServer(), c => c.UserName == "admin");

            var provider = client.ClientManager.CollectionProvider;
            Assert.Equal(new[] { "Patrol 1", "Patrol 2", "Workshop" }, provider.Devices.Select(d => d.Name).OrderBy(n => n));
            Assert.Equal(new[] { "Maintenance", "Patrol" }, provider.DeviceGroups.Select(g => g.Name).OrderBy(n => n));
            Assert.True(provider.LogicalGroups.Single().Contains(BelneLin.Common.ObjectType.Device, 2));
            Assert.Equal(4, provider.JobTickets.Count);
            Assert.True(provider.Devices.FindById(1).IsAlarm);
        }

        [Fact]
        public void TextMessage_ArrivesAsPushAtEveryConsole_OfflineRadioRefused()
        {
            var sender = connect();
            var other = connect("dispatcher", "north-7");
            var pushed = events<BindableCollectionEventArgs2<long, NotifyMessage>>(h => other.NotifyMessagesChanged += h);
            sender.SendTextMessage(new List<BelneLin.Objects.ContactInfo> { new BelneLin.Objects.ContactInfo(BelneLin.Objects.ContactTypes.Device, 1, string.Empty) },
                "Return to the depot", string.Empty, null, new SendMessageParams(), "Text Message", out _, out _);
            var message = next(pushed, e => e.ChangedObject != null).ChangedObject;
            Assert.Equal("Return to the depot", message.Text);
            Assert.Equal(1, message.DeviceID);
            Assert.Contains(other.LoadNotifyMessagesFromServer(), m => m.Text == "Return to the depot");

            var finished = events<WorkflowCommandFinishedEventArgs>(h => sender.WorkflowCommandFinished += h);
            int request = sender.SendSmsToDevice(device(sender, 3), "Send Text Message", "hello", false, out _);
            var result = next(finished, e => e.RequestId == request).Result;
            Assert.False(result.Success);
            Assert.Equal("The radio is offline", result.Message);
        }

        [Fact]
        public void GpsHistory_ForAPeriod_AndANewPositionIsPushed()
        {
            var client = connect();
            var patrol = device(client, 1);
            var path = client.GetDevicePath(patrol, new DateTimeEx(new DateTime(2024, 5, 6, 7, 59, 0, DateTimeKind.Utc)),
                new DateTimeEx(new DateTime(2024, 5, 6, 8, 10, 0, DateTimeKind.Utc)), false, false, new GPSCorrectParams());
            Assert.Equal(new[] { 32.0, 41, 12 }, path.Select(p => p.Speed));

            var moved = events<DeviceLocationChangedEventArgs>(h => client.DeviceLocationChanged += h);
            client.SetDeviceLocation(patrol, new GPSInfo(1, DateTimeEx.Now, 50.1, 14.5));
            Assert.Equal(50.1, next(moved, e => true).GPSData.Single().Latitude);
            Assert.Equal(50.1, device(client, 1).GPSInfo.Latitude);
        }

        [Fact]
        public void LockAndUnlockRadio_FinishAndChangeItsState()
        {
            var client = connect();
            var finished = events<WorkflowCommandFinishedEventArgs>(h => client.WorkflowCommandFinished += h);
            var states = events<DeviceStateChangedEventArgs>(h => client.DeviceStateChanged += h);
            int request = client.LockDevice(device(client, 2), "Disable Radio", "lost", DateTimeEx.MinValue, out _);
            Assert.True(next(finished, e => e.RequestId == request).Result.Success);
            Assert.True((next(states, e => true).Infos.Single().State & DeviceState.Locked) != 0);
            Assert.Equal(2, client.GetLockedDevices().Single().Id);

            request = client.UnlockDevice(device(client, 2), "Enable Radio", "found", out _);
            Assert.True(next(finished, e => e.RequestId == request).Result.Success);
            Assert.Empty(client.GetLockedDevices());
        }

        [Fact]
        public void WorkflowCommand_Finishes_AndClearsTheStatusItNames()
        {
            var client = connect();
            var clear = client.GetAllWorkflowCommands().Single(c => c.Name == "ClearAlarm");
            var finished = events<WorkflowCommandFinishedEventArgs>(h => client.WorkflowCommandFinished += h);
            var states = events<DeviceStateChangedEventArgs>(h => client.DeviceStateChanged += h);
            int request = client.ExecuteWorkflowCommand(device(client, 1), clear, "handled");
            var done = next(finished, e => e.RequestId == request);
            Assert.True(done.Result.Success);
            Assert.Same(clear, done.Command);
            Assert.Empty(next(states, e => true).Infos.Single().Statuses);
            Assert.Empty(device(client, 1).Statuses);
        }

        [Fact]
        public void ServerRestart_ClientReconnectsByItself()
        {
            var client = connect();
            var changes = events<ConnectionArgs>(h => client.ConnectionChanged += h);
            m_server.Dispose();
            next(changes, e => e.Status == ClientStatus.ReconnectProcessing);
            start();
            next(changes, e => e.Status == ClientStatus.Connected);
            Assert.True(client.IsStarted);
            Assert.Equal(3, client.LoadRegisteredDevicesFromServer().Count);
        }

        [Fact]
        public void Upgrade_ServerOfAnotherVersion_InstallerStreamedSavedAndHelperStarted()
        {
            start(d => d.Server.Version = "1.0.0.0");
            var version = Assert.Throws<InvalidServerVersionException>(() => connect()).ServerVersion;
            Assert.Equal(new Version(1, 0, 0, 0), version);
            // A reserve of the client's version takes the logon instead.
            using (var reserve = new StandInServer(DataFile.Load(Path.Combine(Path.GetDirectoryName(typeof(ServerTests).Assembly.Location), "data.json"))))
            {
                int port = freePort();
                reserve.Start(new IPEndPoint(IPAddress.Loopback, port));
                var both = parameters("admin", "admin");
                both.ServersList[0].Order = 0;
                both.ServersList.Add(new ServerParameters("127.0.0.1", port) { Used = true, Order = 1 });
                var client = new Client(new ClientManager());
                client.Connect(both, ClientInitFlags.AllowCustomLanguage | ClientInitFlags.AllowConfig | ClientInitFlags.AllowLocationFormat, ClientConnectionType.Control);
                Assert.True(client.IsStarted && client.ServerInfo.IsConnectionReserve);
                client.Disconnect();
            }
            var connection = parameters("admin", "admin");
            var upgrade = new UpgradeManager(connection, ConsoleApplicationType.RalreNex) { UpgradeInfo = UpgradeManager.TestUpgrade(ConsoleApplicationType.RalreNex, version) };
            string folder = Path.Combine(Path.GetTempPath(), "Upgrade_" + version);
            int helper = 0;
            try
            {
                upgrade.Start(connection, version, false);
                var expected = new MemoryStream();
                CylaVan.Objects.Settings.GetInstaller().CopyTo(expected);
                Assert.Equal(expected.ToArray(), File.ReadAllBytes(Path.Combine(folder, "Install.exe")));
                // the helper is the process started on the unpacked Install.exe
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while (helper == 0 && watch.Elapsed < Wait)
                {
                    helper = Directory.GetDirectories("/proc").Select(d => Path.GetFileName(d)).Where(n => n.All(char.IsDigit)).Select(int.Parse)
                        .FirstOrDefault(pid => { try { return File.ReadAllText($"/proc/{pid}/cmdline").Contains(Path.Combine(folder, "Install.exe")); } catch { return false; } });
                    Thread.Sleep(100);
                }
                Assert.NotEqual(0, helper);
            }
            finally
            {
                if (helper != 0) try { System.Diagnostics.Process.GetProcessById(helper).Kill(); } catch { }
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }
    }
}