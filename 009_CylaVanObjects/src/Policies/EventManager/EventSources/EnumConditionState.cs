/*
 * Comparison operators numbered 1 to 5, whose Description attribute holds the printed symbol, e.g.
 * moreOrEquals shows as ">=". Also device event states from Offline at 1 to BeaconLost at 6;
 * neither enum names 0.
 */
using System;
using System.ComponentModel;
namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    /// <summary>
    /// Comparison sign for alarm state.
    /// </summary>
    public enum comparisonSign : int
    {
        [Description("<")]
        less = 1,

        [Description(">")]
        more = 2,

        [Description("=")]
        equals = 3,

        [Description(">=")]
        moreOrEquals = 4,

        [Description("<=")]
        lessOrEquals = 5,
    }

    public enum EventState
    {
        Offline = 1,
        Online , 
        GpsFixed,
        GpsLost,
        BeaconDetected,
        BeaconLost,
    }
}
