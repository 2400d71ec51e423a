// Part of the stand-in for the dispatch server: job ticket custom fields, status descriptors and
// templates (the default one, a radio's), job ticket status changes; route and route point states;
// public announcement zones and commands; policies, scheduled tasks, cross-patches and their
// sessions, binary patch modes, custom field values.
using System;
using System.Linq;
using BelneLin.Common;
using BelneLin.Exceptions;
using CylaVan.Objects;
using CylaVan.Objects.Commands;
using CylaVan.Objects.Commands.CrossPatch;
using CylaVan.Objects.Commands.CustomFields;
using CylaVan.Objects.Commands.JobTickets;
using CylaVan.Objects.Commands.Policies;
using CylaVan.Objects.Commands.Routes;
using CylaVan.Objects.Commands.Tasks;
using CylaVan.Objects.CrossPatch;
using CylaVan.Objects.CustomFields;
using CylaVan.Objects.JobTickets;
using CylaVan.Objects.Policies;
using CylaVan.Objects.Routes;
using CylaVan.Objects.SheduledTasks;

namespace CylaVan.StandInServer
{
    public sealed partial class StandInServer
    {
        partial void registerTickets()
        {
            // job ticket fields, status descriptors, templates
            on<AddUpdateCustomJobTicketFieldsRequest>((s, r) => { upsert(r.Field); return new EmptyResponse(); });
            on<DeleteCustomJobTicketFieldRequest>((s, r) => { remove<CustomJobTicketField>(r.CustomJobTicketFieldId); return new EmptyResponse(); });
            on<AddUpdateJobStatusDescriptorRequest>((s, r) => { upsert(r.Descriptor); return new EmptyResponse(); });
            on<DeleteJobStatusDescriptorRequest>((s, r) => { remove<JobStatusDescriptor>(r.JobStatusDescriptorID); return new EmptyResponse(); });
            on<AddUpdateJobTicketTemplateRequest>((s, r) => { upsert(r.TicketTemplate); return new EmptyResponse(); });
            on<DeleteJobTicketTemplateRequest>((s, r) => { remove<JobTicketTemplate>(r.JobTicketTemplateID); return new EmptyResponse(); });
            on<SetDefaultJobTicketTemplateRequest>((s, r) =>
            {
                // id 0: no default
                if (r.JobTicketTemplateID != 0 && find<JobTicketTemplate>(t => t.ID == r.JobTicketTemplateID) == null)
                    throw new NSException(ExceptionCodes.InvalidParameters, "No such job ticket template");
                foreach (var t in m_objects.OfType<JobTicketTemplate>().Where(t => t.IsDefault != (t.ID == r.JobTicketTemplateID)).ToList())
                {
                    t.IsDefault = !t.IsDefault;
                    pushChange(t, ChangeAction.ItemChanged);
                }
                return new EmptyResponse();
            });
            load<GetJobTicketsChangeStatusRequest, GetJobTicketsChangeStatusResponse>();
            on<GetRadioJobTicketTemplatesRequest>((s, r) =>
            {
                // the radio reports the templates it was given: the server's, pushed as changed
                online(deviceOf(r.DeviceID));
                foreach (var t in m_objects.OfType<JobTicketTemplate>())
                    pushChange(t, ChangeAction.ItemChanged);
                return new GetRadioJobTicketTemplatesResponse();
            });

            // routes
            on<SetRouteStateRequest>((s, r) => route(r.RouteID, x => x.RouteState = r.State));
            on<SetRoutePointStateRequest>((s, r) => route(r.RouteID, x => point(x, r.PointIndex).ServeState = r.State));
            on<SetRoutePointNoteRequest>((s, r) => route(r.RouteID, x => point(x, r.PointIndex).ServeNote = r.Note));

            // public announcement
            objects<Objects.Commands.SCADA.GetPublicAnnouncementZoneRequest, Objects.PublicAnnouncement.PublicAnnouncementZone>();
            objects<Objects.Commands.Messages.GetPublicAnnouncementCommandRequest, Objects.PublicAnnouncement.PublicAnnouncementCommand>();

            // policies (one id sequence over all kinds), scheduled tasks
            on<AddPolicyRequest>((s, r) =>
            {
                if (r.Policy.ID == 0) r.Policy.ID = m_objects.OfType<PolicyDescriptorBase>().Select(p => p.ID).DefaultIfEmpty().Max() + 1;
                upsert(r.Policy);
                return new EmptyResponse();
            });
            on<UpdatePolicyRequest>((s, r) => update(r.Policy));
            on<DeletePolicyRequest>((s, r) => { remove<PolicyDescriptorBase>(r.PolicyID); return new EmptyResponse(); });
            on<ActivatePolicyRequest>((s, r) => change<PolicyDescriptorBase>(r.PolicyID, "policy", p => p.Active = r.Activate));
            on<TestPolicyParamsRequest>((s, r) => throw new NSException(ExceptionCodes.OperationNotSupported, $"The stand-in server has no {r.Policy.PolicyType} service to test the parameters against"));
            on<AddScheduledTaskRequest>((s, r) => { upsert(r.ScheduledTask); return new EmptyResponse(); });
            on<UpdateScheduledTaskRequest>((s, r) => update(r.ScheduledTask));
            on<DeleteScheduledTaskRequest>((s, r) => { remove<ScheduledTaskInfo>(r.ScheduledTaskID); return new EmptyResponse(); });

            // cross-patches (sessions from the data), binary patch modes
            on<AddCrossPatchRequest>((s, r) => { upsert(r.Crosspatch); return new EmptyResponse(); });
            on<UpdateCrossPatchRequest>((s, r) => update(r.Crosspatch));
            on<DeleteCrossPatchRequest>((s, r) => { remove<CrossPatchDescriptor>(r.CrosspatchID); return new EmptyResponse(); });
            on<ActivateCrossPatchRequest>((s, r) => change<CrossPatchDescriptor>(r.CrosspatchID, "cross-patch", c => c.Active = r.Activate));
            load<GetCrossPatchSessionsRequest, GetCrossPatchSessionsResponse>();
            load<GetBinaryPatchModesRequest, GetBinaryPatchModesResponse>();
            on<AddBinaryPatchRequest>((s, r) => { upsert(r.Mode); return new EmptyResponse(); });
            on<UpdateBinaryPatchRequest>((s, r) => update(r.Mode));
            on<DeleteBinaryPatchRequest>((s, r) => { remove<BinaryPatchMode>(r.ID); return new EmptyResponse(); });
            on<ActivateBinaryPatchRequest>((s, r) => change<BinaryPatchMode>(r.ID, "binary patch mode", m => m.Active = r.Activate));

            // custom field values of an object
            on<UpdateCustomFieldValuesRequest>((s, r) =>
            {
                if (find<ObjectBase>(o => o.ObjectType == r.Type && o.ID == r.ObjectId) == null)
                    throw new NSException(ExceptionCodes.InvalidParameters, "No such object");
                if (r.Values.Any(v => find<CustomField>(f => f.ID == v.FieldId) == null))
                    throw new NSException(ExceptionCodes.InvalidParameters, "No such custom field");
                foreach (var v in r.Values)
                {
                    var value = find<CustomFieldValue>(x => x.Target.ID == r.ObjectId && x.Target.Type == r.Type && x.FieldId == v.FieldId)
                        ?? new CustomFieldValue { Target = new TargetType(r.ObjectId, r.Type), FieldId = v.FieldId };
                    value.Value = v.Value ?? string.Empty;
                    upsert(value);
                }
                return new EmptyResponse();
            });
        }

        /// <summary>The route's point at the index (the client sends -1 for a point not in the route).</summary>
        private static RoutePoint point(Route route, int index) =>
            index >= 0 && index < route.Points.Count ? route.Points[index] : throw new NSException(ExceptionCodes.InvalidParameters, "No such route point");
    }
}
