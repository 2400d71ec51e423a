/*
 * Holds earth-centred, earth-fixed coordinates in metres with a datum, and converts between them
 * and LatLng on that datum's reference ellipsoid. No datum change happens in either direction: the
 * LatLng constructor copies ll.Datum, and ToLatLng returns the stored one.
 */
using BelneLin.Map.CoordinateConverter.Datum;
using System;

namespace BelneLin.Map.CoordinateConverter;

public class ECEFRef : CoordinateSystem
{
    /// <summary>
    /// Without an explicit datum, WGS84 is assumed.
    /// </summary>
    public ECEFRef(double x, double y, double z) : this(x, y, z, WGS84Datum.Instance) { }

    public ECEFRef(double x, double y, double z, Datum.Datum datum) : base(datum)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public ECEFRef(LatLng ll) : base(ll.Datum)
    {
        var ellipsoid = Datum.ReferenceEllipsoid;
        var lat = Util.ToRadians(ll.Latitude);
        var lon = Util.ToRadians(ll.Longitude);
        var alt = ll.Height;

        var semiMajorAxis = ellipsoid.SemiMajorAxis;
        // First eccentricity squared derived from flattening: e² = 2f - f².
        var eccentricitySquared = 2 * ellipsoid.Flattening - ellipsoid.Flattening * ellipsoid.Flattening;

        var n = semiMajorAxis / Math.Sqrt(1 - eccentricitySquared * Util.SinSquared(lat));

        X = (n + alt) * Math.Cos(lat) * Math.Cos(lon);
        Y = (n + alt) * Math.Cos(lat) * Math.Sin(lon);
        Z = (n * (1 - eccentricitySquared) + alt) * Math.Sin(lat);
    }

    public double X { get; }

    public double Y { get; }

    public double Z { get; }

    public override LatLng ToLatLng()
    {
        var ellipsoid = Datum.ReferenceEllipsoid;
        var a = ellipsoid.SemiMajorAxis;
        var b = ellipsoid.SemiMinorAxis;
        // eSq is the second eccentricity squared, while e below is the first.
        var eSq = (Math.Pow(a, 2) - Math.Pow(b, 2)) / Math.Pow(b, 2);
        var f = ellipsoid.Flattening;
        var e = 2 * f - Math.Pow(f, 2);
        var p = Math.Sqrt(Math.Pow(X, 2.0) + Math.Pow(Y, 2));
        // theta is an auxiliary angle that lets latitude be found in one closed-form step with no
        // iteration.
        var theta = Math.Atan(Z * a / (p * b));

        var lat = Math.Atan((Z + eSq * b * Util.SinCubed(theta)) / (p - e * a * Util.CosCubed(theta)));
        var lon = Math.Atan2(Y, X);


        var rn = a / Math.Sqrt(1 - e * Util.SinSquared(lat));

        // Height is the distance along the normal minus the prime vertical radius at the computed
        // latitude.
        var alt = p / Math.Cos(lat) - rn;

        return new LatLng(Util.ToDegrees(lat), Util.ToDegrees(lon), alt, Datum);
    }

    public override string ToString() => "(" + X + "," + Y + "," + Z + ")";
}
