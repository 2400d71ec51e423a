namespace BelneLin.Map.CoordinateConverter;

/// <summary>
/// Latitude and longitude in degrees, height in metres above the datum's ellipsoid.
/// </summary>
public class LatLng
{
    public LatLng(double latitude, double longitude, double height, Datum.Datum datum)
    {
        Latitude = latitude;
        Longitude = longitude;
        Height = height;
        Datum = datum;
    }

    public double Latitude { get; }

    public double Longitude { get; }

    public double Height { get; }

    public Datum.Datum Datum { get; }

    public override string ToString() => "(" + Latitude + ", " + Longitude + ")";
}
