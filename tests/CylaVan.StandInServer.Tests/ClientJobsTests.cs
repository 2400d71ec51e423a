using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelneLin.Common;
using BelneLin.Network;
using CylaVan.ClientAPI;
using CylaVan.Objects;
using CylaVan.Objects.Chat;
using CylaVan.Objects.Chat.Enums;
using CylaVan.Objects.Chat.Requests;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Event_args;
using CylaVan.Objects.Map;
using CylaVan.Objects.Messages;
using CylaVan.Objects.Reports.Filters;
using CylaVan.Objects.Users;
using CylaVan.Objects.Voice;
using GALVETIX.Map.Objects;
using GALVETIX.Time;
using Xunit;

namespace CylaVan.StandInServer.Tests
{
    /// <summary>The client API's jobs, one test a group, each through 014's Client against the stand-in's data.</summary>
    public partial class ServerTests
    {
        private static readonly DateTimeEx Morning = new DateTimeEx(new DateTime(2024, 5, 6, 7, 0, 0, DateTimeKind.Utc));

        private static WorkflowCommandFinishedEventArgs finish(BlockingCollection<WorkflowCommandFinishedEventArgs> finished, int request) => next(finished, e => e.RequestId == request);

        [Fact]
        public void Credentials_PasswordChange_AndTheUsersSecondFactor()
        {
            var client = connect("dispatcher", "north-7");
            Assert.False(client.ChangePassword("north-8", "south-3"));
            Assert.True(client.ChangePassword("north-7", "south-3"));
            Assert.True(connect("dispatcher", "south-3").IsStarted);
            Assert.ThrowsAny<Exception>(() => client.SetCredentials(AuthMethods.Repeated, "north-7"));
            Assert.True(client.SetCredentials(AuthMethods.Repeated, "south-3"));

            var admin = connect();
            Assert.False(admin.GetMFA(out string uri).Used);
            Assert.Contains("secret=KRUGS4ZANFZSAYLO", uri);
            var config = admin.SetMFA(new CylaVan.Objects.ServerConfig.MfaConfig { Used = true, AllowSendSms = false }, out _);
            Assert.True(config.Used && !config.AllowSendSms);
            Assert.DoesNotContain("KRUGS4ZANFZSAYLO", admin.ResetMFA(null, false));
            Assert.Equal(string.Empty, admin.ResetMFA(null, true));
        }

        [Fact]
        public void Devices_AddIntoALogicalGroupRenameDelete_SlaveDetached_UnregisteredCleared_GpsEnabled_AndTheirImage()
        {
            var client = connect();
            var changes = events<BindableCollectionEventArgs2<Device>>(h => client.DevicesChanged += h);
            client.AddDevicesRange(new List<Device> { new Device(DeviceTypes.Mototrbo) { Name = "Patrol 3", RadioID = 1003 } }, new List<int> { 1 });
            var added = next(changes, e => e.Action == ChangeAction.Add).ChangedObject;
            Assert.True(client.LoadLogicalGroupsFromServer().Single(g => g.ID == 1).Contains(ObjectType.Device, added.ID));
            client.RenameObject(added, "Patrol 3a");
            Assert.Equal("Patrol 3a", device(client, added.ID).Name);
            client.DeleteDevicesSync(new[] { added });
            Assert.DoesNotContain(client.LoadRegisteredDevicesFromServer(), d => d.ID == added.ID);
            Assert.ThrowsAny<Exception>(() => client.AddDevicesRange(new List<Device> { new Device(DeviceTypes.Mototrbo) { Name = "Patrol 4" } }, new List<int> { 99 }));
            Assert.DoesNotContain(client.LoadRegisteredDevicesFromServer(), d => d.Name == "Patrol 4");
            var slave = device(client, 3);
            slave.MasterDeviceId = 1;
            client.EditSlaveDevice(slave);
            client.DetachSlaveDevice(next(changes, e => e.ChangedObject?.MasterDeviceId == 1).ChangedObject);
            next(changes, e => e.ChangedObject?.ID == 3 && e.ChangedObject.MasterDeviceId == 0);
            Assert.Equal(new[] { 3001, 3002 }, client.LoadUnregisteredDevicesFromServer().Select(d => d.RadioID));
            var unregistered = events<BindableCollectionEventArgs2<Device>>(h => client.UnregisteredDevicesChanged += h);
            client.DeleteUnregisteredDevices();
            next(unregistered, e => e.Action == ChangeAction.Remove);
            Assert.Empty(client.LoadUnregisteredDevicesFromServer());
            var states = events<DeviceStateChangedEventArgs>(h => client.DeviceStateChanged += h);
            client.SetGpsEnabled(null, device(client, 1), TimeSpan.FromMinutes(1), true, false);
            Assert.True((next(states, e => true).Infos.Single().State & DeviceState.GpsActive) != 0);

            string file = Path.GetTempFileName(), copy = file + ".copy";
            try
            {
                File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
                Assert.True(client.UploadDeviceImage(file, out _, out string imageId));
                Assert.True(client.DownloadDeviceImage(imageId, copy, out _));
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(copy));
            }
            finally
            {
                File.Delete(file);
                File.Delete(copy);
            }
        }

