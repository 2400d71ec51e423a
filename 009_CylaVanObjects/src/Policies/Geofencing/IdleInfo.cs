/*
 * Records where and when an idle period began: its start time and its latitude and longitude.
 */
using GALVETIX.Time;

namespace CylaVan.Objects.Policies.Geofencing
{
  public class IdleInfo
  {
    public IdleInfo( DateTimeEx startTime, double latitude, double longitude )
    {
      StartTime = startTime;
      Latitude = latitude;
      Longitude = longitude;
    }

    public DateTimeEx StartTime { get; set; }

    public double Latitude { get; set; }

    public double Longitude { get; set; }
  }
}
