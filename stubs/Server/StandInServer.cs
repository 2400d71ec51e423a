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
using BelneLin.Network;
using BelneLin.Network.Server;
using BelneLin.Security;
using BelneLin.Status;
using CylaVan.DeviceWorkflow;
using CylaVan.Objects;
using CylaVan.Objects.Commands;
using CylaVan.Objects.Commands.Devices;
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
using CylaVan.Objects.Devices;
using CylaVan.Objects.JobTickets;
using CylaVan.Objects.LogicalGroups;
using CylaVan.Objects.Map;
using CylaVan.Objects.Messages;
using CylaVan.Objects.Routes;
using CylaVan.Objects.ServerConfig;
using CylaVan.Objects.ServerTask;
using CylaVan.Objects.Users;
using GALVETIX.License;
using GALVETIX.Map.Objects;
using GALVETIX.Time;

namespace CylaVan.StandInServer
{
    public sealed class StandInServer : IDisposable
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
            public Task Tail = Task.FromResult(0);
        }

        private readonly DataFile m_data;
        private readonly List<object> m_objects;
        private readonly Dictionary<int, Session> m_sessions = new Dictionary<int, Session>();
        private readonly Dictionary<CommandEnum, Func<Session, NetworkCommand, ResponseBase>> m_handlers = new Dictionary<CommandEnum, Func<Session, NetworkCommand, ResponseBase>>();
        private readonly HashSet<CommandEnum> m_anonymous = new HashSet<CommandEnum>();
        private TcpNetworkServer m_server;
        private UdpClient m_rtp;

        public StandInServer(DataFile data)
        {
            m_data = data;
            m_objects = data.ToObjects();
            registerHandlers();
        }

        public int Port { get; private set; }
        public Action<string> Log { get; set; } = text => { };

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
                if (cmd.RequestID != 0)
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

        /// <summary>Adds (a new id when it has none) or replaces the object and pushes the change.</summary>
        private void upsert(object obj)
        {
            if (obj is IObjectBase<int> item && item.ID == 0)
                item.ID = m_objects.OfType<IObjectBase<int>>().Where(o => o.GetType() == obj.GetType()).Select(o => o.ID).DefaultIfEmpty().Max() + 1;
            if (obj is IObjectBase<long> message && message.ID <= 0)
                message.ID = m_objects.OfType<IObjectBase<long>>().Select(o => o.ID).DefaultIfEmpty().Max() + 1;
            if (obj is NotifyMessage notify && notify.NotifyID <= 0)
                notify.NotifyID = notify.ID;
            var old = same(obj);
            if (old != null)
                m_objects[m_objects.IndexOf(old)] = obj;
            else
                m_objects.Add(obj);
            pushChange(obj, old == null ? ChangeAction.Add : ChangeAction.ItemChanged);
        }

        private void remove(object obj)
        {
            var old = obj == null ? null : same(obj);
            if (old == null)
                throw new NSException(ExceptionCodes.InvalidParameters, "No such object");
            m_objects.Remove(old);
            pushChange(old, ChangeAction.Remove);
        }

        private void remove<T>(int id) where T : ObjectBase => remove(find<T>(o => o.ID == id));

        #endregion

        #region pushes

        private void push(CommandEnum command, Action<BinaryWriter> write, Session only = null)
        {
            int[] clients;
            lock (m_sessions)
                clients = only != null ? new[] { only.ClientId } : m_sessions.Values.Where(s => s.User != null).Select(s => s.ClientId).ToArray();
            send(bytes(write), 0, command, clients);
        }

        private static CommandEnum changeCommand(object obj)
        {
            switch (obj)
            {
                case Device _: return CommandEnum.DEVICES_COMMAND;
                case DeviceGroup _: return CommandEnum.DEVICE_GROUPS_COMMAND;
                case LogicalGroup _: return CommandEnum.LOGICAL_GROUPS_COMMAND;
                case BaseMapObject _: return CommandEnum.MAP_OBJECT_COMMAND;
                case Route _: return CommandEnum.ROUTE_COMMAND;
                case JobTicket _: return CommandEnum.JOB_TICKET_COMMAND;
                case MessageTemplate _: return CommandEnum.MESSAGE_TEMPLATE_COMMAND;
                case NotifyMessage _: return CommandEnum.NOTIFY_MESSAGE_COMMAND;
                case UserInfo _: return CommandEnum.USER_COMMAND;
                case Objects.Authorization.RadioUser _: return CommandEnum.RADIO_USERS_COMMAND;
                default: return 0;
            }
        }

        /// <summary>The layout of 009's BindableCollectionEventArgs2 with one changed object.</summary>
        private void pushChange(object obj, ChangeAction action)
        {
            CommandEnum command = changeCommand(obj);
            if (command != 0)
                push(command, w =>
                {
                    w.Write((int)action);
                    w.Write(true);
                    w.Write((int)((ISerializableObjectExt)obj).ObjectType);
                    ((ISerializableObjectExt)obj).Serialize(w);
                    w.Write(false);
                });
        }

        private void pushState(Device device) => push(CommandEnum.DEVICES_STATE_COMMAND, w => { w.Write(1); new DeviceStateInfo(device).Serialize(w); });

        private void pushLocation(GPSInfo gps) => push(CommandEnum.DEVICE_LOCATION_CHANGED_COMMAND, w => { w.Write(false); w.Write((ushort)1); gps.Serialize(w); });

        private void pushFinished(Session session, WorkflowBaseRequest request, bool success, string message) =>
            push(CommandEnum.WORKFLOW_COMMAND_FINISHED_COMMAND, w =>
            {
                w.Write(request.TargetID);
                w.Write(request.CommandID);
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
            on<AuthRequest>((s, r) => new EmptyResponse());
            on<RegisterVoiceRequest>((s, r) => new RegisterVoiceResponse { Port = r.Protocol == ProtocolType.Udp ? ((IPEndPoint)m_rtp.Client.LocalEndPoint).Port : 0, Ssrc = r.Ssrc });
            on<UnregisterVoiceRequest>((s, r) => new EmptyResponse());
            on<InstallerRequest>(installer, true);

            // server and licence
            on<GetServerStatusRequest>((s, r) => new GetServerStatusResponse());
            on<GetServerConfigRequest>((s, r) => new GetServerConfigResponse { ServerParams = new ServerParams { UnitType = m_data.Server.UnitType } });
            on<ServerLicenseRequest>((s, r) => new ServerLicenseResponse { LicenseInfo = new LicenseInfo() });
            on<GetDispatchersRequest>((s, r) =>
            {
                var response = new GetDispatchersResponse();
                lock (m_sessions)
                    response.Clients.AddRange(m_sessions.Values.Where(x => x.User != null).Select(x => new RegisteredClient { ID = x.ClientId, UserId = x.User.ID, Caption = x.User.Caption,
                        ClientGuid = x.ClientGuid, HostName = x.HostName, UserName = x.User.Name }));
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
            load<GetCustomMapObjectsIconSetRequest, GetCustomMapObjectsIconSetResponse>();
            load<Objects.Commands.Beacons.GetBeaconsRequest, Objects.Commands.Beacons.GetBeaconsResponse>();
            load<Objects.Commands.SCADA.GetPLCConfigsRequest, BaseObjectResponse<Objects.SCADA.PLCConfig>>();
            load<Objects.Commands.Policies.GetPoliciesRequest, Objects.Commands.Policies.GetPoliciesResponse>();
            load<Objects.Commands.Policies.GetActivePoliciesRequest, Objects.Commands.Policies.GetActivePoliciesResponse>();
            load<GetUserGroupsRequest, GetUserGroupsResponse>();
            load<Objects.Commands.CustomFields.GetCustomFieldsRequest, BaseObjectResponse<Objects.CustomFields.CustomField>>();
            load<Objects.Commands.CustomFields.GetCustomFieldValueRequest, BaseObjectResponse<Objects.CustomFields.CustomFieldValue>>();
            load<GetGpsProfilesRequest, GetGpsProfilesResponse>();
            load<Objects.Commands.MobileClient.GetMobileClientConfigRequest, Objects.Commands.MobileClient.GetMobileClientConfigResponse>();
            load<LoadVoiceCallStateRequest, LoadVoiceCallStateResponse>();
            load<Objects.Commands.EscalationAlarms.GetEscalationAlarmRequest, BaseObjectResponse<Guid, Objects.Alarms.EscalationAlarm>>();
            on<GetUnregisteredDevicesRequest>((s, r) => new GetDevicesResponse());
            on<Objects.Commands.Beacons.GetDevicesBeaconLocationsRequest>((s, r) => new Objects.Commands.Beacons.GetDevicesBeaconLocationsResponse { Collection = new Objects.Beacons.DevicesBeaconLocationsCollection() });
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
            on<AddUpdateDeviceGroupRequest>((s, r) => { upsert(r.DeviceGroup); return new EmptyResponse(); });
            on<DeleteGroupRequest>((s, r) => { r.DeviceGroups.ForEach(remove); return new EmptyResponse(); });
            on<AddUpdateLogicalGroupRequest>((s, r) => { upsert(r.LogicalGroup); return new EmptyResponse(); });
            on<DeleteLogicalGroupRequest>((s, r) => { remove(r.LogicalGroup); return new EmptyResponse(); });
            on<AddUpdateMapObjectRequest>((s, r) => { upsert(r.MapObject); return new EmptyResponse(); });
            on<DeleteMapObjectRequest>((s, r) => { remove(r.MapObject); return new EmptyResponse(); });
            on<UploadMessageTemplateRequest>((s, r) => { upsert(r.Template); return new EmptyResponse(); });
            on<DeleteMessageTemplateRequest>((s, r) => { remove<MessageTemplate>(r.TemplateID); return new EmptyResponse(); });
            on<AddUpdateRouteRequest>((s, r) => { upsert(r.Route); return new EmptyResponse(); });
            on<DeleteRouteRequest>((s, r) => { remove<Route>(r.RouteID); return new EmptyResponse(); });
            on<StartRouteRequest>((s, r) => { r.Route.RouteState = RouteStates.Running; r.Route.StartTime = DateTimeEx.Now; upsert(r.Route); return new EmptyResponse(); });
            on<StopRouteRequest>((s, r) => route(r.RouteID, x => { x.RouteState = RouteStates.Finished; x.StopTime = DateTimeEx.Now; }));

            // job tickets
            on<AddUpdateJobTicketRequest>((s, r) =>
            {
                if (r.Ticket.ID == 0) r.Ticket.CreationTime = DateTimeEx.Now;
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
            on<GetDevicePathRequest>((s, r) => new GetDevicePathResponse
            {
                Points = m_objects.OfType<GPSInfo>().Where(g => r.Devices.Contains(g.DeviceID) && g.InfoDate >= r.From && g.InfoDate <= r.To).OrderBy(g => g.InfoDate.UtcDateTime).ToList()
            });
            on<GetDevicesPathOfRadioUserRequest>((s, r) => new GetDevicePathResponse
            {
                Points = m_objects.OfType<GPSInfo>().Where(g => g.InfoDate >= r.From && g.InfoDate <= r.To && find<Device>(d => d.ID == g.DeviceID)?.RadioUserId == r.RadioUserId)
                    .OrderBy(g => g.InfoDate.UtcDateTime).ToList()
            });
            on<SetDeviceLocationRequest>((s, r) =>
            {
                var device = find<Device>(d => d.ID == r.GPS.DeviceID) ?? throw new NSException(ExceptionCodes.AbonentNotFound, "No such radio");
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
            on<SendSmsRequest>((s, r) => radio(s, r, allowOffline: r.AllowPassive, action: d => message(true, r.Text, d?.ID ?? 0, r.GroupID)));
            on<WorkflowCommandRequest>((s, r) => radio(s, r, action: d =>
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
            on<LockDeviceRequest>((s, r) => radio(s, r, action: d => { d.DeviceState |= DeviceState.Locked; pushState(d); }));
            on<UnlockDeviceRequest>((s, r) => radio(s, r, action: d => { d.DeviceState &= ~DeviceState.Locked; pushState(d); }));
            on<QueryLocationRequest>((s, r) => radio(s, r, action: d =>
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
                var device = find<Device>(d => d.ID == r.DeviceID) ?? throw new NSException(ExceptionCodes.AbonentNotFound, "No such radio");
                device.DeviceState = r.Active ? device.DeviceState | DeviceState.Active : device.DeviceState & ~DeviceState.Active;
                pushState(device);
                return new EmptyResponse();
            });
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
        /// Runs a command on a radio as the radio would answer it: the action changes the state and
        /// pushes what follows; its exception is the radio's failure. The result goes back as
        /// WorkflowCommandFinished under the caller's request id.
        /// </summary>
        private ResponseBase radio(Session session, WorkflowBaseRequest request, Action<Device> action, bool allowOffline = false)
        {
            var device = find<Device>(d => d.ID == request.TargetID);
            try
            {
                if (device == null && !(request is SendSmsRequest sms && sms.GroupID != 0))
                    throw new NSException(ExceptionCodes.AbonentNotFound, "No such radio");
                if (device != null && !device.IsActive && !allowOffline && !(request is WorkflowCommandRequest))
                    throw new NSException(ExceptionCodes.OperationNotSupported, "The radio is offline");
                action(device);
                finish(session, request, true, string.Empty);
            }
            catch (NSException ex)
            {
                finish(session, request, false, ex.Message);
            }
            return new EmptyResponse();
        }

        /// <summary>The radio's answer comes after the server has answered the request (its air time).</summary>
        private void finish(Session session, WorkflowBaseRequest request, bool success, string message) =>
            Task.Delay(C_AIR_TIME).ContinueWith(t => pushFinished(session, request, success, message));

        private NotifyMessage message(bool isOut, string text, int deviceId, int groupId)
        {
            var message = new NotifyMessage(isOut, NotifyClass.TextMessages, isOut ? NotifyTypes.TextMessageSend : NotifyTypes.TextMessageReceive)
                { DeviceID = deviceId, RadioGroupID = groupId, Text = text ?? string.Empty, Date = DateTimeEx.Now };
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
                        var device = find<Device>(d => d.ID == contact.ContactId) ?? throw new NSException(ExceptionCodes.AbonentNotFound, "No such radio");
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

        private ResponseBase ticket(int id, Action<JobTicket> change)
        {
            var ticket = find<JobTicket>(t => t.ID == id) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such job ticket");
            change(ticket);
            pushChange(ticket, ChangeAction.ItemChanged);
            return new EmptyResponse();
        }

        private ResponseBase route(int id, Action<Route> change)
        {
            var route = find<Route>(t => t.ID == id) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such route");
            change(route);
            pushChange(route, ChangeAction.ItemChanged);
            return new EmptyResponse();
        }

        /// <summary>
        /// Runs a report as the server does, after its query time: a recordset header, its records,
        /// then the result, each pushed to the caller after the report's request id (ReportRows
        /// makes the rows from the state).
        /// </summary>
        private void report(Session session, Objects.Commands.Reports.GetReportRequest request) => Task.Delay(C_AIR_TIME).ContinueWith(t =>
        {
            List<ReportRows.Result> results;
            lock (m_objects)
                results = ReportRows.Run(request, m_objects);
            foreach (var result in results.Where(r => r.Recordset != null))
            {
                push(CommandEnum.ReportQueryRecordset, w => { w.Write(request.RequestID); result.Recordset.Serialize(w); }, session);
                foreach (var row in result.Rows)
                    push(CommandEnum.ReportRecord, w => { w.Write(request.RequestID); new BelneLin.Reporting.ReportDataRecord(result.Recordset, row).Serialize(w); }, session);
            }
            push(CommandEnum.ReportResult, w => { w.Write(request.RequestID); w.Write(true); }, session);
        });

        /// <summary>
        /// Sends a recording (a file of the records folder, named by the request) as the server
        /// streams files: start, the data in chunks, finish with success and a message, each pushed
        /// after the download's request id. An unknown file ends with a failed finish.
        /// </summary>
        private ResponseBase download(Session session, Objects.Commands.Custom.DownloadRequest request)
        {
            string file = Path.Combine(m_data.Records, Path.GetFileName(request.Filepath.FirstOrDefault() ?? string.Empty));
            if (!File.Exists(file))
            {
                push(CommandEnum.DownloadFileFinish, w => { w.Write(request.RequestID); w.Write(false); w.Write("No such record"); }, session);
                return null;
            }
            byte[] data = File.ReadAllBytes(file);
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
