// Stands in for the dispatch server that 014 (CylaVan.ClientAPI) and the web console (008) reach
// everything through. It runs on 012's TcpNetworkServer with its credentials handshake, reads and
// writes 009's request/response classes, answers each request from the state loaded from its data
// file (held in memory as requests change it) and pushes the changes that follow. The licence it
// hands out is the licence it has: none.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using BelneLin.Common;
using BelneLin.Exceptions;
using BelneLin.Helpers;
using BelneLin.Network;
using BelneLin.Network.Server;
using BelneLin.Security;
using BelneLin.Status;
using CylaVan.DeviceWorkflow;
using CylaVan.Objects;
using CylaVan.Objects.Commands;
using CylaVan.Objects.Commands.Devices;
using CylaVan.Objects.Commands.Custom;
using CylaVan.Objects.Commands.Dispatchers;
using CylaVan.Objects.Commands.JobTickets;
using CylaVan.Objects.Commands.License;
using CylaVan.Objects.Commands.LogicalGroups;
using CylaVan.Objects.Commands.MapObjects;
using CylaVan.Objects.Commands.Messages;
using CylaVan.Objects.Commands.Routes;
using CylaVan.Objects.Commands.Server;
using CylaVan.Objects.Commands.ServerConfig;
using CylaVan.Objects.Commands.StreetNameResolving;
using CylaVan.Objects.Commands.Users;
using CylaVan.Objects.Commands.Voice;
using CylaVan.Objects.Commands.Workflow;
using CylaVan.Objects.Commands.Workflow.WorkflowCustomCommands;
using CylaVan.Objects.Chat.DTOs;
using CylaVan.Objects.Devices;
using CylaVan.Objects.JobTickets;
using CylaVan.Objects.LogicalGroups;
using CylaVan.Objects.Map;
using CylaVan.Objects.Messages;
using CylaVan.Objects.Routes;
using CylaVan.Objects.ServerConfig;
using CylaVan.Objects.ServerTask;
using CylaVan.Objects.Users;
using CylaVan.Objects.Voice;
using GALVETIX.License;
using GALVETIX.Map.Objects;
using GALVETIX.Time;

namespace CylaVan.StandInServer
{
    public sealed partial class StandInServer : IDisposable
    {
        private const int C_CHUNK = 32768;
        private const int C_AIR_TIME = 300;

        private sealed class Session
        {
            public int ClientId;
            public UserInfo User;
            public Guid ClientGuid;
            public string HostName = string.Empty;
            public ushort RequestId;
            public DispatcherStates State;
            public Task Tail = Task.FromResult(0);
        }

        private readonly DataFile m_data;
        private readonly List<object> m_objects;
        /// <summary>The radios heard that are not registered (a list of their own).</summary>
        private readonly List<Device> m_unregistered;
        private readonly Dictionary<int, Session> m_sessions = new Dictionary<int, Session>();
        private readonly Dictionary<CommandEnum, Func<Session, NetworkCommand, ResponseBase>> m_handlers = new Dictionary<CommandEnum, Func<Session, NetworkCommand, ResponseBase>>();
        private readonly HashSet<CommandEnum> m_anonymous = new HashSet<CommandEnum>();
        /// <summary>Files the clients upload (device images) and the server makes (exports), by their id.</summary>
        private readonly Dictionary<string, byte[]> m_files = new Dictionary<string, byte[]>();
        /// <summary>The systems and stations the server has (UpdateSystemInfoRequest, UpdateStationInfoRequest).</summary>
        private readonly ServerStatus m_status = new ServerStatus();
        /// <summary>The lines the server logged, for the server log (GetServerLogRequest).</summary>
        private readonly List<string> m_log = new List<string>();
        private Action<string> m_logTo = text => { };
        private TcpNetworkServer m_server;
        private UdpClient m_rtp;

        public StandInServer(DataFile data)
        {
            m_data = data;
            m_objects = data.ToObjects();
            m_unregistered = data.UnregisteredDevices.Select(d => new Device(d.Type) { ID = d.Id, Name = d.Name, RadioID = d.RadioId }).ToList();
            registerHandlers();
        }

        public int Port { get; private set; }
        /// <summary>Where the server's log lines go besides its own server log.</summary>
        public Action<string> Log { get => log; set => m_logTo = value; }

        private void log(string text)
        {
            lock (m_log)
                m_log.Add($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {text}");
            m_logTo(text);
        }

        public void Start(IPEndPoint endPoint)
        {
            m_server = new TcpNetworkServer(100, new NetworkCrypter()) { EncryptData = m_data.Server.EncryptData };
            m_server.ServerDataRecieved += (s, e) => received(e.Command);
            m_server.ClientConnected += (s, e) => { if (e.Status == ClientStatus.Disconnected) lock (m_sessions) m_sessions.Remove(e.ClientId); };
            m_server.CriticalError += (s, e) => Log("network: " + e.Message);
            m_server.Start(endPoint);
            Port = m_server.Port;
            m_rtp = new UdpClient(new IPEndPoint(endPoint.Address, m_data.Server.RtpPort));
            m_rtp.BeginReceive(echo, null);
            Log($"listening on {endPoint.Address}:{Port}, voice on UDP port {((IPEndPoint)m_rtp.Client.LocalEndPoint).Port}");
        }

        public void Dispose()
        {
            m_server?.Dispose();
            m_rtp?.Close();
        }

        /// <summary>
        /// The voice socket answers a client's echo packets (RTP payload type 127), which the client
        /// sends to test the link it registered; other packets (voice) are dropped.
        /// </summary>
        private void echo(IAsyncResult result)
        {
            try
            {
                IPEndPoint from = null;
                byte[] packet = m_rtp.EndReceive(result, ref from);
                if (packet.Length >= 12 && (packet[1] & 0x7F) == BelneLin.Network.Audio.RTPClient.C_CONTENT_ECHO)
                    m_rtp.Send(packet, packet.Length, from);
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { return; }
            try { m_rtp.BeginReceive(echo, null); } catch (ObjectDisposedException) { }
        }

        #region dispatcher

        private void received(NetworkCommand cmd)
        {
            // Each client's requests run in order, off the receive thread (the logon handshake
            // reads what that thread receives).
            lock (m_sessions)
            {
                if (!m_sessions.TryGetValue(cmd.ClientID, out Session session))
                    m_sessions[cmd.ClientID] = session = new Session { ClientId = cmd.ClientID };
                session.Tail = session.Tail.ContinueWith(t => handle(session, cmd));
            }
        }

        private void handle(Session session, NetworkCommand cmd)
        {
            try
            {
                if (!m_handlers.TryGetValue(cmd.Command, out var handler))
                    throw new NSException(ExceptionCodes.OperationNotSupported, $"{cmd.Command} is not answered by the stand-in server");
                if (session.User == null && !m_anonymous.Contains(cmd.Command))
                    throw new NSException(ExceptionCodes.UserLoggedOff, "Not logged on");
                ResponseBase response;
                session.RequestId = cmd.RequestID;
                // The connect requests (a logon runs the handshake) and the installer stream take
                // no lock; every other request reads and changes the state under one.
                if (m_anonymous.Contains(cmd.Command))
                    response = handler(session, cmd);
                else
                    lock (m_objects)
                        response = handler(session, cmd);
                if (response != null && cmd.RequestID != 0)
                    send(response.ToArray(), cmd.RequestID, CommandEnum.Answer, session.ClientId);
            }
            catch (Exception ex)
            {
                Log($"{cmd.Command}: {ex.Message}");
                // a request without an id (sent without waiting) gets its error pushed: 014 raises it as ServerError
                send(bytes(w => { w.Write((ushort)((ex as NSException)?.ErrorCode ?? ExceptionCodes.CommandFailed)); w.Write(ex.Message); }), cmd.RequestID, CommandEnum.ServerError, session.ClientId);
            }
        }

        private void send(byte[] data, ushort requestId, CommandEnum command, params int[] clients)
        {
            if (clients.Length > 0)
                m_server.SendMessage(data, requestId, command, clients);
        }

        private static byte[] bytes(Action<BinaryWriter> write)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                write(writer);
                writer.Flush();
                return stream.ToArray();
            }
        }

        private void on<R>(Func<Session, R, ResponseBase> handler, bool anonymous = false) where R : RequestBase, new()
        {
            CommandEnum code = new R().Command;
            m_handlers.Add(code, (session, cmd) =>
            {
                var request = new R();
                request.Deserialize(new BinaryReader(new MemoryStream(cmd.Data)));
                return handler(session, request);
            });
            if (anonymous)
                m_anonymous.Add(code);
        }

        /// <summary>A list request: the response's list gets every object of its item type.</summary>
        private void load<R, V>() where R : RequestBase, new() where V : ResponseBase, new() => on<R>((s, r) => fill(new V()));

        private V fill<V>(V response, Func<object, bool> filter = null)
        {
            foreach (var property in typeof(V).GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(List<>)))
            {
                var list = (IList)property.GetValue(response);
                if (list == null)
                    property.SetValue(response, list = (IList)Activator.CreateInstance(property.PropertyType));
                Type item = property.PropertyType.GetGenericArguments()[0];
                foreach (var obj in m_objects.Where(o => item.IsInstanceOfType(o) && (filter == null || filter(o))))
                    list.Add(obj);
            }
            return response;
        }

        /// <summary>The requests of 009's BaseObjectRequest: get all, add/update, delete.</summary>
        private void objects<R, T>(Func<T, bool> filter = null) where R : BaseObjectRequest<T>, new() where T : ObjectBase
        {
            on<R>((s, r) =>
            {
                switch (r.RequestType)
                {
                    case RequestEnum.GetAll:
                        return fill(new BaseObjectResponse<T>(), o => filter == null || filter((T)o));
                    case RequestEnum.Delete:
                        remove(r.Object as ObjectBase);
                        break;
                    case RequestEnum.AddUpdateMultiple:
                        foreach (var obj in r.Objects) upsert(obj);
                        break;
                    case RequestEnum.Detach when r.Object is Device slave:
                        slave.MasterDeviceId = 0;
                        upsert(slave);
                        break;
                    default:
                        upsert(r.Object);
                        break;
                }
                return new EmptyResponse();
            });
        }

