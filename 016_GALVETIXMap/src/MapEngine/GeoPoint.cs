using GALVETIX.Map.Objects;

namespace GALVETIX.Map.MapEngine
{
    /// <summary>
    /// The map engine's name for a latitude/longitude point (OSM download regions and pieces).
    /// </summary>
    public class GeoPoint : MapPoint
    {
        public GeoPoint()
        {
        }

        public GeoPoint(double latitude, double longitude)
            : base(latitude, longitude)
        {
        }
    }
}
