/*
 * Request that carries one job ticket status change under the
 * ClientAddChangeJobTicketStatusRequest command; its payload is exactly the ticket's own binary
 * form.
 */
using System.IO;
using CylaVan.Objects.JobTickets;
using BelneLin.Network;
namespace CylaVan.Objects.Commands.JobTickets
{
    public class AddUpdateJobTicketChangeStatusRequest : RequestBase
    {
        public override CommandEnum Command
        {
            get { return CommandEnum.ClientAddChangeJobTicketStatusRequest; }
        }

        public AddUpdateJobTicketChangeStatusRequest() { }

        public AddUpdateJobTicketChangeStatusRequest(JobTicketChangeStatus ticket)
        {
            TicketChangeStatus = ticket;
        }

        public JobTicketChangeStatus TicketChangeStatus { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            // Requires TicketChangeStatus to be set first, since the parameterless constructor
            // leaves it null.
            TicketChangeStatus.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // A fresh instance is filled from the reader, replacing any earlier ticket object.
            TicketChangeStatus = new JobTicketChangeStatus();
            TicketChangeStatus.Deserialize(reader);
        }
    }
}
