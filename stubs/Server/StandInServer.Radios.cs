// Part of the stand-in for the dispatch server: the requests of radios, groups and voice (014's jobs 9, 10, 12,
// 13, 14): GPS enabled and trigger, group ranges, device lists and active lists, objects in logical groups,
// unbinding, a task's command, option boards and their raw data, channel zones, master radio, workflow
// statuses, group/dispatcher/remote-control calls, audio sent to a radio or a call, transmitting on a call
// and its signals, voice options, volume, server audio, call tone, channel monitor/scan/reset, dispatcher
// state, call priorities.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BelneLin.Common;
using BelneLin.Exceptions;
using BelneLin.Network;
using BelneLin.Status;
using CylaVan.DeviceWorkflow;
using CylaVan.Objects;
using CylaVan.Objects.Commands;
using CylaVan.Objects.Commands.ChannelZone;
using CylaVan.Objects.Commands.Custom;
using CylaVan.Objects.Commands.Devices;
using CylaVan.Objects.Commands.LogicalGroups;
using CylaVan.Objects.Commands.Statuses;
using CylaVan.Objects.Commands.Voice;
using CylaVan.Objects.Commands.Workflow;
using CylaVan.Objects.Commands.Workflow.WorkflowCustomCommands;
using CylaVan.Objects.Devices;
using CylaVan.Objects.LogicalGroups;
using CylaVan.Objects.SheduledTasks;
using CylaVan.Objects.Voice;
using GALVETIX.Audio;
using ContactInfo = BelneLin.Objects.ContactInfo;
using ContactTypes = BelneLin.Objects.ContactTypes;

namespace CylaVan.StandInServer
{
    public sealed partial class StandInServer
    {
        private readonly PriorityConfig m_priorities = new PriorityConfig();
        private AudioDataInfo m_callTone;

