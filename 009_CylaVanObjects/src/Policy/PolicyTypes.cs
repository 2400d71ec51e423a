/*
 * Numbers the policy kinds with explicit values 0, 5 and 12 and implicit steps between them.
 * UserActivity is 3, so 4 is unused. BeaconFirebird = 12 follows ShiftRadioName = 11, and the list
 * ends at ScheduledLoneWorker = 29.
 */
using System.Xml.Serialization;

namespace CylaVan.Objects.Policy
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
        BeaconFirebird = 12,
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
    }
}
