/*
 * Selects which icon a client task shows, according to the kind of task.
 */
namespace GALVETIX.Controls.ClientTasks
{
    public enum ClientTasksIconEnum
    {
        DeviceTask,
        MapTask,
        SystemTask,
        CallDeviceRemoteControl,
        QueryDeviceLocation
    }
}