        [Fact]
        public void Groups_NewGroupAndDeviceListGetTheirIds_RadiosBoundToIt()
        {
            var client = connect();
            int id = client.AddOrUpdateGroup(new DeviceGroup(0) { Name = "Night shift", RadioID = 300 });
            Assert.Equal("Night shift", client.LoadGroupsFromServer().Single(g => g.ID == id).Name);
            int list = client.AddOrUpdateDeviceList(new DeviceList { Name = "Night shift", DevicesIdList = { 2 } });
            Assert.Equal(new[] { 2 }, client.LoadDeviceListsFromServer().Single(l => l.ID == list).DevicesIdList);

            var finished = events<WorkflowCommandFinishedEventArgs>(h => client.WorkflowCommandFinished += h);
            var group = client.LoadGroupsFromServer().Single(g => g.ID == id);
            int request = client.BindToGroup(new List<Device> { device(client, 2) }, group, "Night", "Bind", out _);
            Assert.True(finish(finished, request).Result.Success);
            Assert.Contains(id, device(client, 2).RadioGroups);
        }

        [Fact]
        public void Lock_ByRadioIds_LocksAndUnlocksThoseRadios()
        {
            var client = connect();
            var finished = events<WorkflowCommandFinishedEventArgs>(h => client.WorkflowCommandFinished += h);
            Assert.True(finish(finished, client.LockDevicesByRadioId(new[] { 1001, 1002 }, "Disable", "lost", out _)).Result.Success);
            Assert.Equal(new[] { 1, 2 }, client.GetLockedDevices().Select(l => l.Id).OrderBy(i => i));
            Assert.True(finish(finished, client.UnlockDeviceByRadioId(1001, "Enable", "found", out _)).Result.Success);
            Assert.Equal(2, client.GetLockedDevices().Single().Id);
            Assert.Equal("The radio is offline", finish(finished, client.LockDeviceByRadioId(2001, "Disable", "lost", out _)).Result.Message);
        }

        [Fact]
        public void DeviceCommands_KillQueryBeaconRssiAndMasterRadio()
        {
            var client = connect();
            Assert.True(client.GetAllWorkflowCommands().Single(c => c.Name == "SetBusy").OnlyForActive);
            var finished = events<WorkflowCommandFinishedEventArgs>(h => client.WorkflowCommandFinished += h);
            var states = events<DeviceStateChangedEventArgs>(h => client.DeviceStateChanged += h);
            Assert.True(finish(finished, client.KillDevice(device(client, 2), "Kill", "stolen", out _)).Result.Success);
            Assert.True((next(states, e => true).Infos.Single().State & DeviceState.Killed) != 0);
            Assert.False(finish(finished, client.QueryDeviceActivity(device(client, 3), "Activity", out _)).Result.Success);

            var beacons = events<CylaVan.Objects.Beacons.BeaconSignalEventArgs>(h => client.BeaconSignal += h);
            Assert.True(finish(finished, client.QueryNearestBeacon(device(client, 1), "Beacon", out _)).Result.Success);
            Assert.Equal(1, next(beacons, e => true).Infos.Single().BeaconID);

            var rssi = events<GetRssiDataEventArgs>(h => client.GetRssiDataChanged += h);
            int request = client.GetRssiData(Morning, DateTimeEx.Now, new[] { 1 });
            Assert.Equal(new[] { -71.5f, -88f }, next(rssi, e => e.RequestId == request).GpsData.Select(p => p.AvgRSSI));

            var master = new Guid("7d1e0c52-3b8a-4f0e-9c61-0a4b2e6f1d01");
            Assert.Equal(master, client.GetRadioRouteInfo(device(client, 1)).ServiceId);
            Assert.Null(client.GetRadioRouteInfo(device(client, 3)));
            client.SetDeviceMasterRadioID(device(client, 3), master);
            Assert.Equal(master, client.GetRadioRouteInfo(device(client, 3)).ServiceId);
        }