        partial void registerRadios()
        {
            // devices, groups, lists, logical groups
            on<SetGpsEnabledRequest>((s, r) =>
            {
                // a group's radios without GPS are left out; a radio named without GPS is refused
                foreach (var d in devicesOf(r.GroupID, r.DeviceID).Where(d => d.HasGPS || (r.DeviceID == 0 ? false : throw new NSException(ExceptionCodes.OperationNotSupported, $"{d.Name} has no GPS"))))
                    state(d, DeviceState.GpsActive, r.Enabled);
                return new EmptyResponse();
            });
            on<AddDeviceGroupsRangeRequest>((s, r) => { r.DeviceGroups.ForEach(upsert); return new ResultResponse(); });
            on<AddUpdateDeviceListRequest>((s, r) => { r.List.DevicesIdList.ForEach(id => deviceOf(id)); return added(r.List); });
            load<GetDeviceActiveListsRequest, GetDeviceActiveListsResponse>();
            on<DeleteDeviceListRequest>((s, r) => { remove(r.List); return new EmptyResponse(); });
            on<DeleteDeviceActiveListRequest>((s, r) => { remove<DeviceActiveList>(r.ListId); return new EmptyResponse(); });
            on<AddUpdateObjectsInLogicalGroupsRequest>((s, r) =>
            {
                foreach (var p in r.Params)
                    logicalGroups(m_objects.OfType<ObjectBase>().Any(o => o.ObjectType == p.ObjectType && o.ID == p.Id) ? p.Id : throw new NSException(ExceptionCodes.InvalidParameters, "No such object"), p.ObjectType, p.LogicalGroups);
                return new EmptyResponse();
            });
            on<UnbindFromGroupRequest>((s, r) => radio(s, r, r.TargetID, many: true, action: _ =>
            {
                // the radios leave the groups they were bound to (their home group stays)
                foreach (var d in r.Devices.Select(id => online(find<Device>(d => d.ID == id))).Where(d => d.RadioGroups.Count > 0).ToList())
                {
                    d.RadioGroups.Clear();
                    pushChange(d, ChangeAction.ItemChanged);
                }
            }));

            // radio commands, workflow
            on<ExecuteCommandRequest>((s, r) =>
            {
                string error = string.Empty;
                try { execute(r.CommandInfo); } catch (NSException ex) { error = ex.Message; }
                Task.Delay(C_AIR_TIME).ContinueWith(t => push(CommandEnum.COMMAND_FINISHED_COMMAND, w =>
                    { w.Write(r.TaskId.ToByteArray()); w.Write(r.RequestID); new CommandResultBase(error.Length == 0, error).Serialize(w); }, s));
                return new EmptyResponse();
            });
            on<QueryOptionboardEquippedRequest>((s, r) => radio(s, r, r.TargetID, action: d =>
            {
                if (optionboard(d) != r.OptonboardType) throw new NSException(ExceptionCodes.InvalidParameters, $"The radio has no {r.OptonboardType} option board");
            }));
            on<ResetGpsTriggerRequest>((s, r) =>
            {
                foreach (var d in devicesOf(r.GroupID, r.DeviceID))
                    state(d, DeviceState.GpsTrigger, false);
                return new EmptyResponse();
            });
            on<SetChannelZoneRequest>((s, r) =>
            {
                var m = master(r.MasterId);
                if (!m.Zones.Any(z => z.Id == r.ZoneNo && z.Channels.ContainsKey(r.ChannelNo))) throw new NSException(ExceptionCodes.InvalidParameters, "No such zone or channel");
                m.Zone = r.ZoneNo;
                m.Channel = r.ChannelNo;
                return new EmptyResponse();
            });
            on<QueryChannelZoneListRequest>((s, r) => new QueryChannelZoneListResponse { Zones = master(r.MasterId).Zones.Select(z => z.ToZone()).ToList() });
            on<SetDeviceMasterRadioRequest>((s, r) =>
            {
                deviceOf(r.DeviceID);
                var data = m_data.Devices.FirstOrDefault(d => d.Id == r.DeviceID);
                if (data == null)
                    m_data.Devices.Add(data = new DeviceData { Id = r.DeviceID });
                data.Master = master(r.MasterRadioID).Id;
                return new EmptyResponse();
            });
            on<SendRawDataToRadioRequest>((s, r) =>
            {
                // the option board takes the frame; its answer (the frame written) comes after the air time
                if (optionboard(online(deviceOf(r.DeviceId))) == DeviceOptionboardTypes.None) throw new NSException(ExceptionCodes.OperationNotSupported, "The radio has no option board");
                var task = Guid.NewGuid();
                Task.Delay(C_AIR_TIME).ContinueWith(t => push(CommandEnum.OPTION_BOARD_RAW_FRAME, w =>
                    { w.Write(true); w.Write(string.Empty); w.Write(task.ToByteArray()); new Objects.Custom.BinaryData(r.Data).Serialize(w); }, s));
                return new SendRawDataToRadioResponse { TaskId = task };
            });
            on<AddUpdateStatusRequest>((s, r) =>
            {
                // statuses are known by name (the commands name them); a new one gets the next id
                var old = find<DeviceStatus>(x => x.Name == r.DeviceStatus.Name);
                typeof(DeviceStatus).GetProperty(nameof(DeviceStatus.ID)).SetValue(r.DeviceStatus, old?.ID ?? m_objects.OfType<DeviceStatus>().Select(x => x.ID).DefaultIfEmpty().Max() + 1);
                if (old != null)
                    m_objects[m_objects.IndexOf(old)] = r.DeviceStatus;
                else
                    m_objects.Add(r.DeviceStatus);
                push(CommandEnum.WORKFLOW_CHANGED_COMMAND, w => { });
                return new EmptyResponse();
            });
            on<DeleteStatusRequest>((s, r) =>
            {
                var old = find<DeviceStatus>(x => x.ID == r.DeviceStatus.ID) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such status");
                m_objects.Remove(old);
                foreach (var d in m_objects.OfType<Device>())
                    lock (d.Statuses)
                        if (d.Statuses.Remove(old)) pushState(d);
                push(CommandEnum.WORKFLOW_CHANGED_COMMAND, w => { });
                return new EmptyResponse();
            });

            // calls (a group's or dispatcher's id stands in the target)
            on<CallGroupRequest>((s, r) => radio(s, r, r.TargetID, allowOffline: true, many: true, action: _ =>
            {
                var group = find<DeviceGroup>(g => g.ID == r.TargetID) ?? throw new NSException(ExceptionCodes.AbonentNotFound, "No such group");
                call(s, CallTypes.Group, new ContactInfo(ContactTypes.DeviceGroup, group.ID, group.Name));
            }));
            on<CallDispatcherRequest>((s, r) => radio(s, r, r.TargetID, allowOffline: true, many: true, action: _ => call(s, CallTypes.Private, me(console(r.TargetID)))));
            on<CallDispatcherGroupRequest>((s, r) => radio(s, r, r.TargetID, allowOffline: true, many: true, action: _ =>
            {
                var group = find<UserGroup>(g => g.ID == r.TargetID) ?? throw new NSException(ExceptionCodes.AbonentNotFound, "No such user group");
                call(s, CallTypes.Group, new ContactInfo(ContactTypes.UserGroup, group.ID, group.Name));
            }));
            on<CallDeviceRemoteControlRequest>((s, r) => radio(s, r, r.TargetID, action: d => call(s, CallTypes.RemoteMonitor, new ContactInfo(ContactTypes.Device, d.ID, d.Name))));
            on<SendAudioRequest>((s, r) =>
            {
                // to a radio: a call made for the audio; else onto the calls the transmits name by their session
                if (r.Transmits == null)
                    return radio(s, r, r.TargetID, allowOffline: r.Passive, action: d => play(s, call(s, CallTypes.Private, new ContactInfo(ContactTypes.Device, d.ID, d.Name)), r.Data, true));
                foreach (var call in r.Transmits.Select(t => callOf(t.MasterId)).ToList())
                    play(s, call, r.Data, false);
                return new EmptyResponse();
            });

            // voice channel control (the inits of a transmission name the call by its session)
            on<BeginTransmitRequest>((s, r) =>
            {
                foreach (var init in r.Inits.Select(i => new { call = callOf(i.Init.MasterId), i.SSRC }).ToList())
                    transmit(s, init.call, init.SSRC);
                return new EmptyResponse();
            });
            on<EndTransmitRequest>((s, r) =>
            {
                foreach (var call in r.Inits.Select(i => callOf(i.MasterId)).ToList())
                    endTransmit(s, call, r.Force);
                return new EmptyResponse();
            });
            on<TransmitSendSignalRequest>((s, r) =>
            {
                // the signal goes out with the console's transmission on the call
                if (!callOf(r.SessionID).Transmits.Any(t => t.TransmitClientID == s.ClientId)) throw new NSException(ExceptionCodes.InvalidParameters, "The console does not transmit on the call");
                return new EmptyResponse();
            });
            on<SetVoiceOptionsRequest>((s, r) => { r.SrtChannels?.ForEach(c => master(c)); return new EmptyResponse(); }); // the stand-in sends no voice to the consoles
            on<SetVolumeRequest>((s, r) =>
            {
                var m = master(r.MasterID);
                if (r.System) m.SystemVolume = r.Volume; else m.Volume = r.Volume;
                return new EmptyResponse();
            });
            on<GetServerAudioRequest>((s, r) => new GetServerAudioResponse
            {
                // the audio of a voice message policy ("policy:<id>") or scheduled task ("scheduler:<id>")
                AudioData = find<Objects.Policies.PolicyDescriptorVoiceMessage>(p => p.AudioFileUrl == r.AudioUrl)?.AudioData
                    ?? (find<TaskInfo>(t => "scheduler:" + t.ID == r.AudioUrl)?.Command as CommandSendVoiceMessage)?.AudioData
                    ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such audio")
            });
            on<SetCallToneRequest>((s, r) => { m_callTone = r.CallTone; return new EmptyResponse(); });
            on<MonitorChannelRequest>((s, r) =>
            {
                // the console hears the channel while it monitors it
                var e = new ManageChannelEvent { ChannelId = master(r.MasterId).Id, Action = r.Active ? ManageChannelEvent.Actions.Unmute : ManageChannelEvent.Actions.Mute };
                push(CommandEnum.MANAGE_CHANNEL_COMMAND, e.Serialize, s);
                return new EmptyResponse();
            });
            on<Objects.Commands.Station.ResetMasterStationRequest>((s, r) =>
            {
                // its link restarts: the calls of the radios reached through it end
                var id = master(r.MasterStationID).Id;
                foreach (var call in m_objects.OfType<CallInfo>().Where(c => new[] { c.Initializer, c.Target }.Any(x => x.ContactType == ContactTypes.Device
                    && m_data.Devices.Any(d => d.Id == x.ContactId && d.Master == id))).ToList())
                    end(call);
                return new EmptyResponse();
            });
            on<ScanChannelsRequest>((s, r) =>
            {
                var m = master(r.MasterId);
                if (r.Active && m.Zones.Sum(z => z.Channels.Count) < 2) throw new NSException(ExceptionCodes.OperationNotSupported, "The master station has no channels to scan");
                m.Scan = r.Active;
                return new EmptyResponse();
            });
            on<Objects.Commands.Users.SetDispatcherStateRequest>((s, r) =>
            {
                s.State = r.State;
                pushChange(dispatcher(s), ChangeAction.ItemChanged);
                return new EmptyResponse();
            });
            on<Objects.Commands.ServerConfig.SetPriorityConfigRequest>((s, r) => { m_priorities.Update(r.Config); return new EmptyResponse(); });
        }

