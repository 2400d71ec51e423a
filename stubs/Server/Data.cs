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
            objects.AddRange(JobTickets.Select(t => new JobTicket(t.Id) { RawText = t.Text, Priority = t.Priority, Status = t.Status, DeviceID = t.DeviceId,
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
    public class JobTicketData { public int Id; public string Text; public JobPriority Priority; public JobStatus Status; public int DeviceId; public DateTime? Deadline; }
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
    /// <summary>A dispatcher's device active list and the radios in it.</summary>
    public class ActiveListData { public int Id; public string Name; public List<int> Devices = new List<int>(); }
}
