/*
 * Policy kinds. After UserActivity (3), Sintra is set to 5, so 4 has no name and each later member
 * counts up from 5, ending with SumChannels at 32; inserting a member mid-list would renumber
 * those after it.
 */
namespace CylaVan.Objects.Policies
{
    public enum PolicyTypes
    {
        LoneWorker = 0,
        Geofencing,
        Notification,
        UserActivity,
        Sintra = 5,
        ExportData,
        IdleTime, 
        VoiceMessage,
        Recorder,
        Agenda,
        ShiftRadioName,
        BeaconFirebird,
        EventManager,
        SchedulerReport,
        Swd,
        LoneWorkerDispatcher,
        HotSosEmail,
        Timer,
        MissingGpsData,
        SignIn,
        ImportRoutes,
        HotSosWS,
        ImportPhoneLocations,
        VoiceDownloader,
        ScreenSaver,
        ImportObjects,
        ExportObjects,
        SignOut,
        ScheduledLoneWorker,
        TmsToGps,
        VoiceGateway,
        SumChannels,
    }
}