        [Fact]
        public void Calls_CallingARadioOrGroupPushesTheCall_EmergencyCancelClearsTheAlarm()
        {
            var client = connect();
            var finished = events<WorkflowCommandFinishedEventArgs>(h => client.WorkflowCommandFinished += h);
            var calls = events<VoiceCallStateInfoEventArgs>(h => client.VoiceCallStateChanged += h);
            Assert.True(finish(finished, client.CallDevice(device(client, 2), "Call", out _)).Result.Success);
            var call = next(calls, e => true).Calls.Single();
            Assert.Equal(ChangeAction.Add, call.Action);
            Assert.Equal(2, call.Object.Target.ContactId);
            Assert.Single(client.LoadVoiceCallStateFromServer().Calls);
            Assert.True(finish(finished, client.CallGroup(client.LoadGroupsFromServer().Single(g => g.ID == 1), "Call", out _)).Result.Success);
            Assert.Equal(BelneLin.Objects.ContactTypes.RadioGroup, next(calls, e => e.Calls.Single().Object.Target.ContactId == 1).Calls.Single().Object.Target.ContactType);

            Assert.True(finish(finished, client.EmergencyCancel(device(client, 1), "Cancel", out _)).Result.Success);
            Assert.False(device(client, 1).IsAlarm);
        }

        [Fact]
        public void Voice_VolumeOfAMasterStation_TransmitOnTheCall_TerminateEndsIt()
        {
            var client = connect();
            var master = new Guid("7d1e0c52-3b8a-4f0e-9c61-0a4b2e6f1d01");
            Assert.Equal(20, client.GetVolume(master, false).Playback);
            Assert.Equal(8, client.GetVolume(master, true).Record);
            client.SetMuteVoice(true);

            var calls = events<VoiceCallStateInfoEventArgs>(h => client.VoiceCallStateChanged += h);
            client.CallDevice(device(client, 2), "Call", out _);
            var call = next(calls, e => true).Calls.Single().Object;
            var session = BelneLin.Status.InitTransmitInfo.CreateForActiveCallPtt(call.ID);
            client.BeginTransmit(session, 0, null, 7);
            Assert.Equal(7u, next(calls, e => e.Calls.Single().Object.State == CallStates.Transmit).Calls.Single().Object.Transmits.Single().AudioSsrc);
            client.EndTransmit(new List<BelneLin.Status.InitTransmitInfo> { session }, false);
            Assert.Empty(next(calls, e => e.Calls.Single().Object.State == CallStates.Hangtime).Calls.Single().Object.Transmits);
            client.TerminateTransmit(call.ID);
            var ended = next(calls, e => e.Calls.Single().Action == ChangeAction.Remove).Calls.Single().Object;
            Assert.Equal(call.ID, ended.ID);
            Assert.Equal(CallStates.Closed, ended.State);
            Assert.Empty(client.LoadVoiceCallStateFromServer().Calls);
        }

        [Fact]
        public void Video_StreamOfACallReachesTheOtherConsole_LinkedFiles()
        {
            var client = connect();
            var other = connect("dispatcher", "north-7");
            var calls = events<VoiceCallStateInfoEventArgs>(h => client.VoiceCallStateChanged += h);
            client.CallDevice(device(client, 1), "Call", out _);
            var call = next(calls, e => true).Calls.Single().Object;
            var streams = events<ManageVideoStreamEventArgs>(h => other.ManageVideoStream += h);
            client.Video_SetQuality(call.ID, VideoQualities.High);
            var stream = next(streams, e => true);
            Assert.Equal(call.ID, stream.SessionId);
            Assert.Equal(VideoQualities.High, stream.VideoQuality);
            Assert.ThrowsAny<Exception>(() => client.Video_StopStream(Guid.NewGuid()));

            Assert.Equal(new[] { "call-101-cam1.mp4" }, client.GetLinkedVideoFiles("call-101.wav"));
        }

