/*
 * Tracks which beacon each device is in now, which devices each beacon holds, and which devices
 * each beacon lost. Three dictionaries share one recursive reader-writer lock: m_devices maps a
 * device to its BeaconInfo, m_beacons maps a beacon to its current device set, and
 * m_previousDevices maps a beacon to the devices that left it. DetectBeacon and LoseBeacon update
 * these under the write lock and raise CollectionChanged. Most public readers hide devices
 * filtered by the client user's permission, and the whole state can be saved and restored in
 * binary or XML form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Users;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Helpers;
using GALVETIX.Time;

namespace CylaVan.Objects.Beacons
{
    public class DevicesBeaconLocationsCollection : IEnumerable<KeyValuePair<int, HashSet<int>>>, ISerializableObject
    {
        /// <summary>
        /// When this is null no device is filtered, but GetPreviousDevices then returns an empty
        /// list, because its device lookup gives null for every id.
        /// </summary>
        public ClientManager ClientManager { get; set; }
        /// <summary>
        /// Recursion is needed because DetectBeacon calls LoseBeacon while it already holds the
        /// write lock, and event handlers may read back on the same thread.
        /// </summary>
        private ReaderWriterLockSlim m_lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        /// <summary>
        /// Every lock attempt waits at most this long and then throws DeadlockException instead of
        /// blocking.
        /// </summary>
        protected readonly TimeSpan C_LOCK_TIMEOUT = TimeSpan.FromSeconds(5);
        /// <summary>
        /// Beacon id to the devices in it now; sets are created on first use and stay in the
        /// dictionary when they become empty.
        /// </summary>
        private readonly Dictionary<int, HashSet<int>> m_beacons = new Dictionary<int, HashSet<int>>();
        /// <summary>
        /// Beacon id to the devices lost from it; a device leaves this set when it is detected
        /// again in any beacon.
        /// </summary>
        private readonly Dictionary<int, HashSet<int>> m_previousDevices = new Dictionary<int, HashSet<int>>();
        /// <summary>
        /// Device id to its BeaconInfo; an entry stays after a loss with BeaconId 0 and goes away
        /// only through ClearBeacon, Clear or Deserialize.
        /// </summary>
        private readonly Dictionary<int, BeaconInfo> m_devices = new Dictionary<int, BeaconInfo>();
        /// <summary>
        /// One shared empty result for unknown beacons, so those lookups allocate nothing.
        /// </summary>
        private readonly IReadOnlyCollection<int> m_emptyReadOnly = new List<int>(0).AsReadOnly();

        public DevicesBeaconLocationsCollection()
        {
            
        }

        public DevicesBeaconLocationsCollection(System.IO.BinaryReader reader)
        {
            Deserialize(reader);
        }

        /// <summary>
        /// Example: a device in beacon 5 detected in beacon 7 first gets a loss event for 5 from
        /// LoseBeacon, is then removed from the lost set of 5, added to the set of 7, and gets a
        /// detect event for 7.
        /// </summary>
        public void DetectBeacon(int beaconId, int deviceId, DateTimeEx detectionTime)
        {
            if (!m_lock.TryEnterWriteLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                if (m_devices.TryGetValue(deviceId, out var info))
                {
                    // The time is refreshed even when the beacon is unchanged, so repeated
                    // detections keep the time current.
                    info.BeaconDetection = detectionTime;
                    // A repeat detection in the same beacon only raises the detect event again;
                    // the sets already hold the device.
                    if (info.BeaconId == beaconId)
                    {
                        onCollectionChanged(beaconId, deviceId, true, detectionTime);
                        return;
                    }
                    // LoseBeacon re-enters the write lock, moves the device into the old beacon's
                    // lost set and makes the setter store the old id in PrevBeaconId.
                    if (info.BeaconId != 0)
                    {
                        LoseBeacon(deviceId);
                    }

                    // BeaconId is 0 at this point, so the setter keeps PrevBeaconId, and the
                    // device is taken out of that beacon's lost set so it is not listed as both
                    // present and lost.
                    info.BeaconId = beaconId;
                    if (m_previousDevices.TryGetValue(info.PrevBeaconId, out var pdevices))
                    {
                        pdevices.Remove(deviceId);
                    }
                }
                else
                {
                    // The initializer runs the setter from 0, so PrevBeaconId of a new device
                    // stays 0.
                    info = new BeaconInfo { BeaconId = beaconId, BeaconDetection = detectionTime };
                    m_devices[deviceId] = info;
                }
                var devices = getDevices(beaconId);
                devices.Add(deviceId);
                // Handlers run on this thread while the write lock is still held.
                onCollectionChanged(beaconId, deviceId, true, detectionTime);
            }
            finally
            {
                m_lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// A device with no record is ignored without an event.
        /// </summary>
        public void LoseBeacon(int deviceId)
        {
            if (!m_lock.TryEnterWriteLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                if (!m_devices.TryGetValue(deviceId, out var info))
                {
                    return;
                }

                var prevId = info.BeaconId;
                // The setter copies a nonzero old id into PrevBeaconId before the id is cleared.
                info.BeaconId = 0;
                var devices = getDevices(prevId);
                // When the device was not in that set, for example because its BeaconId was
                // already 0, the method returns with no event and no lost-set entry.
                if (!devices.Contains(deviceId))
                {
                    return;
                }
                devices.Remove(deviceId);
                var pdevices = getPreviousDevices(prevId);
                pdevices.Add(deviceId);
                // A loss event carries DateTimeEx.MinValue, not the last detection time.
                onCollectionChanged(prevId, deviceId, false, DateTimeEx.MinValue);
            }
            finally
            {
                m_lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Per-device record of the current beacon, the last nonzero beacon it left and the last
        /// detection time, ordered beacon, time, previous beacon in binary form.
        /// </summary>
        private class BeaconInfo : ISerializableObject
        {
            private int m_beaconId;
            private DateTimeEx m_beaconDetection;

            public BeaconInfo()
            {
            }

            /// <summary>
            /// Sets the fields directly, bypassing the BeaconId setter, so a restored record keeps
            /// both ids exactly as saved.
            /// </summary>
            public BeaconInfo(int beaconId, int prevBeaconId, DateTimeEx date)
            {
                m_beaconId = beaconId;
                PrevBeaconId = prevBeaconId;
                m_beaconDetection = date;
            }

            public int BeaconId
            {
                get { return m_beaconId; }
                // Example: 5 to 0 sets PrevBeaconId to 5; 0 to 7 keeps 5; 7 to 9 sets it to 7;
                // setting the same value changes nothing.
                set
                {
                    if (m_beaconId == value)
                    {
                        return;
                    }

                    if (m_beaconId != 0)
                    {
                        PrevBeaconId = m_beaconId;    
                    }
                    m_beaconId = value;
                }
            }

            public DateTimeEx BeaconDetection
            {
                get { return m_beaconDetection; }
                set { m_beaconDetection = value; }
            }

            public int PrevBeaconId { get; private set; }
            public void Serialize(System.IO.BinaryWriter writer)
            {
                writer.Write(m_beaconId);
                m_beaconDetection.Serialize(writer);
                writer.Write(PrevBeaconId);
            }

            public void Deserialize(System.IO.BinaryReader reader)
            {
                m_beaconId = reader.ReadInt32();
                m_beaconDetection = DateTimeEx.Deserialize(reader, false);
                PrevBeaconId = reader.ReadInt32();
            }
        }

        /// <summary>
        /// Returns 0 both for a device in no beacon and for one hidden by the filter.
        /// </summary>
        public int GetBeaconId(int deviceId)
        {
            GetBeaconId(deviceId, out var res);
            return res;
        }

        /// <summary>
        /// Returns true only when the device is in a beacon; a lost device gives false and beacon 0
        /// but still its last detection time.
        /// </summary>
        public bool GetBeaconInfo(int deviceId, out int beaconId, out DateTimeEx detection)
        {
            if (!m_lock.TryEnterReadLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                // A hidden device is reported as having no beacon and no detection time.
                if (isDeviceFiltered(deviceId))
                {
                    beaconId = 0;
                    detection = DateTimeEx.MinValue;
                    return false;
                }
                m_devices.TryGetValue(deviceId, out var info);
                beaconId = info?.BeaconId ?? 0;
                detection = info?.BeaconDetection ?? DateTimeEx.MinValue;
                return beaconId != 0;
            }
            finally
            {
                m_lock.ExitReadLock();
            }
        }

        public bool GetBeaconId(int deviceId, out int beaconId)
        {
            if (!m_lock.TryEnterReadLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                if (isDeviceFiltered(deviceId))
                {
                    beaconId = 0;
                    return false;
                }
                m_devices.TryGetValue(deviceId, out var info);
                beaconId = info?.BeaconId ?? 0;
                return beaconId != 0;
            }
            finally
            {
                m_lock.ExitReadLock();
            }
        }
        
        /// <summary>
        /// Skips the permission filter, so internal callers see the real current beacon.
        /// </summary>
        internal int GetBeaconIdInternal(int deviceId)
        {
            if (!m_lock.TryEnterReadLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                m_devices.TryGetValue(deviceId, out var info);
                return info?.BeaconId ?? 0;
            }
            finally
            {
                m_lock.ExitReadLock();
            }
        }
        
        /// <summary>
        /// PrevBeaconId is kept after the device enters another beacon, so this can be nonzero
        /// while the device is in a beacon.
        /// </summary>
        public int GetPrevBeaconId(int deviceId)
        {
            if (!m_lock.TryEnterReadLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                if (isDeviceFiltered(deviceId))
                {
                    return 0;
                }
                m_devices.TryGetValue(deviceId, out var info);
                return info?.PrevBeaconId ?? 0;
            }
            finally
            {
                m_lock.ExitReadLock();
            }
        }

        /// <summary>
        /// The detection time is kept after a loss, so this returns the last time seen rather than
        /// MinValue for a lost device.
        /// </summary>
        public DateTimeEx GetBeaconDetectionTime(int deviceId)
        {
            if (!m_lock.TryEnterReadLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                if (isDeviceFiltered(deviceId))
                {
                    return DateTimeEx.MinValue;
                }
                m_devices.TryGetValue(deviceId, out var info);
                return info?.BeaconDetection ?? DateTimeEx.MinValue;
            }
            finally
            {
                m_lock.ExitReadLock();
            }
        }
        /// <summary>
        /// Gives false for an unknown beacon, an emptied set, or a set whose devices are all
        /// hidden.
        /// </summary>
        public bool HasBeaconDevices(int beaconId)
        {
            if (!m_lock.TryEnterReadLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                if (!m_beacons.TryGetValue(beaconId, out var devices))
                {
                    return false;
                }

                return devices.Any(d => !isDeviceFiltered(d));
            }
            finally
            {
                m_lock.ExitReadLock();
            }
        }

        public IReadOnlyCollection<int> GetDevices(int beaconId)
        {
            if (!m_lock.TryEnterReadLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                if (!m_beacons.TryGetValue(beaconId, out var devicesIn))
                {
                    return m_emptyReadOnly;
                }

                // A new list is built so the caller can use it after the lock is released and
                // later changes do not affect it.
                return devicesIn.Where(d => !isDeviceFiltered(d)).ToList();
            }
            finally
            {
                m_lock.ExitReadLock();
            }
        }

        public IReadOnlyCollection<int> GetPreviousDevices(int beaconId)
        {
            if (!m_lock.TryEnterReadLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                if (!m_previousDevices.TryGetValue(beaconId, out var devices))
                {
                    return m_emptyReadOnly;
                }
                // A lost device is listed only if it is visible, the client's device collection
                // knows it, and that device is active.
                return devices
                    .Where(d =>
                    {
                        if (!isDeviceFiltered(d))
                        {
                            var dev = ClientManager?.CollectionProvider.Devices.FindById(d);
                            return dev != null && dev.IsActive;
                        }
                        return false;
                    })
                    .ToList();
            }
            finally
            {
                m_lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Goes through the filtered lookup, so a hidden device is reported as not in a beacon.
        /// </summary>
        public bool IsDeviceInBeacon(int deviceId)
        {
            return GetBeaconId(deviceId) != 0;
        }

        /// <summary>
        /// Removes the whole record of every device present in or lost from this beacon, then
        /// empties both sets while keeping their keys; no events are raised.
        /// </summary>
        internal void ClearBeacon(int beaconId)
        {
            if (!m_lock.TryEnterWriteLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                if (m_beacons.TryGetValue(beaconId, out var devicesIn))
                {
                    foreach (int deviceId in devicesIn)
                    {
                        m_devices.Remove(deviceId);
                    }
                    devicesIn.Clear();
                }

                if (m_previousDevices.TryGetValue(beaconId, out var devices))
                {
                    foreach (int deviceId in devices)
                    {
                        m_devices.Remove(deviceId);
                    }
                    devices.Clear();
                }
            }
            finally
            {
                m_lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Empties all three dictionaries without raising any event.
        /// </summary>
        public void Clear()
        {
            if (!m_lock.TryEnterWriteLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                m_devices.Clear();
                m_beacons.Clear();
                m_previousDevices.Clear();
            }
            finally
            {
                m_lock.ExitWriteLock();
            }
        }
        /// <summary>
        /// Creates the set on first use; callers must hold the write lock because this can change
        /// m_beacons.
        /// </summary>
        private HashSet<int> getDevices(int beaconId)
        {
            if (!m_beacons.TryGetValue(beaconId, out var devices))
            {
                m_beacons[beaconId] = devices = new HashSet<int>();
            }

            return devices;
        }

        /// <summary>
        /// Same create-on-demand rule for the lost sets, also under the write lock.
        /// </summary>
        private HashSet<int> getPreviousDevices(int beaconId)
        {
            if (!m_previousDevices.TryGetValue(beaconId, out var devices))
            {
                m_previousDevices[beaconId] = devices = new HashSet<int>();
            }

            return devices;
        }

        /// <summary>
        /// Only when the user has ShowGpsOnlyAlarmed is a device hidden, and then only if it is
        /// found and not in alarm; a device that cannot be found is never hidden.
        /// </summary>
        private bool isDeviceFiltered(int deviceId)
        {
            if (ClientManager?.Client?.User?.TestPermission(Permission.ShowGpsOnlyAlarmed) == true)
            {
                var device = ClientManager.CollectionProvider.Devices.FindById(deviceId);
                return device != null ? !device.IsAlarm : false;
            }
            return false;
        }

        public event System.EventHandler<DeviceLocationInBeaconChangedEventArgs> CollectionChanged;
        /// <summary>
        /// Handler exceptions are logged and swallowed, so the caller's update finishes and its
        /// finally still releases the lock.
        /// </summary>
        private void onCollectionChanged(int beaconId, int deviceId, bool detected, DateTimeEx detectionTime)
        {
            try
            {
                CollectionChanged?.Invoke(
                    this,
                    new DeviceLocationInBeaconChangedEventArgs(
                    detected,
                    beaconId,
                    deviceId,
                    detectionTime)
                );
            }
            catch (System.Exception ex)
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(ex);
            }
        }

        /// <summary>
        /// As an iterator this takes the read lock at the first MoveNext and holds it between
        /// yields until the loop ends or the enumerator is disposed; each beacon yields a filtered
        /// copy of its set.
        /// </summary>
        IEnumerator<KeyValuePair<int, HashSet<int>>> IEnumerable<KeyValuePair<int, HashSet<int>>>.GetEnumerator()
        {
            if (!m_lock.TryEnterReadLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                foreach (var kvp in m_beacons)
                {
                    yield return new KeyValuePair<int, HashSet<int>>(
                        kvp.Key,
                        new HashSet<int>(kvp.Value.Where(d => !isDeviceFiltered(d))));
                }
            }
            finally
            {
                m_lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Yields the same filtered copies as the generic version, under the same lock rules.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            if (!m_lock.TryEnterReadLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                foreach (var kvp in m_beacons)
                {
                    yield return new KeyValuePair<int, HashSet<int>>(
                        kvp.Key,
                        new HashSet<int>(kvp.Value.Where(d => !isDeviceFiltered(d))));
                }
            }
            finally
            {
                m_lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Layout: beacon count, then for each beacon its id, device count and ids; then device
        /// count with each id and its BeaconInfo; then the lost sets by beacon id. Nothing is
        /// filtered.
        /// </summary>
        public void Serialize(System.IO.BinaryWriter writer)
        {
            if (!m_lock.TryEnterReadLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                writer.Write(m_beacons.Count);
                foreach (var kvp in m_beacons)
                {
                    writer.Write(kvp.Key);
                    writer.Write(kvp.Value.Count);
                    foreach (var devId in kvp.Value)
                    {
                        writer.Write(devId);
                    }
                }

                writer.Write(m_devices.Count);
                foreach (var kvp in m_devices)
                {
                    writer.Write(kvp.Key);
                    kvp.Value.Serialize(writer);
                }

                writer.Write(m_previousDevices.Count);
                foreach (var kvp in m_previousDevices)
                {
                    writer.Write(kvp.Key);
                    // The set is written by a Serialize method on HashSet; Deserialize reads it
                    // back as a count followed by that many ids, so the two must agree.
                    kvp.Value.Serialize(writer);
                }
            }
            finally
            {
                m_lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Replaces all state with the three sections in the order Serialize writes them; the
        /// stream constructor relies on this.
        /// </summary>
        public void Deserialize(System.IO.BinaryReader reader)
        {
            if (!m_lock.TryEnterWriteLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                m_devices.Clear();
                m_beacons.Clear();
                m_previousDevices.Clear();

                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    int bId = reader.ReadInt32();
                    var devices = new HashSet<int>();
                    m_beacons[bId] = devices;
                    var devCount = reader.ReadInt32();
                    for (int j = 0; j < devCount; j++)
                    {
                        var devId = reader.ReadInt32();
                        devices.Add(devId);
                    }
                }

                count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    int dId = reader.ReadInt32();
                    var info = new BeaconInfo();
                    info.Deserialize(reader);
                    m_devices[dId] = info;
                }

                count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    // The key read here is a beacon id, as written from m_previousDevices.
                    int dId = reader.ReadInt32();
                    var devices = new HashSet<int>();
                    m_previousDevices[dId] = devices;
                    var devCount = reader.ReadInt32();
                    for (int j = 0; j < devCount; j++)
                    {
                        var devId = reader.ReadInt32();
                        devices.Add(devId);
                    }
                }
            }
            finally
            {
                m_lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Writes only device records and lost-set entries, since the current sets are rebuilt from
        /// curBeacon on load; elements are appended without clearing root.
        /// </summary>
        public void Serialize(System.Xml.Linq.XElement root)
        {
            if (!m_lock.TryEnterReadLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                
                foreach (var kvp in m_devices)
                {
                    var info = kvp.Value;
                    var devDetect = info.BeaconDetection;
                    var prevBecon = info.PrevBeaconId;
                    var curBecon = info.BeaconId;

                    XElement elDevice = new XElement(
                        "Device",
                        new XAttribute("id", kvp.Key),
                        new XAttribute("detect", devDetect.SerializeXml()),
                        new XAttribute("curBeacon", curBecon),
                        new XAttribute("prevBeacon", prevBecon));

                    root.Add(elDevice);
                }

                foreach (var kvp in m_previousDevices)
                {
                    int bId = kvp.Key;

                    foreach (var devId in kvp.Value)
                    {
                        XElement elPrevDevice = new XElement(
                            "PrevDevice",
                            new XAttribute("deviceId", devId),
                            new XAttribute("beaconId", bId));

                        root.Add(elPrevDevice);
                    }
                }
            }
            finally
            {
                m_lock.ExitReadLock();
            }
        }

        public void Deserialize(System.Xml.Linq.XElement root)
        {
            // Clear takes and releases the write lock on its own before this method takes it
            // again.
            Clear();
            if (!m_lock.TryEnterWriteLock(C_LOCK_TIMEOUT))
            {
                throw new DeadlockException(this);
            }

            try
            {
                foreach (var el in root.Elements("Device"))
                {
                    // A missing id reads as 0 and the element is skipped; text that is not a
                    // number makes int.Parse throw.
                    int devId = int.Parse(el.Attribute("id")?.Value ?? "0");
                    if (devId != 0)
                    {
                        var detectStr = el.Attribute("detect")?.Value;

                        // A missing or empty detect attribute restores as DateTimeEx.MinValue.
                        var date = string.IsNullOrEmpty(detectStr)
                            ? DateTimeEx.MinValue
                            : DateTimeEx.DeserializeXml(detectStr);

                        int curBecon = int.Parse(el.Attribute("curBeacon")?.Value ?? "0");
                        int prevBecon = int.Parse(el.Attribute("prevBeacon")?.Value ?? "0");
                        var info = new BeaconInfo(curBecon, prevBecon, date);
                        m_devices[devId] = info;

                        // Only positive beacon ids put the device back into a current set.
                        if (curBecon > 0)
                        {
                            getDevices(curBecon).Add(devId);
                        }
                    }
                }
                
                foreach (var el in root.Elements("PrevDevice"))
                {
                    int devId = int.Parse(el.Attribute("deviceId")?.Value ?? "0");
                    if (devId != 0)
                    {
                        int bId = int.Parse(el.Attribute("beaconId")?.Value ?? "0");
                        // Entries without a nonzero beacon id are dropped.
                        if (bId != 0)
                        {
                            getPreviousDevices(bId).Add(devId);
                        }
                    }
                }
            }
            finally
            {
                m_lock.ExitWriteLock();
            }
        }
    }
}
