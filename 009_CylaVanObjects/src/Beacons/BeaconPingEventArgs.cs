/*
 * Event data naming, by its ID, the single beacon a ping event is about.
 */
using System;

namespace CylaVan.Objects.Beacons
{
    public class BeaconPingEventArgs : EventArgs
    {
        public int IDBeacon { get; private set; }

        public BeaconPingEventArgs(int idBeacon)
        {
            IDBeacon = idBeacon;
        }
    }
}
