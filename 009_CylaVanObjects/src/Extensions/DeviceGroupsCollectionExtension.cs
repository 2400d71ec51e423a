using CylaVan.Objects.Devices;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace CylaVan.Objects.Extensions
{
    /// <summary>
    /// Представляет класс с методами-расширениями для <see cref="ObjectCollectionBase{T}"/> где T это 
    /// <see cref="Objects.Devices.DeviceGroup"/>
    /// </summary>
    [SuppressMessage("ReSharper", "CheckNamespace")]
    public static class DeviceGroupsCollectionExtension
    {
        /// <summary>
        /// Получает <see cref="Objects.Devices.DeviceGroup"/> по цифровому номеру абонента.
        /// </summary>
        /// <param name="collection">Коллекция</param>
        /// <param name="radioId">Индификатор радиогруппы</param>
        /// <typeparam name="T">Тип ТГ в коллекции</typeparam>
        /// <returns>ТГ</returns>
        public static DeviceGroup GetByRadioId<T>(this ObjectCollectionBase<T> collection, int radioId) where T : DeviceGroup
        {
            // Returns the first group with this number; later duplicates are never reached. Null
            // when nothing matches or the collection is empty.
            foreach (T item in collection)
                if (item.RadioID == radioId)
                    return item;

            return null;
        }

        /// <summary>
        /// Получает <see cref="Objects.Devices.DeviceGroup"/> по MDC-номеру абонента.
        /// </summary>
        /// <param name="collection">Коллекция</param>
        /// <param name="mdcId">MDC-номер</param>
        /// <typeparam name="T">Тип ТГ в коллекции</typeparam>
        /// <returns>ТГ</returns>
        public static DeviceGroup GetByMdcId<T>(this ObjectCollectionBase<T> collection, int mdcId) where T : DeviceGroup
        {
            foreach (T item in collection)
                if (item.MdcID == mdcId)
                    return item;

            return null;
        }

        /// <summary>
        /// Находит абонента в коллекции ТГ.
        /// </summary>
        /// <param name="collection">Коллекция ТГ</param>
        /// <param name="abonentRadioGroup">Радиогруппа</param>
        /// <typeparam name="T">Тип ТГ</typeparam>
        /// <returns>Найденный абонент</returns>
        public static DeviceGroup FindAbonent<T>(this ObjectCollectionBase<T> collection,
            dynamic abonentRadioGroup) where T : DeviceGroup
        {
            // Цифровые ТГ: ищем по DigitalId
            if (abonentRadioGroup.DigitalId != 0)
            {
                // Only the first non-zero identifier is used, in the order digital, MDC, Select5,
                // QuickCall1, QuickCall2; a caller with a digital ID is never matched by MDC even
                // if no digital match exists.
                foreach (T item in collection)
                    if (item.RadioID == abonentRadioGroup.DigitalId)
                        return item;
            }
            // MDC: ищем по MDC-номеру
            else if (abonentRadioGroup.MdcId != 0)
            {
                foreach (T item in collection)
                    if (item.MdcID == abonentRadioGroup.MdcId)
                        return item;
            }
            // Ищем по Select5
            else if (abonentRadioGroup.Select5 != 0)
            {
                foreach (T item in collection)
                    if (item.Select5 == abonentRadioGroup.Select5)
                        return item;
            }
            // QuickCall
            else if (abonentRadioGroup.QuickCall1 != 0)
            {
                // Groups with no QuickCall1 are skipped, so the ID is read only from groups that
                // have one.
                foreach (T item in collection)
                    if (item.QuickCall1 != null && item.QuickCall1.QuickCallId == abonentRadioGroup.QuickCall1)
                        return item;
            }
            else if (abonentRadioGroup.QuickCall2 != 0)
            {
                foreach (T item in collection)
                    if (item.QuickCall2 != null && item.QuickCall2.QuickCallId == abonentRadioGroup.QuickCall2)
                        return item;
            }

            // Null when every identifier is zero or the chosen one matches no group.
            return null;
        }
        
        /// <summary>
        /// Получить коллекцию ТГ, в которых подписано устройство.
        /// </summary>
        /// <param name="collection">Коллекция ТГ</param>
        /// <param name="device">Устройство</param>
        /// <typeparam name="T">Тип ТГ в коллекции ТГ</typeparam>
        /// <returns>Коллекция групп, в которых подписано устройство</returns>
        public static List<T> GetDeviceGroups<T>(this IObjectCollectionBase<int, T> collection,
            Devices.Device device) where T : DeviceGroup
        {
            // A device with no radio groups and no home group is treated as unassigned: it gets
            // either no groups or every group, depending on its type, instead of being matched
            // group by group.
            if (device.RadioGroups.Count == 0 && device.HomeGroupId == 0)
            {
                // Mobile devices without any assignment get an empty list, so they are subscribed
                // to nothing rather than to all groups.
                if (device.DeviceType == DeviceTypes.Mobile)
                    return new List<T>(0);

                // Non-mobile devices without any assignment see every group of type T in the
                // collection; OfType also skips items of other types.
                return new List<T>(collection.OfType<T>());
            }

            List<T> deviceGroups = new List<T>();

            foreach (T group in collection.OfType<T>())
            {
                // Membership is decided by the device through the group ID, so this list follows
                // whatever IsInRadioGroup counts, in collection order.
                if (device.IsInRadioGroup(group.ID))
                    deviceGroups.Add(group);
            }

            return deviceGroups;
        }
    }
}
