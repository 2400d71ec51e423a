/*
 * Carries pairs of device id and GPS presence, either copied from a sequence or built for a single
 * device, so handlers treat one device and many devices the same way.
 */
using System;
using System.Collections.Generic;

namespace CylaVan.Objects.Event_args {
    public class DeviceGpsExistingEventArgs : EventArgs {
        public DeviceGpsExistingEventArgs(IEnumerable<KeyValuePair<int, bool>> list) {
            List = new List<KeyValuePair<int, bool>>(list);
        }
        public DeviceGpsExistingEventArgs(int deviceId, bool hasGps) {
            List = new List<KeyValuePair<int, bool>> {new KeyValuePair<int, bool>(deviceId, hasGps)};
        }

        public List<KeyValuePair<int,bool>> List { get; }
    }
}