        [Fact]
        public void Sip_CallPushedAndHungUp_ConfigFromTheData_PhoneUsersAddedAndPushed()
        {
            var client = connect();
            var calls = events<VoiceCallStateInfoEventArgs>(h => client.VoiceCallStateChanged += h);
            Guid id = client.Sip_Invite(7, new BelneLin.Objects.ContactInfo(BelneLin.Objects.ContactTypes.Phone, "+420 555 0101"));
            var invited = next(calls, e => true);
            Assert.Equal(id, invited.Calls.Single().Object.ID);
            Assert.Equal(CallSessionTypes.SipCall, invited.Channels.Single().Object.SessionType);
            client.Sip_Bye(id);
            Assert.Equal(CallStates.Closed, next(calls, e => e.Calls.Single().Action == ChangeAction.Remove).Calls.Single().Object.State);

            Assert.Equal("9", client.GetSipConfig().DtmfStart);
            var users = events<BindableCollectionEventArgs2<CylaVan.Objects.Sip.SipContact>>(h => client.PhoneUserChanged += h);
            client.CreatePhoneUser(new CylaVan.Objects.Sip.SipContact { SipId = "201", Alias = "Front desk" });
            Assert.Equal("201", next(users, e => true).ChangedObject.SipId);
            Assert.Equal("Front desk", client.LoadPhoneUsersFromServer().Single().Alias);
        }

        [Fact]
        public void Messages_ToADispatcher_RadioStatusAndTelemetry_CommentStatusChangeAndAlarmReset()
        {
            var client = connect();
            var other = connect("dispatcher", "north-7");
            var messages = events<BindableCollectionEventArgs2<long, NotifyMessage>>(h => other.NotifyMessagesChanged += h);
            client.PostMessageClient(other.ClientId, "Shift change at six");
            Assert.Equal(2, next(messages, e => e.ChangedObject?.Text == "Shift change at six").ChangedObject.UserID);

            var finished = events<WorkflowCommandFinishedEventArgs>(h => client.WorkflowCommandFinished += h);
            Assert.True(finish(finished, client.SendRadioStatusToRadio(device(client, 1), "Status", 5, out _)).Result.Success);
            Assert.Equal(1, next(messages, e => e.ChangedObject?.Text == "5").ChangedObject.DeviceID);
            var telemetry = events<DeviceTelemetryChangedEventArgs>(h => client.DeviceTelemetryChanged += h);
            Assert.True(finish(finished, client.SendTlmToDevice(device(client, 1), "Output", 3, CylaVan.Objects.Telemetry.TLMActions.Set, out _)).Result.Success);
            Assert.Equal(1, next(telemetry, e => e.DeviceId == 1).State.GetValue(3, CylaVan.Objects.Telemetry.TelemetryVioTypes.DOut));

            client.SetNotifyComment(1L, "Seen by the dispatcher");
            Assert.Equal("Seen by the dispatcher", next(messages, e => e.ChangedObject?.NotifyID == 1).ChangedObject.Comment.Comments.Single().Text);
            var statuses = events<BindableCollectionEventArgs2<long, NotifyChangeStatusMessage>>(h => other.NotifyChangeStatusMessagesChanged += h);
            client.AddChangeStatusUserMessage(device(client, 1), SeverityLevel.Warning, "Called in sick");
            Assert.Equal("Called in sick", next(statuses, e => e.ChangedObject?.DeviceID == 1).ChangedObject.StatusCaption);

            var alarms = events<BindableCollectionEventArgs2<Guid, CylaVan.Objects.Alarms.EscalationAlarm>>(h => other.EscalationAlarmChanged += h);
            client.ResetEscalationAlarm(client.LoadEscalationAlarms().Single(), "False alarm");
            Assert.Equal(ChangeAction.Remove, next(alarms, e => true).Action);
        }

        [Fact]
        public void Chat_MessageReachesTheOtherUser_ReadAndStatus()
        {
            IChatAPI chat = connect().ChatClientManager;
            var other = connect("dispatcher", "north-7");
            Assert.Equal(1, chat.GetToken().ServerData.Token.ID);
            Assert.Equal("North shift", chat.GetChats().ServerData.Chats.Single().Name);
            Assert.Equal(new[] { 1, 2 }, chat.GetLinks().ServerData.Links.Select(l => l.ID_ChatUser).OrderBy(i => i));

            var pushed = events<CylaVan.Objects.Chat.DTOs.ChatEventDTO<CylaVan.Objects.Chat.DTOs.ChatMessageDTO>>(h => other.ChatClientManager.ChatMessagesChanged += h);
            var sent = chat.SendMessageAsync(new ChatSendMessageRequest { ID_Chat = 1, Message = "Gate is open" }, default).Result.ServerData.Message;
            Assert.Equal("Gate is open", next(pushed, e => true).Changed.Message);
            IChatAPI otherChat = other.ChatClientManager;
            Assert.Equal(1, otherChat.GetChats().ServerData.Chats.Single().UnreadCount);
            Assert.Equal(1, otherChat.SendMessageStatus(new ChatSendMessageStatusRequest { ID_Chat = 1, Status = ChatMessageStatusType.Seen, Messages = { sent.ID } }).ServerData.StatusCount);
            Assert.Equal(0, otherChat.GetChats().ServerData.Chats.Single().UnreadCount);
            Assert.Equal(ChatMessageStatusType.Seen, chat.GetMessages(new ChatGetMessagesRequest { ID_Chat = 1 }).ServerData.Messages.Single().Statuses.Single().Status);
        }

