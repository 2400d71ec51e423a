/*
 * Immutable event data saying which device entered or left which beacon and when; the collection
 * sends Detected false with DateTimeEx.MinValue when a device is lost.
 */
using System;
using GALVETIX.Time;

namespace CylaVan.Objects.Beacons
{
    public class DeviceLocationInBeaconChangedEventArgs : EventArgs
    {
        public bool Detected { get; } 

        public int BeaconId { get; }

        public int DeviceId { get; }
        
        public DateTimeEx DetectionTime { get; }
        
        public DeviceLocationInBeaconChangedEventArgs(bool detected, int beaconId, int deviceId, DateTimeEx detectionTime)
        {
            Detected = detected;
            BeaconId = beaconId;
            DeviceId = deviceId;
            DetectionTime = detectionTime;
        }
    }
}
