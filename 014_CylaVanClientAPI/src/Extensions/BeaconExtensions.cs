using CylaVan.Objects.Beacons;
using CylaVan.Objects.Devices;
using System.Collections.Generic;
using System.Linq;

namespace CylaVan.ClientAPI.Extensions
{
    /// <summary>
    /// Представляет набор методов расширения для объекта класса <see cref="Beacon"/>.
    /// </summary>
    public static class BeaconExtensions
    {
        /// <summary>
        /// Возвращает признак, указывающий, что <see cref="Beacon"/> содержит зарегистрированное <see cref="Device">устройство</see>.
        /// </summary>
        /// <param name="beacon">Экземпляр <see cref="Beacon"/>.</param>
        /// <returns></returns>
        public static bool ContainsDevices(this Beacon beacon)
        {
            // A beacon without a provider is treated as having no devices, not as an error.
            if (beacon.CollectionProvider == null)
                return false;

            return beacon.CollectionProvider.DevicesBeaconLocationsCollection.HasBeaconDevices(beacon.ID);
        }

        /// <summary>
        /// Возвращает идентификаторы <see cref="Device">устройств</see> <paramref name="beacon"/>.
        /// </summary>
        /// <param name="beacon">Экземпляр <see cref="Beacon"/>.</param>
        /// <returns></returns>
        public static IEnumerable<int> GetDeviceIds(this Beacon beacon)
        {
            return beacon.GetDevices().Select(d => d.ID);
        }

        /// <summary>
        /// Возвращает перечень <see cref="Device">устройств</see> <paramref name="beacon">маяка</paramref>.
        /// </summary>
        /// <param name="beacon">Экземпляр <see cref="Beacon"/>.</param>
        /// <returns></returns>
        public static IEnumerable<Device> GetDevices(this Beacon beacon)
        {
            // The same guard as ContainsDevices. The result is empty here, so GetFullname shows a
            // count of 0.
            if (beacon.CollectionProvider == null)
                return new List<Device>();

            return beacon.CollectionProvider.DevicesBeaconLocationsCollection
                .GetDevices(beacon.ID)
                .Select(deviceId =>
                {
                    // An ID is first looked up among ordinary devices. If it is not found, it is
                    // looked up as a Teltonika slave, and the slave's master device is reported
                    // instead.
                    var beaconDevice = beacon.CollectionProvider.Devices.FindById(deviceId);
                    if (beaconDevice == null)
                    {
                        beaconDevice = beacon.CollectionProvider.TeltonikaSlaveDevices.FindById(deviceId);
                        return beaconDevice?.MasterDevice;
                    }
                    return beaconDevice;
                })
                .Where(d => d != null)
                .Distinct();
        }

        /// <summary>
        /// Возвращает перечень ранее привязанных <see cref="Device">устройств</see> <paramref name="beacon">маяка</paramref>.
        /// </summary>
        /// <param name="beacon">Экземпляр <see cref="Beacon"/>.</param>
        /// <returns></returns>
        public static IEnumerable<Device> GetPreviousDevices(this Beacon beacon)
        {
            // Unlike GetDevices, there is no null check on CollectionProvider, so a beacon without
            // one throws here.
            return beacon.CollectionProvider.DevicesBeaconLocationsCollection
                .GetPreviousDevices(beacon.ID)
                .Select(deviceId =>
                {
                    var beaconDevice = beacon.CollectionProvider.Devices.FindById(deviceId);
                    if (beaconDevice == null)
                    {
                        beaconDevice = beacon.CollectionProvider.TeltonikaSlaveDevices.FindById(deviceId);
                        return beaconDevice?.MasterDevice;
                    }
                    return beaconDevice;
                })
                .Where(d => d != null)
                .Distinct();
        }

        /// <summary>
        /// Возвращает полное название <paramref name="beacon">маяка</paramref>.
        /// </summary>
        /// <param name="beacon">Экземпляр <see cref="Beacon"/>.</param>
        /// <returns></returns>
        public static string GetFullname(this Beacon beacon)
        {
            // Count() runs the full lookup again each call, for example "Hall (3)" for three
            // resolved devices.
            return $"{beacon.Name} ({beacon.GetDevices().Count()})";
        }
    }
}