        [Fact]
        public void GpsHistory_PushedForAPeriod_SavedAndAtAMoment()
        {
            var client = connect();
            var history = new BlockingCollection<int[]>();
            client.HistoryDataReceived += (s, e) => history.Add(new[] { e.RequestId, e.Reader.ReadInt32() });
            int request = client.GetHistory(new List<int> { 1 }, Morning, DateTimeEx.Now, false, false, new GPSCorrectParams(), false);
            Assert.Equal(4, next(history, e => e[0] == request)[1]);

            var moment = new DateTimeEx(new DateTime(2024, 5, 6, 8, 20, 0, DateTimeKind.Utc));
            client.SaveGpsHistory(2, new List<GPSInfo> { new GPSInfo(2, moment, 50.07, 14.40) });
            var at = client.GetHistoryAtMoment(moment.AddMinutes(1));
            Assert.Equal(50.07, at.Single(g => g.DeviceID == 2).Latitude);
            Assert.Equal(50.0910, at.Single(g => g.DeviceID == 1).Latitude);
        }

        private sealed class NoProgress : CylaVan.Objects.Beacons.ILoading
        {
            public int MaxValue { get; set; }
            public bool IsAbort { get; set; }
            public void Progress() { }
            public void Close() { }
        }

        [Fact]
        public void BeaconsAndMaps_RadioAtItsBeacon_ObjectsNumberedAcrossKindsAndDeletedAtOnce_UploadedMapDownloadsAsSent()
        {
            var client = connect();
            Assert.Equal(1, client.LoadDevicesBeaconLocations().GetBeaconId(1));

            var beacons = events<BindableCollectionEventArgs2<CylaVan.Objects.Beacons.Beacon>>(h => client.BeaconChanged += h);
            client.AddOrUpdateBeacon(new CylaVan.Objects.Beacons.Beacon { Name = "Yard gate" });
            Assert.Equal("Yard gate", next(beacons, e => true).Changes.Single().ChangedObject.Name);
            var objects = events<BindableCollectionEventArgs2<BaseGpsMapObject>>(h => client.MapObjectsChanged += h);
            client.AddOrUpdateMapObject(new MapCircle(0) { Name = "Pump", Center = new MapPoint(50.08, 14.42), Radius = 50 });
            var circle = next(objects, e => e.ChangedObject?.Name == "Pump").ChangedObject;
            Assert.Single(client.LoadMapObjectsFromServer(), o => o.ID == circle.ID);
            Assert.True(client.DeleteManyMapObjects(new BaseMapObject[] { circle, new MapCircle(1) }).Result.Success);
            Assert.DoesNotContain(client.LoadMapObjectsFromServer(), o => o.ID == circle.ID || o.ID == 1);

            string zip = Path.GetTempFileName();
            using (var archive = new System.IO.Compression.ZipArchive(File.Create(zip), System.IO.Compression.ZipArchiveMode.Create))
                archive.CreateEntry("floor.png");
            byte[] sent = File.ReadAllBytes(zip);
            var map = Guid.NewGuid();
            Assert.True(client.UploadMap(zip, map, 1024, new NoProgress(), out _));
            var received = new BlockingCollection<byte[]>();
            client.BeaconMapDownloaded += (s, e) => received.Add(File.ReadAllBytes(client.MapTasks[e.RequestID].TempFileName));
            Assert.True(client.StartDownloadMap(map, out _, out _, out _));
            Assert.Equal(sent, next(received, b => true));
        }