        #endregion

        #region state

        private T find<T>(Func<T, bool> match) => m_objects.OfType<T>().FirstOrDefault(match);

        private static object idOf(object obj) => obj is IObjectBase<int> i ? i.ID : obj is IObjectBase<long> l ? (object)l.ID : ((IObjectBase<Guid>)obj).ID;

        private object same(object obj) => m_objects.FirstOrDefault(o => o.GetType() == obj.GetType() && idOf(o).Equals(idOf(obj)));

        /// <summary>The place of the object itself (009 takes any two objects of one object type and id as equal).</summary>
        private int indexOf(object obj) => m_objects.FindIndex(o => ReferenceEquals(o, obj));

        /// <summary>Adds (a new id when it has none) or replaces the object and pushes the change.</summary>
        private void upsert(object obj)
        {
            if (obj is IObjectBase<int> item && item.ID == 0)
                item.ID = m_objects.OfType<IObjectBase<int>>().Where(o => o.GetType() == obj.GetType() || o is BaseMapObject && obj is BaseMapObject).Select(o => o.ID).DefaultIfEmpty().Max() + 1;
            if (obj is IObjectBase<long> message && message.ID <= 0)
                message.ID = m_objects.OfType<IObjectBase<long>>().Select(o => o.ID).DefaultIfEmpty().Max() + 1;
            if (obj is NotifyMessage notify && notify.NotifyID <= 0)
                notify.NotifyID = notify.ID;
            if (obj is NotifyChangeStatusMessage status && status.NotifyID <= 0)
                status.NotifyID = status.ID;
            var old = same(obj);
            if (old != null)
                m_objects[indexOf(old)] = obj;
            else
                m_objects.Add(obj);
            pushChange(obj, old == null ? ChangeAction.Add : ChangeAction.ItemChanged);
        }

        private void remove(object obj)
        {
            var old = obj == null ? null : same(obj);
            if (old == null)
                throw new NSException(ExceptionCodes.InvalidParameters, "No such object");
            m_objects.RemoveAt(indexOf(old));
            pushChange(old, ChangeAction.Remove);
        }

        private void remove<T>(int id) where T : ObjectBase => remove(find<T>(o => o.ID == id));

        private ResponseBase added(ObjectBase obj)
        {
            upsert(obj);
            return new AddUpdateResponse { ObjectId = obj.ID };
        }

        /// <summary>Replaces a known object (same kind and id) and pushes the change; an unknown one is refused.</summary>
        private ResponseBase update(ObjectBase obj, string what = "object")
        {
            if (same(obj) == null)
                throw new NSException(ExceptionCodes.InvalidParameters, "No such " + what);
            upsert(obj);
            return new EmptyResponse();
        }

        /// <summary>The radios' positions in the period, in time order.</summary>
        private List<GPSInfo> track(List<int> devices, DateTimeEx from, DateTimeEx to) =>
            m_objects.OfType<GPSInfo>().Where(g => devices.Contains(g.DeviceID) && g.InfoDate >= from && g.InfoDate <= to).OrderBy(g => g.InfoDate.UtcDateTime).ToList();

        /// <summary>Where the radio was at the time: its last position until then (null: none).</summary>
        private GPSInfo at(int device, DateTimeEx time) =>
            m_objects.OfType<GPSInfo>().Where(g => g.DeviceID == device && g.InfoDate <= time).OrderBy(g => g.InfoDate.UtcDateTime).LastOrDefault();

        private Device deviceOf(int id) => find<Device>(d => d.ID == id) ?? throw new NSException(ExceptionCodes.AbonentNotFound, "No such radio");

        /// <summary>The logged-on console of the client id.</summary>
        private Session console(int clientId)
        {
            lock (m_sessions)
                return m_sessions.Values.FirstOrDefault(x => x.ClientId == clientId && x.User != null) ?? throw new NSException(ExceptionCodes.AbonentNotFound, "No such dispatcher");
        }

        /// <summary>The logged-on console of the session as the dispatchers list shows it.</summary>
        private static RegisteredClient dispatcher(Session x) => new RegisteredClient { ID = x.ClientId, UserId = x.User.ID, Caption = x.User.Caption,
            ClientGuid = x.ClientGuid, HostName = x.HostName, UserName = x.User.Name, State = x.State };

        private static BelneLin.Objects.ContactInfo contact(UserInfo user) => new BelneLin.Objects.ContactInfo(BelneLin.Objects.ContactTypes.User, user.ID, user.Caption);

        private CallInfo callOf(Guid id) => find<CallInfo>(c => c.ID == id) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such call");

        #endregion

        #region pushes

        /// <summary>Pushes to one session, else to every logged-on console (of the users given).</summary>
        private void push(CommandEnum command, Action<BinaryWriter> write, Session only = null, ICollection<int> users = null)
        {
            int[] clients;
            lock (m_sessions)
                clients = only != null ? new[] { only.ClientId } : m_sessions.Values.Where(s => s.User != null && (users == null || users.Contains(s.User.ID))).Select(s => s.ClientId).ToArray();
            send(bytes(write), 0, command, clients);
        }

        private static CommandEnum changeCommand(object obj)
        {
            switch (obj)
            {
                case Device _: return CommandEnum.DEVICES_COMMAND;
                case DeviceGroup _: return CommandEnum.DEVICE_GROUPS_COMMAND;
                case Objects.SCADA.PLCConfig _: return CommandEnum.GET_PLC_COMMAND;
                case LogicalGroup _: return CommandEnum.LOGICAL_GROUPS_COMMAND;
                case Objects.Beacons.Beacon _: return CommandEnum.BEACON_COMMAND;
                case BaseMapObject _: return CommandEnum.MAP_OBJECT_COMMAND;
                case IndoorLayer _: return CommandEnum.INDOOR_LAYER_COMMAND;
                case Objects.Beacons.BeaconMap _: return CommandEnum.BEACON_MAP_COMMAND;
                case Objects.Beacons.ObjectLocation _: return CommandEnum.OBJECT_LOCATION_COMMAND;
                case CustomImage _: return CommandEnum.CUSTOM_IMAGE_COMMAND;
                case IndoorLayerContainer _: return CommandEnum.INDOOR_LAYER_CONTAINER_COMMAND;
                case Objects.Tags.UnregisteredTag _: return CommandEnum.UNREGISTERED_TAGS_COMMAND;
                case Objects.Tags.Tag _: return CommandEnum.TAGS_COMMAND;
                case Objects.Tags.TagSupervisor _: return CommandEnum.TAGS_SUPERVISORS_COMMAND;
                case Objects.Tags.RfReader _: return CommandEnum.RF_READERS_COMMAND;
                case Objects.SCADA.RequestedScadaTag _: return CommandEnum.REQUESTED_SCADA_TAG_COMMAND;
                case Objects.SCADA.CustomScadaTag _: return CommandEnum.CUSTOM_SCADA_TAG_COMMAND;
                case Objects.Modbus.VirtualModbusDevice _: return CommandEnum.VIRTUAL_MODBUS_DEVICE_COMMAND;
                case Objects.IpCameras.IpCameraConfig _: return CommandEnum.IP_CAMERA_COMMAND;
                case Objects.Sip.PhoneContact _: return CommandEnum.PHONE_CONTACT_COMMAND;
                case Objects.Sip.SipContact _: return CommandEnum.SIP_PHONE_USER_CHANGED_COMMAND;
                case Objects.Sip.SipRedirect _: return CommandEnum.SIP_REDIRECT_COMMAND;
                case Objects.Modbus.ModbusConfig _: return CommandEnum.MODBUS_CONFIG_COMMAND;
                case Objects.PublicAnnouncement.PublicAnnouncementUnit _: return CommandEnum.PUBLIC_ANNOUNCEMENT_UNIT_COMMAND;
                case Objects.PublicAnnouncement.PublicAnnouncementZone _: return CommandEnum.PUBLIC_ANNOUNCEMENT_ZONE_COMMAND;
                case Objects.PublicAnnouncement.PublicAnnouncementCommand _: return CommandEnum.PUBLIC_ANNOUNCEMENT_COMMAND_COMMAND;
                case Objects.Triggers.Trigger.TriggerInfo _: return CommandEnum.TRIGGER_COMMAND;
                case Objects.Policies.PolicyDescriptorBase _: return CommandEnum.POLICIES_COMMAND;
                case Objects.SheduledTasks.ScheduledTaskInfo _: return CommandEnum.SCHEDULED_TASKS_COMMAND;
                case Objects.CrossPatch.CrossPatchDescriptor _: return CommandEnum.CROSS_PATCH_DESCRIPTOR_COMMAND;
                case Objects.CrossPatch.BinaryPatchMode _: return CommandEnum.BINARY_PATCH_MODE_COMMAND;
                case Objects.CustomFields.CustomField _: return CommandEnum.CUSTOM_FIELD_COMMAND;
                case Objects.CustomFields.CustomFieldValue _: return CommandEnum.CUSTOM_FIELD_VALUE_COMMAND;
                case Route _: return CommandEnum.ROUTE_COMMAND;
                case JobTicket _: return CommandEnum.JOB_TICKET_COMMAND;
                case JobTicketTemplate _: return CommandEnum.JOB_TICKET_TEMPLATE_COMMAND;
                case JobStatusDescriptor _: return CommandEnum.JOB_STATUS_DESCRIPTOR_COMMAND;
                case CustomJobTicketField _: return CommandEnum.CUSTOM_JOB_TICKET_FIELD_COMMAND;
                case MessageTemplate _: return CommandEnum.MESSAGE_TEMPLATE_COMMAND;
                case NotifyMessage _: return CommandEnum.NOTIFY_MESSAGE_COMMAND;
                case NotifyChangeStatusMessage _: return CommandEnum.NOTIFY_CHANGE_STATUS_MESSAGE_COMMAND;
                case Objects.Alarms.EscalationAlarm _: return CommandEnum.ESCALATION_ALARM_COMMAND;
                case Objects.RequestToTalk.RequestToTalkInfo _: return CommandEnum.REQUEST_TO_TALK_COMMAND;
                case UserInfo _: return CommandEnum.USER_COMMAND;
                case Objects.Authorization.RadioUser _: return CommandEnum.RADIO_USERS_COMMAND;
                case UserGroup _: return CommandEnum.USERS_GROUP_COMMAND;
                case Objects.Profiles.EmailProfiles.EmailProfile _: return CommandEnum.EMAIL_PROFILE_COMMAND;
                case Objects.Profiles.SmsProfiles.SmsProfile _: return CommandEnum.SMS_PROFILE_COMMAND;
                case Objects.Location.GPSProfile _: return CommandEnum.GPS_PROFILE_COMMAND;
                case Objects.Telemetry.TLMProfile _: return CommandEnum.TLM_PROFILE_COMMAND;
                case Objects.TextMessages.TMSProfile _: return CommandEnum.TMS_PROFILE_COMMAND;
                case Objects.RadioStatus.RadioStatusProfile _: return CommandEnum.RADIO_STATUS_PROFILE_COMMAND;
                case Objects.Profiles.MobileClientProfiles.MobileClientProfile _: return CommandEnum.MOBILE_CLIENT_PROFILE_COMMAND;
                case Objects.Swift.SwiftConfiguration _: return CommandEnum.SWIFT_CONFIGURATION_COMMAND;
                case Objects.Swift.SwiftEventProfile _: return CommandEnum.SWIFT_EVENT_PROFILE_COMMAND;
                case DeviceList _: return CommandEnum.DEVICE_LISTS_COMMAND;
                case DeviceActiveList _: return CommandEnum.DEVICES_ACTIVE_LIST_COMMAND;
                case RegisteredClient _: return CommandEnum.REGISTERED_CLIENT_COMMAND;
                default: return 0;
            }
        }