        private MasterData master(Guid id) => m_data.Masters.FirstOrDefault(m => m.Id == id) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such master station");

        private DeviceOptionboardTypes optionboard(Device device) => m_data.Devices.FirstOrDefault(d => d.Id == device.ID)?.Optionboard ?? DeviceOptionboardTypes.None;

        /// <summary>The radio (device id), else the radios of the group, else (both 0) all radios.</summary>
        private List<Device> devicesOf(int group, int device)
        {
            if (device != 0)
                return new List<Device> { deviceOf(device) };
            if (group != 0 && find<DeviceGroup>(g => g.ID == group) == null)
                throw new NSException(ExceptionCodes.AbonentNotFound, "No such group");
            return m_objects.OfType<Device>().Where(d => group == 0 || d.HomeGroupId == group || d.RadioGroups.Contains(group)).ToList();
        }

        private void knownLogicalGroups(IEnumerable<int> groups)
        {
            if (groups.Any(g => find<LogicalGroup>(x => x.ID == g) == null))
                throw new NSException(ExceptionCodes.InvalidParameters, "No such logical group");
        }

        /// <summary>Puts the object into exactly the logical groups given (out of the others), pushing each group changed.</summary>
        private void logicalGroups(int id, ObjectType type, List<int> groups)
        {
            knownLogicalGroups(groups);
            foreach (var group in m_objects.OfType<LogicalGroup>().ToList())
                if (groups.Contains(group.ID) ? group.GroupObjects.Add(new GroupObject(id, type)) : group.GroupObjects.Remove(new GroupObject(id, type)))
                    pushChange(group, ChangeAction.ItemChanged);
        }

