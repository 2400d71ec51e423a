/*
 * Carries a device id and whether that device now has an alarm, both set once by the constructor.
 */
using System;

namespace CylaVan.Objects.Event_args
{
    public class DeviceAlarmChangedEventArgs : EventArgs
    {
        public int DeviceId { get; }
        public bool HasAlarm { get; }

        public DeviceAlarmChangedEventArgs(int deviceId, bool hasAlarm)
        {
            DeviceId = deviceId;
            HasAlarm = hasAlarm;
        }
    }
}
