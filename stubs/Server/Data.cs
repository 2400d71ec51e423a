// Stands in for the dispatch server's database: the stand-in server keeps everything in one JSON
// file of plain records (this file's classes), which it maps to 009's objects when it loads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BelneLin.Common;
using BelneLin.Network;
using CylaVan.DeviceWorkflow;
using CylaVan.Objects;
using CylaVan.Objects.Chat.DTOs;
using CylaVan.Objects.Devices;
using CylaVan.Objects.JobTickets;
using CylaVan.Objects.LogicalGroups;
using CylaVan.Objects.Map;
using CylaVan.Objects.Messages;
using CylaVan.Objects.Policies;
using CylaVan.Objects.Routes;
using CylaVan.Objects.Users;
using GALVETIX.Map.Objects;
using GALVETIX.Time;
using Newtonsoft.Json;

namespace CylaVan.StandInServer
{
    public class DataFile
    {
        public SettingsData Server = new SettingsData();
        public List<UserData> Users = new List<UserData>();
        public List<GroupData> Groups = new List<GroupData>();
        public List<LogicalGroupData> LogicalGroups = new List<LogicalGroupData>();
        public List<DeviceData> Devices = new List<DeviceData>();
        /// <summary>Radios heard that are not registered (Id, Name, RadioId and Type are read).</summary>
        public List<DeviceData> UnregisteredDevices = new List<DeviceData>();
        public List<PositionData> Positions = new List<PositionData>();
        public List<StatusData> Statuses = new List<StatusData>();
        public List<CommandData> Commands = new List<CommandData>();
        public List<PlaceData> Places = new List<PlaceData>();
        public List<MapObjectData> MapObjects = new List<MapObjectData>();
        public List<RouteData> Routes = new List<RouteData>();
        public List<JobTicketData> JobTickets = new List<JobTicketData>();
        public List<JobTicketFieldData> JobTicketFields = new List<JobTicketFieldData>();
        public List<PolicyData> Policies = new List<PolicyData>();
        public List<TemplateData> MessageTemplates = new List<TemplateData>();
        public List<MessageData> Messages = new List<MessageData>();
        public List<BeaconData> Beacons = new List<BeaconData>();
        public List<RadioUserData> RadioUsers = new List<RadioUserData>();
        public List<CallData> Calls = new List<CallData>();
        public List<MasterData> Masters = new List<MasterData>();
        public List<ChatData> Chats = new List<ChatData>();
        /// <summary>The server's e-mail and SMS configurations (null: none).</summary>
        public Objects.Email.EmailConfig EmailConfig;
        public Objects.Sms.SmsConfig SmsConfig;
        public List<JobTicketStatusChangeData> JobTicketStatusChanges = new List<JobTicketStatusChangeData>();
        public List<CrossPatchSessionData> CrossPatchSessions = new List<CrossPatchSessionData>();
        public List<SerialPortData> SerialPorts = new List<SerialPortData>();
        public List<ExternalConnectionData> ExternalConnections = new List<ExternalConnectionData>();
        public List<LockerData> LANRINIXLockers = new List<LockerData>();
        public List<SipProfileData> SipProfiles = new List<SipProfileData>();
        public List<EscalationAlarmData> EscalationAlarms = new List<EscalationAlarmData>();
        public List<SosCallBoxData> SosCallBoxes = new List<SosCallBoxData>();
        public List<RequestToTalkData> RequestsToTalk = new List<RequestToTalkData>();
        public Objects.Profiles.RequestToTalkProfiles.RequestToTalkProfile RequestToTalk = new Objects.Profiles.RequestToTalkProfiles.RequestToTalkProfile();
        public List<BeaconMapData> BeaconMaps = new List<BeaconMapData>();
        public List<ObjectLocationData> ObjectLocations = new List<ObjectLocationData>();
        public List<BeaconAlarmData> BeaconAlarms = new List<BeaconAlarmData>();
        public List<UnregisteredTagData> UnregisteredTags = new List<UnregisteredTagData>();
        public List<ScadaTagData> SystemScadaTags = new List<ScadaTagData>();
        /// <summary>The dispatchers' device active lists (014 only loads them).</summary>
        public List<ActiveListData> ActiveLists = new List<ActiveListData>();
        /// <summary>Folder of the call recordings (Calls' Record), beside the data file.</summary>
        [JsonIgnore] public string Records = string.Empty;

