// Part of the stand-in for the dispatch server: the requests of radios and groups (014's jobs 9, 10): GPS enabled, group ranges, device lists and active
// lists, objects in logical groups, unbinding.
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
        }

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
    }
}