        /// <summary>
        /// The layout of 009's BindableCollectionEventArgs2 with one changed object; an added
        /// beacon goes as a list of one change (014 takes new beacons from the list only).
        /// </summary>
        private void pushChange(object obj, ChangeAction action, CommandEnum command = 0)
        {
            command = command != 0 ? command : changeCommand(obj);
            bool list = action == ChangeAction.Add && obj is Objects.Beacons.Beacon;
            if (command != 0)
                push(command, w =>
                {
                    w.Write((int)action);
                    w.Write(!list);
                    if (list)
                    {
                        w.Write(true);
                        w.Write(1);
                        w.Write((int)action);
                    }
                    w.Write((int)((ISerializableObjectExt)obj).ObjectType);
                    ((ISerializableObjectExt)obj).Serialize(w);
                    if (!list)
                        w.Write(false);
                });
        }

        private void pushCall(CallInfo call, ChangeAction action)
        {
            var change = new VoiceCallStateInfoEventArgs();
            change.Calls.Add(new Objects.Event_args.ObjectChangedActionEventArgs<CallInfo>(action, call));
            push(CommandEnum.VOICE_CALL_STATE_COMMAND, change.Serialize);
        }

        private void pushState(Device device) => push(CommandEnum.DEVICES_STATE_COMMAND, w => { w.Write(1); new DeviceStateInfo(device).Serialize(w); });

        private void pushLocation(GPSInfo gps) => push(CommandEnum.DEVICE_LOCATION_CHANGED_COMMAND, w => { w.Write(false); w.Write((ushort)1); gps.Serialize(w); });

        private void pushFinished(Session session, RequestWithIdBase request, int target, bool success, string message) =>
            push(CommandEnum.WORKFLOW_COMMAND_FINISHED_COMMAND, w =>
            {
                w.Write(target);
                w.Write((request as WorkflowBaseRequest)?.CommandID ?? 0);
                w.Write(request.RequestID);
                new CommandResultBase(success, message).Serialize(w);
                ServerTaskFactory.Serialize(w, null);
            }, session);

        #endregion

