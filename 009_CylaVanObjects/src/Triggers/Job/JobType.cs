/*
 * Job kinds start at one, so a default JobType of zero matches no member.
 */
namespace CylaVan.Objects.Triggers.Job
{
    public enum JobType
    {
        EventManagement = 1,
        CreateJobTicket,
        DatabaseBackup,
        TaskImportObjects,
        TaskExportObjects,
        TaskSchedulerReport,
        LicenseExpirationEM
    }
}
