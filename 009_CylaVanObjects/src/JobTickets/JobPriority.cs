/*
 * Job priority, numbered 1 to 3 so that 0 has no name, and job status, numbered 0 to 14.
 */
namespace CylaVan.Objects.JobTickets
{
    public enum JobPriority : byte
    {
        Low = 1,
        Medium,
        High
    }

    public enum JobStatus : byte
    {
        Unassigned = 0,
        Assigned,
        Accepted,
        InProgress,
        Completed,
        Cancelled,
        Rejected,
        Created,
        Waiting,
        Reopened,
        Closed,
        Draft,
        HomeOnSite,
        GettingDirections,
        AwayFromHome,
        /// <summary>
        /// Done aliases Completed (4), and JobActive aliases Unassigned (0), the default.
        /// </summary>
        Done = Completed,
        JobActive = Unassigned,
    }
}