        private void registerHandlers()
        {
            // connect sequence
            on<ServerConfigRequest>((s, r) => new ServerConfigResponse { ServerConfig = new ServerDescription(ServerTypes.EnterpriseMainSvr, version(r.ClientVersion), Port,
                m_data.Server.VoicePort, m_data.Server.EncryptData, BelneLin.Logic.Utils.LocationFormatTypes.DegreesMinutesSeconds, false, m_data.Server.AllowUpgrade) }, true);
            on<ServerStateRequest>((s, r) =>
            {
                var response = new ServerStateResponse();
                response.ServerState.Active = m_data.Server.Active;
                response.ServerState.Message = m_data.Server.Active ? string.Empty : "The server is a reserve";
                return response;
            }, true);
            on<LogonClientRequest>(logon, true);
            on<LogonTestRequest>(logonTest, true);
            on<LogoffClientRequest>((s, r) => { s.User = null; return new EmptyResponse(); });
            on<LogonEndRequest>((s, r) => new EmptyResponse());
            on<AuthRequest>((s, r) => m_data.Users.First(u => u.Id == s.User.ID).Password == r.AuthData ? new EmptyResponse()
                : throw new NSException(ExceptionCodes.LogOnDatabaseFailed, "Invalid user name or password"));
            on<RegisterVoiceRequest>((s, r) => new RegisterVoiceResponse { Port = r.Protocol == ProtocolType.Udp ? ((IPEndPoint)m_rtp.Client.LocalEndPoint).Port : 0, Ssrc = r.Ssrc });
            on<UnregisterVoiceRequest>((s, r) => new EmptyResponse());
            on<InstallerRequest>(installer, true);

            // server and licence
            on<GetServerStatusRequest>((s, r) => new GetServerStatusResponse { ServerStatus = m_status });
            on<GetServerConfigRequest>((s, r) => new GetServerConfigResponse { ServerParams = new ServerParams { UnitType = m_data.Server.UnitType } });
            on<ServerLicenseRequest>((s, r) => new ServerLicenseResponse { LicenseInfo = new LicenseInfo() });
            on<GetDispatchersRequest>((s, r) =>
            {
                var response = new GetDispatchersResponse();
                lock (m_sessions)
                    response.Clients.AddRange(m_sessions.Values.Where(x => x.User != null).Select(dispatcher));
                return response;
            });

            // lists
            load<GetDeviceGroupsRequest, GetDeviceGroupsResponse>();
            load<GetLogicalGroupsRequest, GetLogicalGroupsResponse>();
            on<GetMapObjectsRequest>((s, r) => fill(new GetMapObjectsResponse(), o => !(o is Objects.Beacons.Beacon))); // beacons are a list of their own
            load<GetUsersRequest, GetUsersResponse>();
            load<GetWorkflowStatusesRequest, GetWorkflowStatusesResponse>();
            load<GetWorkflowCommandsRequest, GetWorkflowCommandsResponse>();
            load<GetNotifyMessagesRequest, GetNotifyMessagesResponse>();
            load<GetNotifyChangeStatusMessagesRequest, GetNotifyChangeStatusMessagesResponse>();
            load<GetRoutesRequest, GetRoutesResponse>();
            load<GetMessageTemplatesRequest, GetMessageTemplateResponse>();
            load<GetJobTicketsRequest, GetJobTicketsResponse>();
            load<GetJobTicketTemplatesRequest, GetJobTicketTemplatesResponse>();
            load<GetJobStatusDescriptorsRequest, GetJobStatusDescriptorsResponse>();
            load<GetCustomJobTicketFieldsRequest, GetCustomJobTicketFieldsResponse>();
            on<GetCustomMapObjectsIconSetRequest>((s, r) => fill(new GetCustomMapObjectsIconSetResponse(), o => ((CustomImage)o).CustomImageType == r.CustomImageType));
            load<Objects.Commands.Beacons.GetBeaconsRequest, Objects.Commands.Beacons.GetBeaconsResponse>();
            objects<Objects.Commands.SCADA.GetPLCConfigsRequest, Objects.SCADA.PLCConfig>();
            load<Objects.Commands.Policies.GetPoliciesRequest, Objects.Commands.Policies.GetPoliciesResponse>();
            load<Objects.Commands.Policies.GetActivePoliciesRequest, Objects.Commands.Policies.GetActivePoliciesResponse>();
            load<GetUserGroupsRequest, GetUserGroupsResponse>();
            objects<Objects.Commands.CustomFields.GetCustomFieldsRequest, Objects.CustomFields.CustomField>();
            load<Objects.Commands.CustomFields.GetCustomFieldValueRequest, BaseObjectResponse<Objects.CustomFields.CustomFieldValue>>();
            load<GetGpsProfilesRequest, GetGpsProfilesResponse>();
            load<Objects.Commands.MobileClient.GetMobileClientConfigRequest, Objects.Commands.MobileClient.GetMobileClientConfigResponse>();
            load<LoadVoiceCallStateRequest, LoadVoiceCallStateResponse>();
            load<Objects.Commands.EscalationAlarms.GetEscalationAlarmRequest, BaseObjectResponse<Guid, Objects.Alarms.EscalationAlarm>>();
            on<GetUnregisteredDevicesRequest>((s, r) => new GetDevicesResponse { Devices = m_unregistered.ToList() });
            on<Objects.Commands.Beacons.GetDevicesBeaconLocationsRequest>((s, r) =>
            {
                var collection = new Objects.Beacons.DevicesBeaconLocationsCollection();
                foreach (var d in m_objects.OfType<Device>().Where(d => d.BeaconID != 0))
                    collection.DetectBeacon(d.BeaconID, d.ID, d.LastBeaconDetection);
                return new Objects.Commands.Beacons.GetDevicesBeaconLocationsResponse { Collection = collection };
            });
            objects<DeviceRequest, Device>();
            objects<TeltonikaSlaveRequest, Device>(d => d.IsSlave);
            objects<Objects.Commands.RadioUsers.RadioUserRequest, Objects.Authorization.RadioUser>();
            objects<Objects.Commands.Teltonika.TeltonikaRequest, Objects.Profiles.TeltonikaProfiles.TeltonikaProfile>();
            on<GetDeviceStateRequest>((s, r) =>
            {
                var response = new GetDeviceStateResponse();
                response.States.AddRange(m_objects.OfType<Device>().Where(d => r.DeviceId == 0 || d.ID == r.DeviceId).Select(d => new DeviceStateInfo(d)));
                return response;
            });
            on<GetLockedDevicesRequest>((s, r) => new GetLockedDevicesResponse { LockedDevices = m_objects.OfType<Device>().Where(d => d.IsLocked).Select(d => new DeviceLockInfo(d)).ToList() });
            on<GetDeviceCommandsRequest>((s, r) =>
            {
                var device = find<Device>(d => d.ID == r.DeviceID);
                return new GetDeviceCommandsResponse { CommandIds = m_data.Commands.Where(c => device != null && (device.IsActive || !c.OnlyForActive)).Select(c => c.Id).ToList() };
            });

            // changes of the configuration
            on<AddUpdateDeviceGroupRequest>((s, r) => added(r.DeviceGroup));
            on<DeleteGroupRequest>((s, r) => { r.DeviceGroups.ForEach(remove); return new EmptyResponse(); });
            on<AddUpdateLogicalGroupRequest>((s, r) => { upsert(r.LogicalGroup); return new EmptyResponse(); });
            on<DeleteLogicalGroupRequest>((s, r) => { remove(r.LogicalGroup); return new EmptyResponse(); });
            on<AddUpdateMapObjectRequest>((s, r) => { upsert(r.MapObject); return new EmptyResponse(); });
            on<DeleteMapObjectRequest>((s, r) => { remove(r.MapObject); return new EmptyResponse(); });
            on<UploadMessageTemplateRequest>((s, r) => { upsert(r.Template); return new EmptyResponse(); });
            on<DeleteMessageTemplateRequest>((s, r) => { remove<MessageTemplate>(r.TemplateID); return new EmptyResponse(); });
            on<AddUpdateRouteRequest>((s, r) => added(r.Route));
            on<DeleteRouteRequest>((s, r) => { remove<Route>(r.RouteID); return new EmptyResponse(); });
            on<StartRouteRequest>((s, r) => { if (find<Route>(x => x.ID == r.Route.ID) == null) throw new NSException(ExceptionCodes.InvalidParameters, "No such route");
                r.Route.RouteState = RouteStates.Running; r.Route.StartTime = DateTimeEx.Now; upsert(r.Route); return new EmptyResponse(); });
            on<StopRouteRequest>((s, r) => route(r.RouteID, x => { x.RouteState = RouteStates.Finished; x.StopTime = DateTimeEx.Now; }));

            // job tickets
            on<AddUpdateJobTicketRequest>((s, r) =>
            {
                if (r.Ticket.ID == 0)
                {
                    r.Ticket.CreationTime = DateTimeEx.Now;
                    r.Ticket.Name = JobTicket.GenerateJobID(m_objects.OfType<JobTicket>().OrderBy(t => t.ID).LastOrDefault()?.Name ?? string.Empty);
                }
                upsert(r.Ticket);
                return new EmptyResponse();
            });
            on<DeleteJobTicketRequest>((s, r) => { remove<JobTicket>(r.JobTicketID); return new EmptyResponse(); });
            on<AssignJobTicketRequest>((s, r) => ticket(r.TicketID, t =>
            {
                foreach (int id in r.Devices) t.AssignedRadios[id] = default(State3);
                t.AssignedRadioGroups.AddRange(r.DeviceGroups);
                t.DeviceID = r.Devices.FirstOrDefault();
                t.Status = JobStatus.Assigned;
            }));
            on<CancelJobTicketRequest>((s, r) => ticket(r.TicketID, t => t.Status = JobStatus.Cancelled));
            on<ChangeJobTicketStatusRequest>((s, r) => ticket(r.JobTicketId, t => { t.JobStatusDescriptorId = r.JobStatusDescriptorId; t.DeviceID = r.DeviceId; }));

            // positions, addresses
            on<GetDevicePathRequest>((s, r) => new GetDevicePathResponse { Points = track(r.Devices, r.From, r.To) });
            on<GetDevicesPathOfRadioUserRequest>((s, r) => new GetDevicePathResponse
            {
                Points = m_objects.OfType<GPSInfo>().Where(g => g.InfoDate >= r.From && g.InfoDate <= r.To && find<Device>(d => d.ID == g.DeviceID)?.RadioUserId == r.RadioUserId)
                    .OrderBy(g => g.InfoDate.UtcDateTime).ToList()
            });
            on<SetDeviceLocationRequest>((s, r) =>
            {
                var device = deviceOf(r.GPS.DeviceID);
                m_objects.Add(r.GPS);
                device.GPSInfo.Update(r.GPS);
                pushLocation(r.GPS);
                return new EmptyResponse();
            });
            on<GetCoordinatesRequest>((s, r) =>
            {
                var response = new GetCoordinatesResponse();
                response.Places.AddRange(m_objects.OfType<Place>().Where(p => p.Name.IndexOf(r.Text ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0));
                return response;
            });
            on<GetAddressRequest>((s, r) => new GetAddressResponse
            {
                // the nearest known place within about a kilometre
                Text = m_objects.OfType<Place>().Where(p => Math.Abs(p.Latitude - r.Latitude) < 0.01 && Math.Abs(p.Longitude - r.Longitude) < 0.01)
                    .OrderBy(p => Math.Abs(p.Latitude - r.Latitude) + Math.Abs(p.Longitude - r.Longitude)).Select(p => p.Name).FirstOrDefault() ?? string.Empty
            });

            on<Objects.Commands.Reports.GetReportRequest>((s, r) => { report(s, r); return null; });
            on<Objects.Commands.Custom.DownloadRequest>(download);

            // messages and radio commands
            on<SendMessageRequest>(sendMessage);
            on<SendSmsRequest>((s, r) => radio(s, r, r.TargetID, allowOffline: r.AllowPassive, many: r.GroupID != 0, action: d => message(true, r.Text, d?.ID ?? 0, r.GroupID)));
            on<WorkflowCommandRequest>((s, r) => radio(s, r, r.TargetID, action: d =>
            {
                var command = m_data.Commands.FirstOrDefault(c => c.Id == r.CommandID) ?? throw new NSException(ExceptionCodes.InvalidParameters, "Unknown command");
                if (command.OnlyForActive && !d.IsActive) throw new NSException(ExceptionCodes.OperationNotSupported, "The radio is offline");
                lock (d.Statuses)
                {
                    d.Statuses.RemoveAll(x => command.Clears.Contains(x.Name));
                    d.Statuses.AddRange(m_objects.OfType<DeviceStatus>().Where(x => command.Sets.Contains(x.Name) && !d.Statuses.Contains(x)));
                }
                pushState(d);
            }));
            on<LockDeviceRequest>((s, r) => radio(s, r, r.TargetID, action: d => state(d, DeviceState.Locked, true)));
            on<UnlockDeviceRequest>((s, r) => radio(s, r, r.TargetID, action: d => state(d, DeviceState.Locked, false)));
            on<QueryLocationRequest>((s, r) => radio(s, r, r.TargetID, action: d =>
            {
                if (d.GPSInfo.IsEmpty) throw new NSException(ExceptionCodes.InvalidParameters, "The radio has no position");
                pushLocation(d.GPSInfo);
            }));
            on<Objects.Commands.Policies.StartStopPolicyRequest>((s, r) =>
            {
                var policy = find<Objects.Policies.PolicyDescriptorBase>(p => p.ID == r.PolicyID) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such policy");
                var running = find<Objects.Policies.ActivePolicyInfo>(a => a.Policy.ID == r.PolicyID && a.DeviceID == r.DeviceId);
                if (r.Start == (running != null))
                    return new EmptyResponse();
                if (r.Start)
                    m_objects.Add(running = new Objects.Policies.ActivePolicyInfo(policy, r.DeviceId, policy.CreatePolicyInfo()));
                else
                    m_objects.Remove(running);
                push(CommandEnum.POLICY_COMMAND, w =>
                {
                    w.Write(running.DeviceID);
                    running.Policy.Serialize(w);
                    w.Write((byte)(r.Start ? ChangeAction.Add : ChangeAction.Remove));
                    w.Write(true);
                    running.PolicyInfo.Serialize(w);
                });
                return new EmptyResponse();
            });
            on<SetDeviceActiveRequest>((s, r) =>
            {
                state(deviceOf(r.DeviceID), DeviceState.Active, r.Active);
                return new EmptyResponse();
            });

            // credentials
            on<ChangePasswordRequest>((s, r) =>
            {
                var data = m_data.Users.First(u => u.Id == s.User.ID);
                bool changed = data.Password == r.OldPassword;
                if (changed)
                    data.Password = r.NewPassword;
                return new ChangePasswordResponse { Changed = changed };
            });
            on<GetMFARequest>((s, r) => mfa(m_data.Users.First(u => u.Id == s.User.ID)));
            on<SetMFARequest>((s, r) =>
            {
                var data = m_data.Users.FirstOrDefault(u => u.Id == (r.UserId != 0 ? r.UserId : s.User.ID)) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such user");
                var user = find<UserInfo>(u => u.ID == data.Id);
                if (r.Action == SetMFARequest.Actions.Set || r.Action == SetMFARequest.Actions.Clear)
                    user.MfaConfig.Update(r.Config ?? new Objects.ServerConfig.MfaConfig());
                // Reset makes a new authenticator key (Base32), Clear drops it; Resend sends nothing (no mail, no SMS here)
                if (r.Action <= SetMFARequest.Actions.Reset)
                    data.MfaKey = r.Action == SetMFARequest.Actions.Clear ? string.Empty : string.Concat(Guid.NewGuid().ToByteArray().Select(b => "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567"[b % 32]));
                pushChange(user, ChangeAction.ItemChanged);
                return mfa(data);
            });

            // devices, groups
            on<DeleteDeviceRequest>((s, r) =>
            {
                foreach (var d in m_unregistered.Where(d => r.Mode == DeleteDeviceRequest.DeleteMode.AllUnregistered).ToList())
                {
                    m_unregistered.Remove(d);
                    pushChange(d, ChangeAction.Remove, CommandEnum.UNREGISTERED_DEVICES_COMMAND);
                }
                foreach (var d in r.Devices ?? m_objects.OfType<Device>().Where(d => r.Mode == DeleteDeviceRequest.DeleteMode.AllRegistered).ToList())
                    remove(d);
                return new EmptyResponse();
            });
            on<AddDevicesRangeRequest>((s, r) => { knownLogicalGroups(r.Devices.Where(d => d.Item2 != null).SelectMany(d => d.Item2)); r.Devices.ForEach(d => { upsert(d.Item1); if (d.Item2 != null) logicalGroups(d.Item1.ID, ObjectType.Device, d.Item2); }); return new EmptyResponse(); });
            on<RenameObjectRequest>((s, r) =>
            {
                var obj = m_objects.OfType<ObjectBase>().FirstOrDefault(o => o.ObjectType == r.ObjectType && o.ID == r.ObjectId) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such object");
                obj.Name = r.NewName;
                pushChange(obj, ChangeAction.ItemChanged);
                return new EmptyResponse();
            });
            on<UploadImageRequest>((s, r) => { m_files[r.ImageId] = r.Image; return new EmptyResponse(); });
            on<DownloadImageRequest>((s, r) => new DownloadImageResponse { ImageID = r.ImageID, Image = m_files.TryGetValue(r.ImageID, out byte[] image) ? image : throw new NSException(ExceptionCodes.InvalidParameters, "No such image") });
            load<GetDeviceListsRequest, GetDeviceListsResponse>();
            on<BindToGroupRequest>((s, r) => radio(s, r, r.TargetID, many: true, action: _ =>
            {
                var group = find<DeviceGroup>(g => g.ID == r.GroupID) ?? throw new NSException(ExceptionCodes.AbonentNotFound, "No such group");
                foreach (var d in r.Devices.Select(id => online(find<Device>(d => d.ID == id))).Where(d => !d.RadioGroups.Contains(group.ID)).ToList())
                {
                    d.RadioGroups.Add(group.ID);
                    pushChange(d, ChangeAction.ItemChanged);
                }
            }));
            on<LockUnlockDeviceByRadioIdRequest>((s, r) => radio(s, r, 0, many: true, action: _ =>
            {
                foreach (var d in r.RadioIds.Select(id => online(find<Device>(d => d.RadioID == id))).ToList())
                    state(d, DeviceState.Locked, r.Lock);
            }));

            // radio commands, calls, voice
            on<KillDeviceRequest>((s, r) => radio(s, r, r.TargetID, action: d => state(d, DeviceState.Killed, true)));
            on<QueryActivityRequest>((s, r) => radio(s, r, r.TargetID, action: pushState));
            on<QueryNearestBeacon>((s, r) => radio(s, r, r.TargetID, action: d =>
            {
                if (d.BeaconID == 0) throw new NSException(ExceptionCodes.InvalidParameters, "No beacon near the radio");
                push(CommandEnum.BEACON_SIGNAL_COMMAND, w => { w.Write((ushort)1); new Objects.Beacons.BeaconDataInfo(d.BeaconID, true, d.ID, Objects.Beacons.BatteryLevel.Unknown, DateTimeEx.Now).Serialize(w); });
            }));
            on<GetRssiDataRequest>((s, r) =>
            {
                // the positions where the radios' signal was measured
                var points = m_data.Positions.Where(p => p.Rssi != 0 && r.Devices.Contains(p.DeviceId) && new DateTimeEx(p.Time) >= r.StartDate && new DateTimeEx(p.Time) <= r.EndDate)
                    .Select(p => new RSSIPoint { AvgRSSI = p.Rssi, Latitude = p.Lat, Longitude = p.Lon, Date = new DateTimeEx(p.Time) }).ToList();
                push(CommandEnum.GET_RSSICOVER_DATA_COMMAND, w => { w.Write(r.RequestId); points.Serialize(w); }, s);
                return new EmptyResponse();
            });
            on<GetDeviceMasterRadioRequest>((s, r) =>
            {
                deviceOf(r.DeviceID);
                var master = m_data.Masters.FirstOrDefault(m => m.Id == m_data.Devices.FirstOrDefault(d => d.Id == r.DeviceID)?.Master);
                return new GetDeviceMasterRadioResponse { RouteInfo = master == null ? null : new RadioRouteInfo { ServiceId = master.Id, SystemId = master.System } };
            });
            on<CallDeviceRequest>((s, r) => radio(s, r, r.TargetID, action: d =>
            {
                var call = new CallInfo(CallTypes.Private, CallPriority.Normal, contact(s.User),
                    new BelneLin.Objects.ContactInfo(BelneLin.Objects.ContactTypes.Device, d.ID, d.Name), null) { State = CallStates.Calling };
                m_objects.Add(call);
                pushCall(call, ChangeAction.Add);
            }));
            on<EmergencyCancelRequest>((s, r) => radio(s, r, r.TargetID, action: d =>
            {
                lock (d.Statuses)
                    d.Statuses.RemoveAll(x => x.Severity >= SeverityLevel.Alarm);
                state(d, DeviceState.Emergency, false);
            }));
            on<TerminateTransmitRequest>((s, r) =>
            {
                end(callOf(r.SessionID));
                return new EmptyResponse();
            });
            on<MuteVoiceRequest>((s, r) => new EmptyResponse()); // the stand-in sends no voice to the consoles
            on<GetVolumeRequest>((s, r) =>
            {
                var master = m_data.Masters.FirstOrDefault(m => m.Id == r.MasterID) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such master station");
                return new GetVolumeResponse { Volume = r.System ? master.SystemVolume : master.Volume };
            });
            on<Objects.Commands.Video.ManageVideoStreamRequest>((s, r) =>
            {
                callOf(r.SessionId);
                push(CommandEnum.MANAGE_VIDEO_STREAM_COMMAND, r.Serialize);
                return new EmptyResponse();
            });
            objects<Objects.Commands.IpCamera.GetIpCamerasRequest, Objects.IpCameras.IpCameraConfig>();
            on<GetLinkedVideoFilesRequest>((s, r) =>
            {
                var response = new GetLinkedVideoFilesResponse();
                response.Files.AddRange((m_data.Calls.FirstOrDefault(c => c.Record == r.AudioRecordID) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such record")).Videos);
                return response;
            });
            objects<Objects.Commands.Sip.SipPhoneUserRequest, Objects.Sip.SipContact>(c => !(c is Objects.Sip.PhoneContact)); // phone contacts are a list of their own
            on<Objects.Commands.Sip.SipGetConfigRequest>((s, r) =>
            {
                var response = new Objects.Commands.Sip.SipGetConfigResponse();
                var root = BelneLin.Common.XmlHelper.MarkingXmlDocument(new System.Xml.XmlDocument());
                m_data.Server.Sip.Save(root);
                response.Config.Load(root);
                return response;
            });

            // messages
            on<PostClientMessageRequest>((s, r) =>
            {
                var to = r.GroupID != 0 ? new BelneLin.Objects.ContactInfo(BelneLin.Objects.ContactTypes.UserGroup, r.GroupID) : contact(console(r.ClientID).User);
                notify(new NotifyMessage(true, NotifyClass.TextMessages, NotifyTypes.TextMessageInternal)
                    { Text = r.Message, UserID = r.GroupID != 0 ? 0 : to.ContactId, UserGroupID = r.GroupID, SenderContact = contact(s.User), RecipientContact = to });
                return new EmptyResponse();
            });
            on<SendRadioStatusRequest>((s, r) => radio(s, r, r.TargetID, many: r.GroupId != 0, action: d =>
                notify(new NotifyMessage(true, NotifyClass.TextMessages, NotifyTypes.WorkflowCommandSend) { DeviceID = d?.ID ?? 0, RadioGroupID = r.GroupId, Text = r.StatusCode.ToString() })));
            on<Objects.Commands.Messages.SetNotifyCommentRequest>((s, r) =>
            {
                var message = find<NotifyMessage>(m => m.NotifyID == r.NotifyID) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such message");
                var comment = new UserComment(false, DateTimeEx.Now, contact(s.User), r.Text);
                comment.Extensions.AddRange(r.Extensions);
                message.SetComment(comment);
                pushChange(message, ChangeAction.ItemChanged);
                return new EmptyResponse();
            });
            chat();

            // GPS history, beacons, maps
            on<Objects.Commands.History.GetHistoryRequest>((s, r) =>
            {
                var points = track(r.DevicesID, r.From, r.To);
                push(CommandEnum.HISTORY_DATA_RECEIVED, w => { w.Write(r.RequestID); points.Serialize(w); }, s);
                return new EmptyResponse();
            });
            on<Objects.Commands.History.GetHistoryAtMomentRequest>((s, r) => new Objects.Commands.History.GetHistoryAtMomentResponse
                { GPSData = m_objects.OfType<Device>().Select(d => at(d.ID, r.Date)).Where(g => g != null).ToList() });
            on<Objects.Commands.History.SaveHistoryRequest>((s, r) =>
            {
                deviceOf(r.DeviceId);
                foreach (var g in r.GpsLocations)
                {
                    g.DeviceID = r.DeviceId;
                    m_objects.Add(g);
                }
                return new EmptyResponse();
            });
            load<Objects.Commands.Beacons.GetBeaconMapsRequest, Objects.Commands.Beacons.GetBeaconMapsResponse>();
            on<Objects.Commands.Beacons.AddUpdateBeaconRequest>((s, r) => { upsert(r.Beacon); return new EmptyResponse(); });
            objects<Objects.Commands.MapObjects.GetIndoorLayersRequest, IndoorLayer>();

            // tags, SCADA, job tickets, routes, public announcement
            on<Objects.Commands.Tags.GetAllTagsRequest>((s, r) => new Objects.Commands.Tags.GetAllTagsResponse { Tags = m_objects.OfType<Objects.Tags.Tag>().Where(t => !(t is Objects.Tags.UnregisteredTag)).ToList() });
            objects<Objects.Commands.Modbus.GetModbusConfigsRequest, Objects.Modbus.ModbusConfig>();
            on<GetJobTicketingVisualInfoRequest>((s, r) =>
            {
                // the job tickets and where each one's radio was at the chosen time
                var table = new System.Data.DataTable("JobTickets")
                    { Columns = { { "id", typeof(int) }, { "status", typeof(string) }, { "device_id", typeof(int) }, { "latitude", typeof(double) }, { "longitude", typeof(double) } } };
                foreach (var t in m_objects.OfType<JobTicket>())
                {
                    var g = at(t.DeviceID, r.ChosenTime);
                    table.Rows.Add(t.ID, t.Status.ToString(), t.DeviceID, g?.Latitude ?? 0, g?.Longitude ?? 0);
                }
                var set = new System.Data.DataSet();
                set.Tables.Add(table);
                return new GetJobTicketingVisualInfoResponce { JobTicketingVisualInfo = set };
            });
            on<QueryJobTicketInfoFromRadioRequest>((s, r) => radio(s, r, r.DeviceID, action: d =>
            {
                var ticket = find<JobTicket>(t => t.ID == r.JobTicketID && t.DeviceID == d.ID) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such job ticket on the radio");
                pushChange(ticket, ChangeAction.ItemChanged);
            }));
            on<GetRoutesByFilterRequest>((s, r) => fill(new GetRoutesResponse(), o => o is Route x && !x.IsTemplate && (r.Devices == null || r.Devices.Contains(x.RadioId))
                && (r.TimeMin == DateTimeEx.MinValue || x.StartTime >= r.TimeMin) && (r.TimeMax == DateTimeEx.MinValue || x.StartTime <= r.TimeMax)));
            objects<Objects.Commands.SCADA.GetPublicAnnouncementRequest, Objects.PublicAnnouncement.PublicAnnouncementUnit>();

            // dispatchers, users
            on<DispatcherActivityRequest>((s, r) =>
            {
                notify(new NotifyMessage(false, NotifyClass.DispatcherActivity, r.NotifyType) { Text = r.Text, UserID = s.User.ID, SenderContact = contact(s.User) });
                return new EmptyResponse();
            });
            on<DisconnectUserRequest>((s, r) =>
            {
                var to = console(r.ClientID);
                push(CommandEnum.DISCONNECT_USER_COMMAND, w => w.Write(r.ClientID), to);
                to.User = null;
                return new EmptyResponse();
            });
            on<AddUpdateUserRequest>((s, r) =>
            {
                // the login and password go to the logon data; the list keeps the user without the password
                upsert(r.User);
                var data = m_data.Users.FirstOrDefault(u => u.Id == r.User.ID);
                if (data == null)
                    m_data.Users.Add(data = new UserData { Id = r.User.ID });
                data.Login = r.User.LoginType == AuthMethods.UserDefined ? r.User.Name : r.User.LoginId;
                data.Name = r.User.Caption;
                data.Admin = r.User.Admin;
                if (!string.IsNullOrEmpty(r.User.Password))
                    data.Password = r.User.Password;
                r.User.Password = string.Empty;
                return new EmptyResponse();
            });
            on<Objects.Commands.RadioUsers.AssignRadioUserToDeviceRequest>((s, r) =>
            {
                var device = deviceOf(r.DeviceID);
                if (r.RadioUserID != 0 && find<Objects.Authorization.RadioUser>(u => u.ID == r.RadioUserID) == null)
                    throw new NSException(ExceptionCodes.InvalidParameters, "No such radio user");
                device.RadioUserId = r.RadioUserID;
                pushChange(device, ChangeAction.ItemChanged);
                return new EmptyResponse();
            });

            // profiles, policies, Swift (none licensed)
            load<Objects.Commands.Profiles.GetProfilesRequest, Objects.Commands.Profiles.GetProfilesResponse>();
            load<Objects.Commands.Telemetry.GetTelemetryConfigRequest, Objects.Commands.Telemetry.GetTelemetryConfigResponse>();
            load<Objects.Commands.Tasks.GetSheduledTasksRequest, Objects.Commands.Tasks.GetSheduledTasksResponse>();
            objects<Objects.Commands.Triggers.GetTriggerRequest, Objects.Triggers.Trigger.TriggerInfo>();
            load<Objects.Commands.CrossPatch.GetCrossPatchDescriptorsRequest, Objects.Commands.CrossPatch.GetCrossPatchDescriptorsResponse>();
            load<Objects.Commands.Swift.GetSwiftConfigurationsRequest, Objects.Commands.Swift.GetSwiftConfigurationResponse>();
            on<Objects.Commands.Swift.GetSwiftLicenseLimitRequest>((s, r) => new Objects.Commands.Swift.GetSwiftLicenseLimitResponse());

            // server, tasks
            on<ServerTimeZoneRequest>((s, r) => new ServerTimeZoneResponse { TimeZoneId = TimeZoneInfo.Local.Id, TimeShiftFromUtc = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now) });
            on<GetServerParamRequest>((s, r) => new GetServerParamResponse { ParamValue = m_data.Server.Params.TryGetValue(r.ParamType, out string value) ? value : string.Empty });
            on<Objects.Commands.Database.DatabaseBackupSettingRequest>((s, r) => new Objects.Commands.Database.DatabaseBackupSettingResponse { BackupDatabaseInfo = m_data.Server.Backup });
            on<Objects.Commands.Database.BackupPathRequest>((s, r) => new Objects.Commands.Database.BackupPathResponse { BackupPath = m_data.Server.BackupPath });
            on<CancelTaskRequest>((s, r) =>
            {
                var task = find<ServerTaskInfo>(t => t.ID == r.TaskId && !t.Finished) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such task");
                task.Canceled = true;
                task.CancelClientId = s.ClientId;
                return new EmptyResponse();
            });
            on<Objects.Commands.ImportObjects.ExportObjectsRequest>((s, r) =>
            {
                // a CSV file of the objects' columns, downloaded by its id
                var properties = r.Columns.Select(c => r.ObjectType?.GetProperty(c) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such column " + c)).ToList();
                var lines = m_objects.OfType<ObjectBase>().Where(o => o.GetType() == r.ObjectType && r.ObjectIds.Contains(o.ID)).Select(o => string.Join(";", properties.Select(p => p.GetValue(o))));
                string id = "export-" + Guid.NewGuid().ToString("N") + ".csv";
                m_files[id] = System.Text.Encoding.UTF8.GetBytes(string.Join("\n", new[] { string.Join(";", r.Columns) }.Concat(lines)));
                return new Objects.Commands.ImportObjects.ExportObjectResponse { FileId = id };
            });

            // the other requests, by area (StandInServer.*.cs)
            registerRadios();
            registerMessages();
            registerMaps();
            registerTickets();
            registerUsers();
            registerAdmin();
        }

        partial void registerRadios();
        partial void registerMessages();
        partial void registerMaps();
        partial void registerTickets();
        partial void registerUsers();
        partial void registerAdmin();

        #region chat

        /// <summary>
        /// The chat requests of 014's ChatClientManager: chats, their users (the console users) and
        /// links, messages with statuses and attachments, held as 009's chat DTOs; each change goes
        /// as a ChatEvent change set to the logged-on consoles of the chat's users.
        /// </summary>
        private void chat()
        {
            on<Objects.Chat.Requests.ChatGetTokenRequest>((s, r) => new Objects.Chat.Responses.ChatGetTokenResponse { Token = find<ChatUserDTO>(u => u.ID == s.User.ID) });
            on<Objects.Chat.Requests.ChatGetUsersRequest>((s, r) => fill(new Objects.Chat.Responses.ChatGetUsersResponse()));
            on<Objects.Chat.Requests.ChatGetLinksRequest>((s, r) => fill(new Objects.Chat.Responses.ChatGetLinksResponse(), o => link(s, ((ChatUserLinkDTO)o).ID_Chat) != null && (r.ID_Chat == 0 || ((ChatUserLinkDTO)o).ID_Chat == r.ID_Chat)));
            on<Objects.Chat.Requests.ChatGetRequest>((s, r) =>
            {
                var response = new Objects.Chat.Responses.ChatGetChatsResponse();
                foreach (var link in m_objects.OfType<ChatUserLinkDTO>().Where(l => l.ID_ChatUser == s.User.ID))
                {
                    var messages = m_objects.OfType<ChatMessageDTO>().Where(m => m.ID_Chat == link.ID_Chat).ToList();
                    response.Chats.Add(new ChatDTO { ID = link.ID_Chat, Name = find<ChatDTO>(c => c.ID == link.ID_Chat).Name, IsArchive = link.IsArchive, Pin = link.Pin, IsMute = link.IsMute,
                        ID_LastMessage = messages.Select(m => m.ID).DefaultIfEmpty().Max(),
                        UnreadCount = messages.Count(m => m.ID_ChatUser != s.User.ID && !m.Statuses.Any(x => x.ID_ChatUser == s.User.ID && x.Status == Objects.Chat.Enums.ChatMessageStatusType.Seen)) });
                }
                return response;
            });
            on<Objects.Chat.Requests.ChatGetMessagesRequest>((s, r) =>
            {
                bool down = r.SortDirection == BelneLin.Common.Enums.SortDirection.Descending;
                var messages = m_objects.OfType<ChatMessageDTO>().Where(m => (r.ID_Chat ?? m.ID_Chat) == m.ID_Chat && link(s, m.ID_Chat) != null && m.ID <= (r.ID_MessageMax ?? long.MaxValue)
                    && (r.ID_MessageOffset == null || (down ? m.ID < r.ID_MessageOffset : m.ID > r.ID_MessageOffset)));
                var response = new Objects.Chat.Responses.ChatGetMessagesResponse();
                response.Messages.AddRange((down ? messages.OrderByDescending(m => m.ID) : messages.OrderBy(m => m.ID)).Take(r.Count ?? int.MaxValue));
                return response;
            });
            on<Objects.Chat.Requests.ChatGetMessagesByIDsRequest>((s, r) => fill(new Objects.Chat.Responses.ChatGetMessagesByIDsResponse(), o => r.ChatMessagesIDs.Contains(((ChatMessageDTO)o).ID) && link(s, ((ChatMessageDTO)o).ID_Chat) != null));
            on<Objects.Chat.Requests.ChatSendMessageRequest>((s, r) =>
            {
                int chat = member(s, r.ID_Chat ?? chatWith(s, r.Target)).ID_Chat;
                long attachment = m_objects.OfType<ChatMessageDTO>().SelectMany(m => m.Attachments).Select(a => a.ID).DefaultIfEmpty().Max();
                var message = new ChatMessageDTO { ID = m_objects.OfType<ChatMessageDTO>().Select(m => m.ID).DefaultIfEmpty().Max() + 1, ID_Chat = chat, ID_ChatUser = s.User.ID,
                    ID_ChatMessage_Replay = r.ID_ChatMessage_Replay, DateTime = DateTimeEx.Now, Subject = r.Subject, Message = r.Message,
                    Attachments = r.Attachments.Select(a => new ChatMessageAttachmentDTO { ID = ++attachment, Name = a.Name, Length = a.Length, Hash = a.Hash }).ToList() };
                m_objects.Add(message);
                chatEvent(s, chat, Objects.Chat.Enums.ChatEventType.MESSAGE, ChangeAction.Add, message);
                return new Objects.Chat.Responses.ChatSendMessageResponse { Message = message };
            });
            on<Objects.Chat.Requests.ChatSendMessageStatusRequest>((s, r) =>
            {
                member(s, r.ID_Chat);
                var messages = m_objects.OfType<ChatMessageDTO>().Where(m => m.ID_Chat == r.ID_Chat && r.Messages.Contains(m.ID)).ToList();
                long id = m_objects.OfType<ChatMessageDTO>().SelectMany(m => m.Statuses).Select(x => x.ID).DefaultIfEmpty().Max();
                foreach (var m in messages)
                {
                    var status = new ChatMessageStatusDTO { ID = ++id, ID_Chat = r.ID_Chat, ID_ChatMessage = m.ID, ID_ChatUser = s.User.ID, DateTime = DateTimeEx.Now, Status = r.Status, Reason = r.Reason };
                    m.Statuses.RemoveAll(x => x.ID_ChatUser == s.User.ID);
                    m.Statuses.Add(status);
                    chatEvent(s, r.ID_Chat, Objects.Chat.Enums.ChatEventType.STATUS, ChangeAction.Add, status);
                }
                return new Objects.Chat.Responses.ChatSendMessageStatusResponse { StatusCount = messages.Count };
            });
            on<Objects.Chat.Responses.ChatSetParametersRequest>((s, r) =>
            {
                var link = member(s, r.ID_Chat);
                link.IsArchive = r.IsArchive ?? link.IsArchive;
                link.Pin = r.Pin ?? link.Pin;
                link.IsMute = r.IsMute ?? link.IsMute;
                chatEvent(s, r.ID_Chat, Objects.Chat.Enums.ChatEventType.LINK, ChangeAction.ItemChanged, link);
                return new Objects.Chat.Responses.ImproveEmptyResponse();
            });
            on<Objects.Chat.Requests.ChatEnqueueUploadAttachmentRequest>((s, r) => attachment(s, r.ID_Chat, r.ID_Attachment, a => a.DownloadManager_UID = r.DownloadManager_UID));
            on<Objects.Chat.Requests.ChatSetAttachmentStateRequest>((s, r) => attachment(s, r.ID_Chat, r.ID_ChatMessageAttachment, a => a.State = r.State));
        }

        private ChatUserLinkDTO link(Session session, int chat) => find<ChatUserLinkDTO>(l => l.ID_Chat == chat && l.ID_ChatUser == session.User.ID);

        private ChatUserLinkDTO member(Session session, int chat) => link(session, chat) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such chat");

        /// <summary>The chat of the caller and the target user alone; a new one when they have none.</summary>
        private int chatWith(Session session, BelneLin.Objects.ContactInfo target)
        {
            if (target?.ContactType != BelneLin.Objects.ContactTypes.User || find<ChatUserDTO>(u => u.ID == target.ContactId) == null)
                throw new NSException(ExceptionCodes.InvalidParameters, "No such chat");
            var users = new[] { session.User.ID, target.ContactId }.Distinct().OrderBy(u => u).ToList();
            var links = m_objects.OfType<ChatUserLinkDTO>().ToList();
            int chat = links.Select(l => l.ID_Chat).Distinct().FirstOrDefault(c => links.Where(l => l.ID_Chat == c).Select(l => l.ID_ChatUser).OrderBy(u => u).SequenceEqual(users));
            if (chat != 0)
                return chat;
            m_objects.Add(new ChatDTO { ID = chat = m_objects.OfType<ChatDTO>().Select(c => c.ID).DefaultIfEmpty().Max() + 1, Name = string.Empty });
            foreach (int user in users)
            {
                var link = new ChatUserLinkDTO { ID = links.Count + users.IndexOf(user) + 1, ID_Chat = chat, ID_ChatUser = user };
                m_objects.Add(link);
                chatEvent(session, chat, Objects.Chat.Enums.ChatEventType.LINK, ChangeAction.Add, link);
            }
            return chat;
        }

        private ResponseBase attachment(Session session, int chat, long id, Action<ChatMessageAttachmentDTO> change)
        {
            member(session, chat);
            var attachment = m_objects.OfType<ChatMessageDTO>().Where(m => m.ID_Chat == chat).SelectMany(m => m.Attachments).FirstOrDefault(a => a.ID == id)
                ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such attachment");
            change(attachment);
            chatEvent(session, chat, Objects.Chat.Enums.ChatEventType.ATTACHMENT, ChangeAction.ItemChanged, attachment);
            return new Objects.Chat.Responses.ImproveEmptyResponse();
        }

        private void chatEvent(Session session, int chat, Objects.Chat.Enums.ChatEventType type, ChangeAction action, ChatDTOBase changed)
        {
            var set = new ChatEventChangeSetDTO { Session = Guid.NewGuid(), InitiatorConsoleClientID = session.ClientId, Initiator = find<ChatUserDTO>(u => u.ID == session.User.ID) };
            set.Changes.Add(new ChatEventDTO { Session = set.Session, Type = type, ChangeAction = action, Changed = changed });
            push(CommandEnum.ChatEvent, w => BelneLin.Helpers.BinarySerializerHelper.BinarySerializerHelper.Serialize(set, w),
                users: m_objects.OfType<ChatUserLinkDTO>().Where(l => l.ID_Chat == chat).Select(l => l.ID_ChatUser).ToList());
        }

        #endregion

        private MFAResponse mfa(UserData user)
        {
            var response = new MFAResponse { Uri = user.MfaKey.Length == 0 ? string.Empty : $"otpauth://totp/{Uri.EscapeDataString(user.Login)}?secret={user.MfaKey}" };
            response.Config.Update(find<UserInfo>(u => u.ID == user.Id).MfaConfig);
            return response;
        }

        private Version version(Version client) => string.IsNullOrEmpty(m_data.Server.Version) ? client ?? new Version(0, 0, 0, 0) : new Version(m_data.Server.Version);

        /// <summary>The user of a login: the one spelled so, else one spelled so but for case.</summary>
        private UserData user(string login) =>
            m_data.Users.FirstOrDefault(u => u.Login == login) ?? m_data.Users.FirstOrDefault(u => string.Equals(u.Login, login, StringComparison.OrdinalIgnoreCase));

        private ResponseBase logon(Session session, LogonClientRequest request)
        {
            var data = user(request.Login);
            if (request.LoginType != AuthMethods.RalreNex)
                throw new NSException(ExceptionCodes.LogOnDatabaseFailed, $"{request.LoginType} logons are not supported by the stand-in server");
            // Unknown users run the proof against a password nobody has, so they fail the same way.
            string credentials = new AuthCredentialsSrp(request.Login, data?.Password ?? Guid.NewGuid().ToString()).ToString();
            if (!m_server.AuthenticateClient(session.ClientId, request.Login, credentials, AuthMethods.RalreNex, out SystemPrincipalInfo principal, out string error) || data == null)
                throw new NSException(ExceptionCodes.LogOnDatabaseFailed, "Invalid user name or password");
            if (disabled(data))
                throw new NSException(ExceptionCodes.LogOnDatabaseFailed, "The user is disabled");
            lock (m_objects)
                session.User = find<UserInfo>(u => u.ID == data.Id);
            session.ClientGuid = Guid.NewGuid();
            session.HostName = request.HostName;
            Log($"{request.Login} logged on from {request.HostName}");
            return new LogonClientResponse { ServerGuid = m_data.Server.ServerGuid, User = session.User, ClientID = session.ClientId, ClientGuid = session.ClientGuid };
        }

        private ResponseBase logonTest(Session session, LogonTestRequest request)
        {
            var response = new LogonTestResponse { ServerVersion = version(request.ClientVersion), AllowUpgrade = m_data.Server.AllowUpgrade };
            var data = user(request.Login);
            if (!response.ServerVersion.Equals(request.ClientVersion))
                response.ErrorCode = LogonTestResponse.ErrorCodes.VersionMimatch;
            else if (data == null || data.Password != request.Password)
                response.ErrorCode = LogonTestResponse.ErrorCodes.PasswordMismatch;
            else if (disabled(data))
                response.ErrorCode = LogonTestResponse.ErrorCodes.UserLocked;
            else if (!m_data.Server.Active && request.Options.HasFlag(LogonTestRequest.TestOptions.ControlState))
                response.ErrorCode = LogonTestResponse.ErrorCodes.TemporaryUnavailable;
            if (response.ErrorCode != LogonTestResponse.ErrorCodes.Success)
            {
                response.Result = ServerResultCodes.Failed;
                response.ErrorData = response.ErrorCode == LogonTestResponse.ErrorCodes.PasswordMismatch ? "Invalid user name or password" : response.ErrorCode.ToString();
            }
            return response;
        }

        /// <summary>
        /// Runs a command on a radio (target, a device id) as the radio would answer it: the action
        /// changes the state and pushes what follows; its exception is the radio's failure. The
        /// result goes back as WorkflowCommandFinished under the caller's request id. Commands for
        /// many radios (a group, a list) find their radios in the action.
        /// </summary>
        private ResponseBase radio(Session session, RequestWithIdBase request, int target, Action<Device> action, bool allowOffline = false, bool many = false)
        {
            var device = find<Device>(d => d.ID == target);
            try
            {
                if (device == null && !many)
                    throw new NSException(ExceptionCodes.AbonentNotFound, "No such radio");
                if (device != null && !allowOffline && !(request is WorkflowCommandRequest))
                    online(device);
                action(device);
                finish(session, request, target, true, string.Empty);
            }
            catch (NSException ex)
            {
                finish(session, request, target, false, ex.Message);
            }
            return new EmptyResponse();
        }

        private static Device online(Device device) => device == null ? throw new NSException(ExceptionCodes.AbonentNotFound, "No such radio")
            : device.IsActive ? device : throw new NSException(ExceptionCodes.OperationNotSupported, "The radio is offline");

        /// <summary>The radio's answer comes after the server has answered the request (its air time).</summary>
        private void finish(Session session, RequestWithIdBase request, int target, bool success, string message) =>
            Task.Delay(C_AIR_TIME).ContinueWith(t => pushFinished(session, request, target, success, message));

        /// <summary>Sets or clears a state flag of the radio and pushes its state.</summary>
        private void state(Device device, DeviceState flag, bool on)
        {
            device.DeviceState = on ? device.DeviceState | flag : device.DeviceState & ~flag;
            pushState(device);
        }

        private NotifyMessage message(bool isOut, string text, int deviceId, int groupId) =>
            notify(new NotifyMessage(isOut, NotifyClass.TextMessages, isOut ? NotifyTypes.TextMessageSend : NotifyTypes.TextMessageReceive)
                { DeviceID = deviceId, RadioGroupID = groupId, Text = text ?? string.Empty });

        private NotifyMessage notify(NotifyMessage message)
        {
            message.Date = DateTimeEx.Now;
            upsert(message);
            return message;
        }

        private ResponseBase sendMessage(Session session, SendMessageRequest request)
        {
            foreach (var contact in request.Contacts)
            {
                switch (contact.ContactType)
                {
                    case BelneLin.Objects.ContactTypes.Device:
                        var device = deviceOf(contact.ContactId);
                        if (!device.IsActive && !request.Options.AllowOffline)
                            throw new NSException(ExceptionCodes.OperationNotSupported, $"{device.Name} is offline");
                        message(true, request.Text, device.ID, 0);
                        break;
                    case BelneLin.Objects.ContactTypes.DeviceGroup:
                    case BelneLin.Objects.ContactTypes.BroadcastGroup:
                        message(true, request.Text, 0, contact.ContactId);
                        break;
                    default:
                        message(true, request.Text, 0, 0).UserID = contact.ContactId;
                        break;
                }
            }
            var response = new SendMessageResponse();
            response.Attachments.AddRange(request.Attachments);
            return response;
        }

        private ResponseBase ticket(int id, Action<JobTicket> action) => change(id, "job ticket", action);

        private ResponseBase route(int id, Action<Route> action) => change(id, "route", action);

        /// <summary>Changes the object of the id and pushes the change; an unknown id is refused.</summary>
        private ResponseBase change<T>(int id, string what, Action<T> action) where T : ObjectBase
        {
            var obj = find<T>(o => o.ID == id) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such " + what);
            action(obj);
            pushChange(obj, ChangeAction.ItemChanged);
            return new EmptyResponse();
        }

        /// <summary>
        /// Runs a report as the server does, as a server task the caller sees (and may cancel
        /// until the query ends), after its query time: a recordset header, its records, then the
        /// result, each pushed to the caller after the report's request id (ReportRows makes the
        /// rows from the state); a cancelled report ends with no rows and a failed result.
        /// </summary>
        private void report(Session session, Objects.Commands.Reports.GetReportRequest request)
        {
            var task = new ServerTaskInfo { Name = request.ReportName, Creator = contact(session.User),
                StartTime = DateTimeEx.Now, AllowCancel = true };
            task.AddMonitorClient(session.ClientId);
            m_objects.Add(task);
            push(CommandEnum.SERVER_TASK_COMMAND, w => ServerTaskFactory.Serialize(w, task), session);
            Task.Delay(C_AIR_TIME).ContinueWith(t =>
            {
                List<ReportRows.Result> results;
                lock (m_objects)
                {
                    task.Finished = true;
                    m_objects.Remove(task);
                    results = task.Canceled ? new List<ReportRows.Result>() : ReportRows.Run(request, m_objects);
                }
                foreach (var result in results.Where(r => r.Recordset != null))
                {
                    push(CommandEnum.ReportQueryRecordset, w => { w.Write(request.RequestID); result.Recordset.Serialize(w); }, session);
                    foreach (var row in result.Rows)
                        push(CommandEnum.ReportRecord, w => { w.Write(request.RequestID); new BelneLin.Reporting.ReportDataRecord(result.Recordset, row).Serialize(w); }, session);
                }
                push(CommandEnum.ReportResult, w => { w.Write(request.RequestID); w.Write(!task.Canceled); }, session);
                push(CommandEnum.SERVER_TASK_COMMAND, w => ServerTaskFactory.Serialize(w, task), session);
            });
        }

        /// <summary>
        /// Sends a file the server made or was given (m_files), else a recording (a file of the
        /// records folder), named by the request, as the server streams files: start, the data in
        /// chunks, finish with success and a message, each pushed after the download's request id.
        /// An unknown file ends with a failed finish.
        /// </summary>
        private ResponseBase download(Session session, Objects.Commands.Custom.DownloadRequest request)
        {
            string name = Path.GetFileName(request.Filepath.FirstOrDefault() ?? string.Empty), file = Path.Combine(m_data.Records, name);
            byte[] data = m_files.TryGetValue(name, out byte[] made) ? made : File.Exists(file) ? File.ReadAllBytes(file) : null;
            if (data == null)
            {
                push(CommandEnum.DownloadFileFinish, w => { w.Write(request.RequestID); w.Write(false); w.Write("No such record"); }, session);
                return null;
            }
            push(CommandEnum.DownloadFileStart, w => w.Write(request.RequestID), session);
            for (int offset = 0; offset < data.Length; offset += C_CHUNK)
            {
                byte[] chunk = data.Skip(offset).Take(C_CHUNK).ToArray();
                push(CommandEnum.DownloadData, w => { w.Write(request.RequestID); w.Write(chunk.Length); w.Write(chunk); }, session);
            }
            push(CommandEnum.DownloadFileFinish, w => { w.Write(request.RequestID); w.Write(true); w.Write(string.Empty); }, session);
            return null;
        }

        /// <summary>
        /// Streams the upgrade package: the header, Continue, then the data in chunks, all under the
        /// request's id. The package is the file the data names, else 009's Install resource
        /// (the upgrade helper) in a zip.
        /// </summary>
        private ResponseBase installer(Session session, InstallerRequest request)
        {
            string file = m_data.Server.Installer;
            byte[] package;
            if (!string.IsNullOrEmpty(file))
                package = File.ReadAllBytes(file);
            else
                using (var memory = new MemoryStream())
                {
                    using (var zip = new ZipArchive(memory, ZipArchiveMode.Create, true))
                    using (var entry = zip.CreateEntry("Install.exe").Open())
                    using (var install = Objects.Settings.GetInstaller())
                        install.CopyTo(entry);
                    package = memory.ToArray();
                }
            ushort id = session.RequestId;
            send(new InstallerResponse { FileName = string.IsNullOrEmpty(file) ? $"Upgrade_{version(request.CurrentVersion)}.zip" : Path.GetFileName(file), FileSize = package.Length }.ToArray(), id, CommandEnum.Answer, session.ClientId);
            send(NetworkCommand.EmptyData, id, CommandEnum.Continue, session.ClientId);
            for (int offset = 0; offset < package.Length; offset += C_CHUNK)
                send(new InstallerResponseData { Data = package.Skip(offset).Take(C_CHUNK).ToArray() }.ToArray(), id, CommandEnum.Answer, session.ClientId);
            return null;
        }
    }
}
