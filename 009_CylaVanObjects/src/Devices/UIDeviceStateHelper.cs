using System;

namespace CylaVan.Objects.Devices
{
    public static class UIDeviceStateHelper
    {
        /// <summary>
        /// Ordering from lowest to highest: beacon, GPS, online without GPS, offline, then every
        /// other state by its byte value.
        /// </summary>
        public static int Compare(UIDeviceState x, UIDeviceState y)
        {
            // clip alarm if it is beacon
            if (x == UIDeviceState.OnlineBeaconDetected && y != UIDeviceState.OnlineBeaconDetected)
            {
                return -1;
            }

            if (y == UIDeviceState.OnlineBeaconDetected && x != UIDeviceState.OnlineBeaconDetected)
            {
                return 1;
            }
            
            // clip alarm if it is gps
            if (x == UIDeviceState.OnlineGps && y != UIDeviceState.OnlineGps)
            {
                return -1;
            }

            if (y == UIDeviceState.OnlineGps && x != UIDeviceState.OnlineGps)
            {
                return 1;
            }

            // clip if device is simple online device without gps
            if (x == UIDeviceState.OnlineNoGps && y != UIDeviceState.OnlineNoGps)
            {
                return -1;
            }

            if (y == UIDeviceState.OnlineNoGps && x != UIDeviceState.OnlineNoGps)
            {
                return 1;
            }

            // clip if device before online
            if (x == UIDeviceState.Offline && y != UIDeviceState.Offline)
            {
                return -1;
            }

            if (y == UIDeviceState.Offline && x != UIDeviceState.Offline)
            {
                return 1;
            }

            // Reached only when neither side is one of the four ranked states, or both sides are
            // the same ranked state.
            return ((int) (byte) x).CompareTo((byte) y);
        }

        /// <summary>
        /// Picks the first flag set in the order beacon, GPS, then online without GPS. Anything
        /// else, including no flags at all, falls to Offline.
        /// </summary>
        public static UIDeviceState FindMaxFlag(UIDeviceState state)
        {
            // clip alarm if it is beacon
            if (state.HasFlag(UIDeviceState.OnlineBeaconDetected))
            {
                return UIDeviceState.OnlineBeaconDetected;
            }

            // clip alarm if it is gps
            if (state.HasFlag(UIDeviceState.OnlineGps))
            {
                return UIDeviceState.OnlineGps;
            }

            // clip if device is simple online device without gps
            if (state.HasFlag(UIDeviceState.OnlineNoGps))
            {
                return UIDeviceState.OnlineNoGps;
            }

            // clip if device before online
            return UIDeviceState.Offline;
        }
    }
}
