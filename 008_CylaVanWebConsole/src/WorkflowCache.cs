/*
 * Caches device command lists per workflow key in a dictionary shared by all instances, loading
 * misses from the server manager while holding a lock on that dictionary.
 */
using System.Collections.Generic;
using CylaVan.Objects.Devices;
using BelneLin.Common;
using CylaVan.Objects;
using GALVETIX.Map;
using GALVETIX.Lock;

namespace CylaVan.WebConsole
{
    internal class WorkflowCache
    {
        /// <summary>
        /// Static, so Clear on any instance empties it for all instances.
        /// </summary>
        private static Dictionary<string, List<DeviceCommand>> m_cache =
            new Dictionary<string, List<DeviceCommand>>();

        private IndividualServerManager m_server;
        public WorkflowCache(IndividualServerManager server)
        {
            m_server = server;
        }

        public void Clear()
        {
            using (LockManager.Lock(m_cache))
            {
                m_cache.Clear();
            }
        }

        public List<DeviceCommand> GetDeviceCommands(Device device)
        {
            using (LockManager.Lock(m_cache))
            {
                List<DeviceCommand> items;
                string key = device.GetWorkflowKey();
                // Hits return the cached list itself, so every caller shares that same list.
                if (m_cache.TryGetValue(key, out items))
                    return items;

                items = m_server.GetDeviceCommandsInternal(device);
                // Null results are not stored, so the next call for that key asks the server
                // again.
                if (items != null)
                {
                    m_cache.Add(key, items);
                    return items;
                }

                return new List<DeviceCommand>();
            }
        }
    }
}