        /// <summary>Runs a task's command: a text message to its radios or groups, a location query of its radios.</summary>
        private void execute(CommandInfo command)
        {
            switch (command)
            {
                case CommandSendTextMessage text:
                    foreach (var x in text.Recipients)
                        if (text.RecipientType == ObjectType.DeviceGroup)
                            message(true, text.Text, 0, (find<DeviceGroup>(g => g.ID == x.Id) ?? throw new NSException(ExceptionCodes.AbonentNotFound, "No such group")).ID);
                        else
                            message(true, text.Text, deviceOf(x.Id).ID, 0);
                    break;
                case CommandRequestLocation query:
                    foreach (var d in query.Recipients.Select(x => deviceOf(x.Id)).ToList())
                        pushLocation(d.GPSInfo.IsEmpty ? throw new NSException(ExceptionCodes.InvalidParameters, $"{d.Name} has no position") : d.GPSInfo);
                    break;
                default:
                    throw new NSException(ExceptionCodes.OperationNotSupported, $"{command?.CommandType} commands are not run by the stand-in server");
            }
        }

        /// <summary>The console of the session as a call contact.</summary>
        private static ContactInfo me(Session session)
        {
            var me = contact(session.User);
            me.ClientId = session.ClientId;
            return me;
        }

        private CallInfo call(Session session, CallTypes type, ContactInfo target)
        {
            var call = new CallInfo(type, CallPriority.Normal, me(session), target, null) { State = CallStates.Calling };
            m_objects.Add(call);
            pushCall(call, ChangeAction.Add);
            return call;
        }

        private void end(CallInfo call)
        {
            call.Clear();
            m_objects.Remove(call);
            pushCall(call, ChangeAction.Remove);
        }

        private void transmit(Session session, CallInfo call, uint ssrc)
        {
            call.Transmits.Add(new CallTransmitInfo(call.SystemId, Guid.Empty, call.ID, ssrc, 0, null, me(session)));
            call.State = CallStates.Transmit;
            pushCall(call, ChangeAction.ItemChanged);
        }

        /// <summary>Ends the console's transmission on the call (forced: every one); the call holds (Hangtime) when none is left.</summary>
        private void endTransmit(Session session, CallInfo call, bool force)
        {
            if (call.Transmits.RemoveAll(t => force || t.TransmitClientID == session.ClientId) == 0)
                throw new NSException(ExceptionCodes.InvalidParameters, "The console does not transmit on the call");
            call.State = call.Transmits.Count > 0 ? CallStates.Transmit : CallStates.Hangtime;
            pushCall(call, ChangeAction.ItemChanged);
        }

        /// <summary>The console's audio goes out on the call for its length; then the transmission ends (close: the call too).</summary>
        private void play(Session session, CallInfo call, AudioDataInfo audio, bool close)
        {
            transmit(session, call, 0);
            Task.Delay(audio.Time).ContinueWith(t =>
            {
                lock (m_objects)
                    if (m_objects.Contains(call))
                        if (close) end(call); else endTransmit(session, call, false);
            });
        }
    }
}
