using GALVETIX.Time;

namespace CylaVan.Objects.Reports
{
    /// <summary>A point of a device's track in a stop report.</summary>
    public class TrackRoutePoint
    {
        public DateTimeEx Time { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