        [Fact]
        public void TagsAndScada_NewTagGetsItsId_ScadaDeviceTagWrittenAndPushed_PlcConfigKept()
        {
            var client = connect();
            int tag = client.AddOrUpdateTag(new CylaVan.Objects.Tags.Tag { DisplayName = "Visitor 7", Address = "", Phone = "", Email = "", EmergencyEmail = "", EmergencyPhone = "" });
            Assert.Equal(tag, client.LoadTagsFromServer().Single().ID);

            var pump = new CylaVan.Objects.SCADA.RequestedScadaTag { Name = "Pump pressure" };
            client.AddUpdateScadaDeviceRequest(new List<CylaVan.Objects.SCADA.RequestedScadaTag> { pump });
            var values = events<ScadaTagValueInfoChangedEventArgs>(h => client.ScadaTagValueInfoChanged += h);
            var write = new CylaVan.Objects.SCADA.ScadaTagValueInfo(pump.ScadaGuid);
            write.SetValue((ushort)7);
            client.SendCommandScadaDevice(new List<CylaVan.Objects.SCADA.ScadaTagValueInfo> { write });
            Assert.Equal((ushort)7, next(values, e => true).ScadaValues.Single().Value);
            Assert.Equal((ushort)7, client.LoadScadaQueries().Single().ValueInfo.Value);
            var plcs = events<BindableCollectionEventArgs2<CylaVan.Objects.SCADA.PLCConfig>>(h => client.PLCConfigChanged += h);
            client.AddUpdatePLCConfig(new CylaVan.Objects.SCADA.PLCConfig { Name = "PLC A" });
            next(plcs, e => e.Action == ChangeAction.Add);
            Assert.Equal("PLC A", client.LoadPLCConfigs().Single().Name);
        }

        [Fact]
        public void JobTickets_VisualInfoAtATime_RadioAnswersForItsTicket_NewTicketNumbered_TemplateMadeDefault()
        {
            var client = connect();
            var table = client.GetJobTicketingVisualInfo(new DateTimeEx(new DateTime(2024, 5, 6, 8, 6, 0, DateTimeKind.Utc))).Tables[0];
            Assert.Equal(4, table.Rows.Count);
            Assert.Equal(50.0870, (double)table.Select("id = 4")[0]["latitude"]);

            var finished = events<WorkflowCommandFinishedEventArgs>(h => client.WorkflowCommandFinished += h);
            Assert.True(finish(finished, client.QueryJobTicketInfoFromRadio(1, 4, "Ticket", out _)).Result.Success);
            Assert.False(finish(finished, client.QueryJobTicketInfoFromRadio(1, 2, "Ticket", out _)).Result.Success);
            var tickets = events<BindableCollectionEventArgs2<CylaVan.Objects.JobTickets.JobTicket>>(h => client.JobTicketChanged += h);
            client.AddUpdateJobTicket(new CylaVan.Objects.JobTickets.JobTicket(0) { RawText = "Lock the gate" });
            Assert.Equal("#A00004", next(tickets, e => e.Action == ChangeAction.Add).ChangedObject.Name);

            var templates = events<BindableCollectionEventArgs2<CylaVan.Objects.JobTickets.JobTicketTemplate>>(h => client.JobTicketTemplateChanged += h);
            client.AddUpdateJobTicketTemplate(new CylaVan.Objects.JobTickets.JobTicketTemplate { Name = "Gate check" });
            client.SetDefaultJobTicketTemplate(next(templates, e => e.Action == ChangeAction.Add).ChangedObject);
            Assert.True(client.LoadJobTicketTemplatesFromServer().Single().IsDefault);
        }

        [Fact]
        public void RoutesAndAnnouncements_NewRouteId_RunningRoutesByFilter_PointServed_UnknownNotStarted_AnnouncementSent()
        {
            var client = connect();
            var evening = new CylaVan.Objects.Routes.Route { Name = "Evening round", IsTemplate = false };
            evening.Points.Add(new CylaVan.Objects.Routes.RoutePoint { Name = "Gate" });
            evening.ID = client.AddUpdateRoute(evening);
            Assert.Equal(2, evening.ID);
            var running = client.GetRoutesByFilter(new List<int> { 1 }, Morning, DateTimeEx.Now).Single();
            Assert.Equal("Morning round", running.Name);
            Assert.Equal(CylaVan.Objects.Routes.RouteStates.Running, running.RouteState);
            Assert.Empty(client.GetRoutesByFilter(new List<int> { 2 }, Morning, DateTimeEx.Now));
            var routes = events<BindableCollectionEventArgs2<CylaVan.Objects.Routes.Route>>(h => client.RouteChanged += h);
            client.SetRoutePointState(evening, evening.Points[0], CylaVan.Objects.Routes.RoutePointStates.ServedOk);
            Assert.Equal(CylaVan.Objects.Routes.RoutePointStates.ServedOk, next(routes, e => e.Action == ChangeAction.ItemChanged).ChangedObject.Points.Single().ServeState);
            client.StartRoute(new CylaVan.Objects.Routes.Route { ID = 99, Name = "Night round" });
            Assert.DoesNotContain(client.LoadRoutesFromServer(), r => r.ID == 99);

            Guid task = client.SendPublicAnnouncementCommand(1, 8002, 3);
            Assert.Equal(task, client.LoadPublicAnnouncementCommands().Single().TaskId);
        }

