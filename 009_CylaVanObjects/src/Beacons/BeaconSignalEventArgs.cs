/*
 * Event data carrying a list of beacon data entries; the list passed in is stored by reference,
 * not copied.
 */
using System;
using System.Collections.Generic;

namespace CylaVan.Objects.Beacons
{
    public class BeaconSignalEventArgs : EventArgs
    {
        public List<BeaconDataInfo> Infos { get; }

        public BeaconSignalEventArgs(List<BeaconDataInfo> infos)
        {
            Infos = infos;
        }
    }
}
