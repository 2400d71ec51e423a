/*
 * Stop report data: a per-device holder of a date range, track points and stop items, and a struct
 * giving each item's start point, end point and kind.
 */
using CylaVan.Objects.Devices;
using CylaVan.Objects.Location;
using CylaVan.Objects.Profiles;
using BelneLin.Common;
using System;
using System.Collections.Generic;

namespace CylaVan.Objects.Reports
{
    public class StopReportTimlineDevice
    {
        public Device Device { get; set; }
        public Tuple<DateTime, DateTime> DateInterval { set; get; }
        public List<TrackRoutePoint> DevicePointsList { get; set; }
        public List<StopReportItem> StopReportItemList { get; set; }
    }

    /// <summary>
    /// A value type, so reading an item from StopReportItemList gives a copy; setting that copy's
    /// properties leaves the list entry unchanged.
    /// </summary>
    public struct StopReportItem
    {
        public TrackRoutePoint Start { get; set; }
        public TrackRoutePoint End { get; set; }
        public ActionTypes ActionType { get; set; } 
    }
}