        [Fact]
        public void Policies_ActivationPushed_TaskNumbered_ItsLocationQueryOfTwoRadiosRun_CrossPatchActivated_SessionsFromTheData()
        {
            var client = connect();
            var policies = events<BindableCollectionEventArgs2<CylaVan.Objects.Policies.PolicyDescriptorBase>>(h => client.PoliciesChanged += h);
            client.ActivatePolicy(client.LoadPoliciesFromServer().Single(p => p.ID == 1), false);
            Assert.False(next(policies, e => true).ChangedObject.Active);

            var tasks = events<BindableCollectionEventArgs2<CylaVan.Objects.SheduledTasks.ScheduledTaskInfo>>(h => client.ScheduledTasksChanged += h);
            var task = new CylaVan.Objects.SheduledTasks.ScheduledTaskInfo { Name = "Nightly positions" };
            var query = new CylaVan.Objects.SheduledTasks.CommandRequestLocation(task);
            query.Recipients.AddRange(new[] { 1, 2 }.Select(id => new CylaVan.Objects.SheduledTasks.RecipientInfo { Id = id }));
            task.Command = query;
            client.CreateScheduledTask(task);
            var created = next(tasks, e => true).ChangedObject;
            Assert.Equal(1, created.ID);
            Assert.Equal(new[] { 1, 2 }, ((CylaVan.Objects.SheduledTasks.CommandRequestLocation)created.Command).Recipients.Select(r => r.Id));
            var locations = events<DeviceLocationChangedEventArgs>(h => client.DeviceLocationChanged += h);
            client.ExecuteCommand(task.TaskId, query);
            Assert.Equal(new[] { 1, 2 }, new[] { next(locations, e => true), next(locations, e => true) }.Select(e => e.GPSData.Single().DeviceID));

            client.CreateCrossPatchDescriptor(new CylaVan.Objects.CrossPatch.CrossPatchDescriptor { Name = "North to maintenance" });
            client.ActivateCrossPatch(client.LoadCrossPatchDescriptorsFromServer().Single(), true);
            Assert.True(client.LoadCrossPatchDescriptorsFromServer().Single().Active);
            Assert.True(client.LoadCrossPatchSessionsFromServer().Single().Active);
        }

        [Fact]
        public void DispatchersAndUsers_ActivityNewAndDisabledUserRadioUserAndDisconnect()
        {
            var client = connect();
            var other = connect("dispatcher", "north-7");
            var messages = events<BindableCollectionEventArgs2<long, NotifyMessage>>(h => other.NotifyMessagesChanged += h);
            client.NotifyDispatcherActivity("Took over the north", NotifyTypes.SystemEvent);
            Assert.Equal(NotifyClass.DispatcherActivity, next(messages, e => e.ChangedObject?.Text == "Took over the north").ChangedObject.NotifyClass);

            var users = events<BindableCollectionEventArgs2<UserInfo>>(h => client.UsersChanged += h);
            client.AddOrUpdateUser(new UserInfo(AuthMethods.UserDefined, "south", "south-1", "south", "Dispatcher South", string.Empty));
            var south = next(users, e => e.ChangedObject?.Caption == "Dispatcher South").ChangedObject;
            Assert.Equal("Dispatcher South", connect("south", "south-1").User.Caption);
            client.EnableOrDisableUser(south, false);
            Assert.True(next(users, e => e.ChangedObject?.ID == south.ID && e.Action == ChangeAction.ItemChanged).ChangedObject.IsLocked);
            Assert.ThrowsAny<Exception>(() => connect("south", "south-1"));

            var devices = events<BindableCollectionEventArgs2<Device>>(h => other.DevicesChanged += h);
            client.AssignRadioUserToDeviceSync(2, 1);
            Assert.Equal(1, next(devices, e => e.ChangedObject?.ID == 2).ChangedObject.RadioUserId);

            var disconnect = events<BelneLin.Common.ObjectEventArgs<int>>(h => other.DisconnectUserEvent += h);
            client.DisconnectUser(client.LoadDispatchersFromServer().Single(d => d.ID == other.ClientId));
            Assert.Equal(other.ClientId, next(disconnect, e => true).Object);
        }

