// Part of the stand-in for the dispatch server: job ticket custom fields, status descriptors and
// templates (the default one, a radio's), job ticket status changes; route and route point states;
// public announcement zones and commands.
using System.Linq;
using BelneLin.Common;
using BelneLin.Exceptions;
using CylaVan.Objects.Commands;
using CylaVan.Objects.Commands.JobTickets;
using CylaVan.Objects.Commands.Routes;
using CylaVan.Objects.JobTickets;
using CylaVan.Objects.Routes;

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
        }

        /// <summary>The route's point at the index (the client sends -1 for a point not in the route).</summary>
        private static RoutePoint point(Route route, int index) =>
            index >= 0 && index < route.Points.Count ? route.Points[index] : throw new NSException(ExceptionCodes.InvalidParameters, "No such route point");
    }
}
