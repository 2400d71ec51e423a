// Part of the stand-in for the dispatch server: the requests of radios (014's job 9): GPS enabled.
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
    }
}