        [Fact]
        public void Profiles_CreatedThenUpdated_SmsProfilePushedAsAProfile()
        {
            var client = connect();
            var telemetry = events<BindableCollectionEventArgs2<CylaVan.Objects.Telemetry.TLMProfile>>(h => client.TlmProfilesChanged += h);
            int id = client.CreateTelemetryProfile(new CylaVan.Objects.Telemetry.TLMProfile { Name = "Doors" });
            client.UpdateTelemetryProfile(new CylaVan.Objects.Telemetry.TLMProfile { ID = id, Name = "Doors and windows" });
            Assert.Equal("Doors and windows", next(telemetry, e => e.Action == ChangeAction.ItemChanged && e.ChangedObject.ID == id).ChangedObject.Name);

            var sms = events<BindableCollectionEventArgs2<CylaVan.Objects.Profiles.SmsProfiles.SmsProfile>>(h => client.SmsProfileChanged += h);
            client.AddOrUpdateSmsProfile(new CylaVan.Objects.Profiles.SmsProfiles.SmsProfile { Name = "Duty phone" });
            Assert.Equal("Duty phone", next(sms, e => e.Action == ChangeAction.Add).ChangedObject.Name);
        }

        [Fact]
        public void Swift_ConfigurationKept_NoLicenceGranted()
        {
            var client = connect();
            var configurations = events<BindableCollectionEventArgs2<CylaVan.Objects.Swift.SwiftConfiguration>>(h => client.SwiftConfigurationsChanged += h);
            client.AddOrUpdateSwiftCOnfiguration(new CylaVan.Objects.Swift.SwiftConfiguration { Name = "Tracker" });
            next(configurations, e => e.ChangedObject?.Name == "Tracker");
            Assert.Equal("Tracker", client.LoadSwiftConfigurationFromServer().Single().Name);

            var answers = events<SwiftGetSetEventArgs>(h => client.SwiftConfigurationChanged += h);
            int request = client.SetSwiftLicense(device(client, 1), 1, "SN-1", BelneLin.SwiftV1.Messages.GetSet.SwiftLicenseEnum.GpsTracker);
            Assert.False(next(answers, e => e.RequestId == request).Success);
        }

        [Fact]
        public void Server_TimeZoneParamsAndBackup()
        {
            var client = connect();
            Assert.Equal(TimeZoneInfo.Local.Id, client.GetServerTimeZone().TimeZoneId);
            client.SetServerParam(CylaVan.Objects.ServerConfig.ServerParamTypes.LocalInterfaces, "127.0.0.1;10.0.0.1");
            Assert.Equal("127.0.0.1;10.0.0.1", client.GetServerParam(CylaVan.Objects.ServerConfig.ServerParamTypes.LocalInterfaces));
            Assert.Equal(30, client.QueryBackupSetting().CleanBeforeDays);
            Assert.Equal("/var/backups/dispatch", client.GetBackupPath());
            Assert.Equal(3, client.QueryTableInfo("Devices", string.Empty).RowCount);
        }

        [Fact]
        public void Tasks_ReportCancelledByItsTask_ExportDownloaded()
        {
            var client = connect();
            var tasks = events<ObjectChangedArgs<CylaVan.Objects.ServerTask.ServerTaskInfo>>(h => client.ServerTaskChanged += h);
            client.ServerTaskChanged += (s, e) => { if (!e.Object.Finished) client.CancelTask(e.Object.ID); };
            var report = new CylaVan.Objects.Reporting.GPSByFilterReport(BelneLin.Reporting.ReportEnum.GPSByFilter, "Positions") { DateBeg = Morning, DateEnd = DateTimeEx.Now };
            report.Devices.Add(1);
            client.ExecuteReport(report);
            Assert.True(next(tasks, e => e.Object.Finished).Object.Canceled);
            Assert.Empty(report.GetSingleReportRecords());

            string file = client.ExportObjects(typeof(Device), new List<string> { "Name", "RadioID" }, new List<int> { 1, 2 });
            var data = new BlockingCollection<string>();
            client.DownloadDataReceived += (s, e) =>
            {
                if (e.Command == CommandEnum.DownloadData) data.Add(System.Text.Encoding.UTF8.GetString(e.Reader.ReadBytes(e.Reader.ReadInt32())));
                else if (e.Command == CommandEnum.DownloadFileFinish && !e.Reader.ReadBoolean()) data.Add(e.Reader.ReadString());
            };
            client.DownloadRequest(7, CylaVan.Objects.Commands.Custom.DownloadFileTypes.File, new List<string> { file });
            Assert.Contains("Patrol 2;1002", next(data, e => true));
            client.DeleteFileOnServer(CylaVan.Objects.Commands.Custom.DownloadFileTypes.File, file);
            client.DownloadRequest(8, CylaVan.Objects.Commands.Custom.DownloadFileTypes.File, new List<string> { file });
            Assert.Equal("No such record", next(data, e => true));
        }
    }
}
