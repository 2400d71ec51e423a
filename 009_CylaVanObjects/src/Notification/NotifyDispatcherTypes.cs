/*
 * Dispatcher notification kinds with explicit values 0 to 6, with None as the default.
 */
using System.ComponentModel;

namespace CylaVan.Objects.Notification
{
    public enum NotifyDispatcherTypes
    {
        None = 0,
        License = 1,
        Geofencing = 2,
        JobTicket = 3,
        LoneWorker = 4,
        RequestToTalk = 5,
        ServerInfo = 6
    }   
}
