/*
 * Caches the command list for each device workflow key in one static dictionary shared by all
 * instances, so Clear on any instance empties it for every instance. A missing entry is fetched
 * from the ClientManager under a lock, and callers always receive copies, so changing a returned
 * list leaves the cached one untouched.
 */
using CylaVan.Objects.Devices;
using GALVETIX.Lock;
using System.Collections.Generic;

namespace CylaVan.Objects
{
    internal class WorkflowCache
    {
        private readonly static Dictionary<string, List<DeviceCommand>> m_cache =
            new Dictionary<string, List<DeviceCommand>>();

        private readonly ClientManager m_client;

        public WorkflowCache(ClientManager client)
        {
            m_client = client;
        }

        public void Clear()
        {
            // This takes the same lock that GetDeviceCommands takes on the same dictionary.
            using (LockManager.Lock(m_cache))
            {
                m_cache.Clear();
            }
        }

        public List<DeviceCommand> GetDeviceCommands(Device device)
        {
            using (LockManager.Lock(m_cache))
            {
                var key = device.GetWorkflowKey();

                List<DeviceCommand> commands;
                if (m_cache.TryGetValue(key, out commands))
                {
                    return new List<DeviceCommand>(commands);
                }

                // The client call runs while the lock is held, so lookups for every key wait on
                // it; a null result is not cached and is fetched again on the next call.
                commands = m_client.GetDeviceCommandsInternal(device);

                if (commands == null)
                {
                    return new List<DeviceCommand>();
                }

                m_cache[key] = commands;

                return new List<DeviceCommand>(commands);
            }
        }
    }
}
