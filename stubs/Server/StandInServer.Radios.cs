// Part of the stand-in for the dispatch server: the requests of radios and groups (014's jobs 9, 10, 12): GPS enabled and trigger, group ranges, device
// lists and active lists, objects in logical groups, unbinding, a task's command, option boards and their raw
// data, channel zones, master radio, workflow statuses.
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

        /// <summary>Puts the object into exactly the logical groups given (out of the others), pushing each group changed.</summary>
        private void logicalGroups(int id, ObjectType type, List<int> groups)
        {
            if (groups.Any(g => find<LogicalGroup>(x => x.ID == g) == null))
                throw new NSException(ExceptionCodes.InvalidParameters, "No such logical group");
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
    }
}