        public static DataFile Load(string path)
        {
            var data = JsonConvert.DeserializeObject<DataFile>(File.ReadAllText(path));
            data.Records = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), "records");
            return data;
        }

        /// <summary>The 009 objects the server answers from, in one list.</summary>
        public List<object> ToObjects()
        {
            var objects = new List<object>();
            var statuses = Statuses.ToDictionary(s => s.Name, s => new DeviceStatus(s.Name, s.Caption, s.CaptionInactive ?? string.Empty, s.Severity));
            objects.AddRange(statuses.Values);
            objects.AddRange(Commands.Select(c => new WorkflowCommand(c) { MandatoryNote = c.MandatoryNote,
                ClearAlarmCommand = c.Clears.Any(n => statuses[n].Severity >= SeverityLevel.Alarm) }));
            objects.AddRange(Users.Select(u => new UserInfo(AuthMethods.UserDefined, u.Login, string.Empty, u.Login, u.Name, string.Empty) { ID = u.Id, Admin = u.Admin }));
            objects.AddRange(Groups.Select(g => new DeviceGroup(g.Id) { Name = g.Name, RadioID = g.RadioId }));
            foreach (var g in LogicalGroups)
            {
                var group = new LogicalGroup(g.Id, g.ParentId) { Name = g.Name };
                foreach (int id in g.Devices) group.GroupObjects.Add(new GroupObject(id, ObjectType.Device));
                foreach (int id in g.Users) group.GroupObjects.Add(new GroupObject(id, ObjectType.UserInfo));
                objects.Add(group);
            }
            foreach (var d in Devices)
            {
                var device = new Device(d.Type) { ID = d.Id, Name = d.Name, RadioID = d.RadioId, HomeGroupId = d.HomeGroup, GPSType = d.Gps, TMSType = d.Tms,
                    DeviceState = d.Active ? DeviceState.Active : 0, BeaconID = d.Beacon, RadioUserId = d.RadioUser,
                    LastBeaconDetection = d.Beacon != 0 ? DateTimeEx.Now : DateTimeEx.MinValue };
                device.RadioGroups.AddRange(d.Groups);
                device.Statuses.AddRange(d.Statuses.Select(s => statuses[s]));
                var last = Positions.Where(p => p.DeviceId == d.Id).OrderBy(p => p.Time).LastOrDefault();
                if (last != null) device.GPSInfo.Update(last.ToGps());
                device.GPSInfo.DeviceID = d.Id;
                objects.Add(device);
            }
            objects.AddRange(Positions.Select(p => p.ToGps()));
            objects.AddRange(Places.Select(p => new Place { Name = p.Name, Latitude = p.Lat, Longitude = p.Lon }));
            objects.AddRange(MapObjects.Select(m => m.ToMapObject()));
            objects.AddRange(Routes.Select(r => new Route { ID = r.Id, Name = r.Name, RadioId = r.RadioId, IsTemplate = r.State == RouteStates.None, RouteState = r.State,
                StartTime = r.Start.HasValue ? new DateTimeEx(r.Start.Value) : DateTimeEx.MinValue }));
            objects.AddRange(JobTickets.Select(t => new JobTicket(t.Id) { Name = t.Name, RawText = t.Text, Priority = t.Priority, Status = t.Status, DeviceID = t.DeviceId,
                EndTimePlanned = t.Deadline.HasValue ? new DateTimeEx(t.Deadline.Value) : DateTimeEx.MinValue, CreationTime = DateTimeEx.Now }));
            foreach (var f in JobTicketFields)
            {
                var field = new CustomJobTicketField { ID = f.Id, Name = f.Name };
                field.Templates.AddRange(f.Templates);
                objects.Add(field);
            }
            foreach (var p in Policies)
            {
                PolicyDescriptorBase policy = p.Type == PolicyTypes.UserActivity ? new PolicyDescriptorUserActivity() : (PolicyDescriptorBase)new Objects.Policies.PolicyTimer.PolicyDescriptorTimer();
                policy.ID = p.Id;
                policy.Name = p.Name;
                policy.Active = p.Active;
                if (policy is PolicyDescriptorUserActivity activity)
                    for (int i = 0; i < activity.UserActivityLists.Count; i++) activity.UserActivityLists[i].ID = i + 1;
                objects.Add(policy);
                objects.AddRange(p.RunningOn.Select(id => new ActivePolicyInfo(policy, id, policy.CreatePolicyInfo())));
            }
            objects.AddRange(MessageTemplates.Select(t => new MessageTemplate(t.Name, t.Guid, false, new MemoryStream(Encoding.UTF8.GetBytes(t.Text))) { ID = t.Id }));
            objects.AddRange(Messages.Select(m => m.ToMessage()));
            objects.AddRange(Calls.Select(c => c.ToMessage()));
            objects.AddRange(Beacons.Select(b => new Objects.Beacons.Beacon(Objects.Beacons.Beacon.JoinMajorMinor(b.Major, b.Minor)) { ID = b.Id, Name = b.Name,
                Description = b.Description ?? string.Empty, Latitude = b.Lat, Longitude = b.Lon }));
            objects.AddRange(RadioUsers.Select(u => new Objects.Authorization.RadioUser { ID = u.Id, Name = u.Name, AllowBeaconLogin = u.BeaconLogin,
                BeaconMajorId = u.Major, BeaconMinorId = u.Minor }));
            foreach (var c in Chats)
            {
                objects.Add(new ChatDTO { ID = c.Id, Name = c.Name });
                foreach (int u in c.Users) objects.Add(new ChatUserLinkDTO { ID = objects.OfType<ChatUserLinkDTO>().Count() + 1, ID_Chat = c.Id, ID_ChatUser = u });
            }
            objects.AddRange(Users.Select(u => new ChatUserDTO { ID = u.Id, ContactInfo = new BelneLin.Objects.ContactInfo(BelneLin.Objects.ContactTypes.User, u.Id, u.Name) }));
            objects.AddRange(JobTicketStatusChanges.Select(c => new JobTicketChangeStatus(c.Id) { JobId = c.Ticket, ChangeTime = new DateTimeEx(c.Time), Status = c.Status,
                DeviceID = c.DeviceId, Dispatcher = c.Dispatcher ?? string.Empty }));
            objects.AddRange(CrossPatchSessions.Select(c => new Objects.CrossPatch.CrossPatchSession(c.Id, new Objects.CrossPatch.CrossPatchDescriptor()) { Active = c.Active, TransmitMaster = c.Master }));
            objects.AddRange(SerialPorts.Select(p => new Objects.SerialPort.SerialPortConfig { PortName = p.Name, Baud = p.Baud, Enabled = p.Enabled }));
            objects.AddRange(ExternalConnections.Select(c => new Objects.ExternalConnections.ExternalConnectionConfig { ID = c.Id, Name = c.Name, Enabled = c.Enabled, IsServer = c.IsServer,
                RemoteAddress = System.Net.IPAddress.Parse(c.Address), Port = c.Port }));
            objects.AddRange(LANRINIXLockers.Select(l => new Objects.LANRINIX.LANRINIXLockerDescription(l.Number, l.DeviceId, new DateTimeEx(l.Time))));
            objects.AddRange(SipProfiles.Select(p => new Objects.Sip.SipProfile { ID = p.Id, Name = p.Name, Priority = p.Priority }));
            objects.AddRange(EscalationAlarms.Select(a => new Objects.Alarms.EscalationAlarm { ID = a.Id, Name = a.Name, Description = a.Description ?? string.Empty }));
            int sos = 0;
            foreach (var b in SosCallBoxes)
                objects.AddRange(b.Messages.Select(m => Objects.Map.SosCallBox.BaseSosCallBoxIncoming.Create(b.Box, m, (box, type, subtype, data, processed) => ++sos)));
            objects.AddRange(RequestsToTalk.Select(r => new Objects.RequestToTalk.RequestToTalkInfo { ID = r.Id, RttType = r.Type, RttTypeLast = r.Type, RttCount = 1,
                InitiateDate = new DateTimeEx(r.Time), LastInitDate = new DateTimeEx(r.Time),
                SourceContact = new BelneLin.Objects.ContactInfo(BelneLin.Objects.ContactTypes.Device, r.Device, Devices.FirstOrDefault(d => d.Id == r.Device)?.Name ?? string.Empty) }));
            objects.AddRange(objects.OfType<Device>().Where(d => d.BeaconID != 0).Select(d => new Objects.Beacons.BeaconInfo(d.BeaconID, d.ID, d.LastBeaconDetection, Objects.Beacons.DeviceBeaconState.Detected)).ToList());
            objects.AddRange(BeaconMaps.Select(m => new Objects.Beacons.BeaconMap(m.Id, m.Name, m.Guid, m.Type)));
            objects.AddRange(ObjectLocations.Select(l => new Objects.Beacons.ObjectLocation(l.Object, l.Type, l.Map, l.X, l.Y, l.Z) { ID = l.Id }));
            objects.AddRange(BeaconAlarms.Select(a => new Objects.Beacons.BeaconAlarmInfo(a.DeviceId, a.Beacons[0], a.Beacons[1], a.Beacons[2], a.Lat, a.Lon, a.Speed, a.Heading, a.Type)));
            objects.AddRange(UnregisteredTags.Select(t => new Objects.Tags.UnregisteredTag(t.TagId) { ID = t.Id, DetectedRadio = t.Radio, DetectionTime = new DateTimeEx(t.Time) }));
            objects.AddRange(SystemScadaTags.Select(t => new Objects.SCADA.SystemScadaTag { ID = t.Id, ScadaGuid = t.Guid, Name = t.Name, ModbusType = t.Type }));
            foreach (var l in ActiveLists)
            {
                var list = new DeviceActiveList { ID = l.Id, Name = l.Name };
                list.Items.AddRange(l.Devices);
                objects.Add(list);
            }
            return objects;
        }
    }

    public class SettingsData
    {
        public int Port = 4021;
        /// <summary>Voice port told to clients; 0 makes each client register its voice link.</summary>
        public int VoicePort;
        /// <summary>UDP port the server takes voice on after a registration (0: any free port).</summary>
        public int RtpPort;
        public bool EncryptData;
        /// <summary>Version told to clients; empty: each client's own (the client takes only its own).</summary>
        public string Version = string.Empty;
        public bool AllowUpgrade = true;
        public bool Active = true;
        public Guid ServerGuid = Guid.NewGuid();
        /// <summary>Upgrade package (zip) streamed to clients; empty: 009's Install resource, zipped.</summary>
        public string Installer = string.Empty;
        public BelneLin.Logic.Utils.UnitTypes UnitType;
        public Objects.Sip.SipRouting Sip = new Objects.Sip.SipRouting();
        /// <summary>Server parameters by type (GetServerParam); the ones not named are empty.</summary>
        public Dictionary<Objects.ServerConfig.ServerParamTypes, string> Params = new Dictionary<Objects.ServerConfig.ServerParamTypes, string>();
        public BelneLin.Objects.Database.BackupDatabaseInfo Backup = new BelneLin.Objects.Database.BackupDatabaseInfo();
        public string BackupPath = string.Empty;
        /// <summary>The database the server keeps (this data file): its name and server version.</summary>
        public BelneLin.Database.DbInfo Database = new BelneLin.Database.DbInfo();
    }

    /// <summary>A console user; MfaKey: the user's authenticator key (empty: none).</summary>
    public class UserData { public int Id; public string Login; public string Password; public string Name; public bool Admin; public string MfaKey = string.Empty; }
    public class GroupData { public int Id; public string Name; public int RadioId; }
    public class LogicalGroupData { public int Id; public int ParentId; public string Name; public List<int> Devices = new List<int>(); public List<int> Users = new List<int>(); }
    public class DeviceData
    {
        public int Id; public string Name; public int RadioId; public DeviceTypes Type; public int HomeGroup; public List<int> Groups = new List<int>();
        public bool Active; public GPSType Gps; public TMSType Tms; public List<string> Statuses = new List<string>();
        /// <summary>The beacon the radio is at (0: none) and the radio user signed on to it.</summary>
        public int Beacon; public int RadioUser;
        /// <summary>The master station (Masters) the server reaches the radio through.</summary>
        public Guid Master;
        /// <summary>The option board the radio is equipped with.</summary>
        public DeviceOptionboardTypes Optionboard;
    }
    public class PositionData
    {
        public int DeviceId; public DateTime Time; public double Lat; public double Lon; public double Speed; public int Direction;
        /// <summary>The signal strength the radio was heard with there (dBm; 0: not measured).</summary>
        public float Rssi;
        public GPSInfo ToGps() => new GPSInfo(DeviceId, new DateTimeEx(Time), Lat, Lon) { Speed = Speed, Direction = Direction };
    }
    public class StatusData { public string Name; public string Caption; public string CaptionInactive; public SeverityLevel Severity; }
    /// <summary>A workflow command: the statuses it sets on and clears from the radio it is run for.</summary>
    public class CommandData
    {
        public int Id; public string Name; public string Caption; public bool MandatoryNote; public bool OnlyForActive;
        public List<string> Sets = new List<string>(); public List<string> Clears = new List<string>();
    }
    /// <summary>009's workflow command with the data's "only for active radios" flag (DeviceCommand takes it only off the wire).</summary>
    public class WorkflowCommand : DeviceCommand
    {
        public WorkflowCommand(CommandData data) : base(data.Id, data.Name, data.Caption) { OnlyForActive = data.OnlyForActive; }
        public override bool OnlyForActive { get; }
    }
    public class PlaceData { public string Name; public double Lat; public double Lon; }
    /// <summary>A map object: a circle (Radius), a region (Points: [lat, lon] each) or an icon (Icon).</summary>
    public class MapObjectData
    {
        public int Id; public string Name; public double Lat; public double Lon; public double Radius = 100;
        public List<double[]> Points = new List<double[]>(); public Objects.Images.MapObjectImageInfo Icon;
        public BaseMapObject ToMapObject()
        {
            if (Points.Count > 0)
            {
                var region = new MapPolygon(Id) { Name = Name };
                region.Points.AddRange(Points.Select(p => new MapPoint(p[0], p[1])));
                return region;
            }
            if (Icon != 0)
                return new MapObjectPolygon(Id) { Name = Name, Latitude = Lat, Longitude = Lon, ImageType = Icon };
            return new MapCircle(Id) { Name = Name, Center = new MapPoint(Lat, Lon), Radius = Radius };
        }
    }
    /// <summary>A route: a template (State None), or one run by the radio of RadioId (the device's id) from Start.</summary>
    public class RouteData { public int Id; public string Name; public int RadioId; public RouteStates State; public DateTime? Start; }
    public class JobTicketData { public int Id; public string Name; public string Text; public JobPriority Priority; public JobStatus Status; public int DeviceId; public DateTime? Deadline; }
    /// <summary>A custom field of job tickets: its name and the values offered for it.</summary>
    public class JobTicketFieldData { public int Id; public string Name; public List<string> Templates = new List<string>(); }
    /// <summary>A policy (a timer, or user activity with its default lists) and the radios it runs for.</summary>
    public class PolicyData { public int Id; public string Name; public PolicyTypes Type; public bool Active = true; public List<int> RunningOn = new List<int>(); }
    public class TemplateData { public int Id; public Guid Guid = Guid.NewGuid(); public string Name; public string Text; }
    public class MessageData
    {
        public long Id; public DateTime Time; public int DeviceId; public bool Out; public string Text;
        public NotifyMessage ToMessage() => new NotifyMessage(Out, NotifyClass.TextMessages, Out ? NotifyTypes.TextMessageSend : NotifyTypes.TextMessageReceive)
            { ID = Id, NotifyID = Id, DeviceID = DeviceId, Text = Text ?? string.Empty, Date = new DateTimeEx(Time) };
    }
    /// <summary>An iBeacon (major/minor id) at a place.</summary>
    public class BeaconData { public int Id; public string Name; public string Description; public ushort Major; public ushort Minor; public double Lat; public double Lon; }
    /// <summary>A radio user; BeaconLogin: signs on by the beacon of this major/minor id.</summary>
    public class RadioUserData { public int Id; public string Name; public bool BeaconLogin; public int Major; public int Minor; }
    /// <summary>
    /// A voice call from a radio to a radio (To) or a group (Group), its length, the radio channel
    /// and its recording (a file in the records folder; the recording's id) with the video files linked to it.
    /// </summary>
    public class CallData
    {
        public long Id; public DateTime Time; public int From; public int To; public int Group; public int Seconds; public string Channel = string.Empty; public string Record = string.Empty;
        public List<string> Videos = new List<string>();
        public NotifyMessage ToMessage() => new NotifyMessage(false, NotifyClass.Voice, Group != 0 ? NotifyTypes.CallGroup : NotifyTypes.CallPrivate)
        {
            ID = Id, NotifyID = Id, DeviceID = From, Date = new DateTimeEx(Time), AudioRecordID = Record, MasterStationName = Channel,
            Text = string.Format("{0} call ({1}:{2:00})", Group != 0 ? "Group" : "Private", Seconds / 60, Seconds % 60),
            SenderContact = new BelneLin.Objects.ContactInfo(BelneLin.Objects.ContactTypes.Device, From),
            RecipientContact = Group != 0 ? new BelneLin.Objects.ContactInfo(BelneLin.Objects.ContactTypes.DeviceGroup, Group) : new BelneLin.Objects.ContactInfo(BelneLin.Objects.ContactTypes.Device, To)
        };
    }
    /// <summary>
    /// A master station (a radio channel): its id, the radio system it is on, its volumes (channel and system),
    /// its radio's zones with their channels, the zone and channel it is set to and whether it scans them.
    /// </summary>
    public class MasterData
    {
        public Guid Id; public Guid System;
        public BelneLin.Status.VolumeInfo Volume = new BelneLin.Status.VolumeInfo(); public BelneLin.Status.VolumeInfo SystemVolume = new BelneLin.Status.VolumeInfo();
        public List<ZoneData> Zones = new List<ZoneData>(); public short Zone; public short Channel; public bool Scan;
    }
    /// <summary>A zone of a master station's radio and its channels (number: name).</summary>
    public class ZoneData
    {
        public int Id; public string Name; public Dictionary<int, string> Channels = new Dictionary<int, string>();
        public BelneLin.Status.RadioZone ToZone()
        {
            var zone = new BelneLin.Status.RadioZone(Id, Name);
            zone.Channels.AddRange(Channels.Select(c => new BelneLin.Status.RadioChannel(c.Key, c.Value)));
            return zone;
        }
    }
    /// <summary>A chat and the users (console users' ids) in it.</summary>
    public class ChatData { public int Id; public string Name; public List<int> Users = new List<int>(); }
    /// <summary>A job ticket's (Ticket) change of status, by a radio or a dispatcher.</summary>
    public class JobTicketStatusChangeData { public int Id; public int Ticket; public DateTime Time; public JobStatus Status; public int DeviceId; public string Dispatcher; }
    /// <summary>A cross-patch session (run by another site: no descriptor here) and the master station it transmits on.</summary>
    public class CrossPatchSessionData { public Guid Id; public bool Active; public Guid Master; }
    /// <summary>A serial port of the server (nothing is behind it).</summary>
    public class SerialPortData { public string Name; public int Baud = 9600; public bool Enabled; }
    /// <summary>A text connection to another system: a port the server listens on (IsServer), or a remote address it connects to.</summary>
    public class ExternalConnectionData { public Guid Id; public string Name; public bool Enabled; public bool IsServer; public string Address = "0.0.0.0"; public int Port; }
    /// <summary>A LANRINIX locker (Number) a radio asked at Time to have opened.</summary>
    public class LockerData { public ushort Number; public int DeviceId; public DateTime Time; }
    /// <summary>A SIP profile: the priority of its users' calls.</summary>
    public class SipProfileData { public int Id; public string Name; public Objects.Voice.CallPriority Priority = Objects.Voice.CallPriority.Normal; }
    /// <summary>An escalation alarm raised by a policy, until it is reset.</summary>
    public class EscalationAlarmData { public Guid Id; public string Name; public string Description; }
    /// <summary>An SOS call box and the messages it has sent, as it sends them ("TYPE,SUBTYPE,data", the time as yyyyMMddHHmmss).</summary>
    public class SosCallBoxData { public string Box; public List<string> Messages = new List<string>(); }
    /// <summary>A radio's (Device) request to talk, made at Time.</summary>
    public class RequestToTalkData { public int Id; public int Device; public Objects.RequestToTalk.RequestToTalkTypes Type; public DateTime Time; }
    /// <summary>A beacon map (an indoor plan, Type its kind); the data holds no file of it, an uploaded map has one.</summary>
    public class BeaconMapData { public int Id; public string Name; public Guid Guid; public int Type = 1024; }
    /// <summary>Where an object (a radio, beacon or map object of the Type, its id) is on the beacon map of the Map guid.</summary>
    public class ObjectLocationData { public int Id; public ObjectType Type; public int Object; public Guid Map; public double X; public double Y; public double Z; }
    /// <summary>An alarm a radio raised at (up to three) beacons, with its GPS position.</summary>
    public class BeaconAlarmData
    {
        public int DeviceId; public int[] Beacons = new int[3]; public double Lat; public double Lon; public float Speed; public ushort Heading;
        public BelneLin.ServerEvents.EmergencyEvents Type;
    }
    /// <summary>A tag (its tag id) that the radio named heard at the time, not registered.</summary>
    public class UnregisteredTagData { public int Id; public int TagId; public string Radio; public DateTime Time; }
    /// <summary>A SCADA tag of the server's own values: its guid, name and value type.</summary>
    public class ScadaTagData { public int Id; public Guid Guid; public string Name; public Objects.Modbus.ModbusDataType Type; }
    /// <summary>A dispatcher's device active list and the radios in it.</summary>
    public class ActiveListData { public int Id; public string Name; public List<int> Devices = new List<int>(); }
}
