using System;

namespace CylaVan.Objects.Devices
{
    /// <summary>
    /// Методы сравнения для статуса абонента в интерфейсе
    /// </summary>
    public static class UIDeviceStateComparer
    {
        /// <summary>
        /// Сравнение двух состояний устройств
        /// </summary>
        /// <param name="x">Первое состояние</param>
        /// <param name="y">Второе состояние</param>
        /// <returns>-1, если x имеет более высокий приоритет; +1, если y имеет более высокий приоритет; 0, если состояния эквиваленты по приоритету</returns>
        public static int Compare(UIDeviceState x, UIDeviceState y)
        {
            // The fixed ranking from highest is OnlineBeaconDetected, OnlineGps, OnlineNoGps,
            // Offline, and any of these outranks an unlisted state. An ascending sort puts the
            // highest priority first, so Compare(OnlineGps, Offline) returns -1.
            if (x == UIDeviceState.OnlineBeaconDetected && y != UIDeviceState.OnlineBeaconDetected)
            {
                return -1;
            }
            else if (y == UIDeviceState.OnlineBeaconDetected && x != UIDeviceState.OnlineBeaconDetected)
            {
                return 1;
            }
            else if (x == UIDeviceState.OnlineGps && y != UIDeviceState.OnlineGps)
            {
                return -1;
            }
            else if (y == UIDeviceState.OnlineGps && x != UIDeviceState.OnlineGps)
            {
                return 1;
            }
            else if (x == UIDeviceState.OnlineNoGps && y != UIDeviceState.OnlineNoGps)
            {
                return -1;
            }
            else if (y == UIDeviceState.OnlineNoGps && x != UIDeviceState.OnlineNoGps)
            {
                return 1;
            }
            else if (x == UIDeviceState.Offline && y != UIDeviceState.Offline)
            {
                return -1;
            }
            else if (y == UIDeviceState.Offline && x != UIDeviceState.Offline)
            {
                return 1;
            }

            // Two equal listed states reach this line and give 0. Two unlisted states fall back to
            // their numeric byte order.
            return ((byte)x).CompareTo((byte)y);
        }
    }
}
