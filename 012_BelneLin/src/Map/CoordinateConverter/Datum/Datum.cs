namespace BelneLin.Map.CoordinateConverter.Datum;

/// <summary>
/// Reference ellipsoid: semi-major axis a, semi-minor axis b, flattening f = (a − b) / a.
/// </summary>
public class Ellipsoid
{
    public Ellipsoid(double semiMajorAxis, double semiMinorAxis)
    {
        SemiMajorAxis = semiMajorAxis;
        SemiMinorAxis = semiMinorAxis;
    }

    public double SemiMajorAxis { get; }

    public double SemiMinorAxis { get; }

    public double Flattening => (SemiMajorAxis - SemiMinorAxis) / SemiMajorAxis;
}

/// <summary>
/// A geodetic datum named by its reference ellipsoid.
/// </summary>
public abstract class Datum
{
    protected Datum(string name, Ellipsoid ellipsoid)
    {
        Name = name;
        ReferenceEllipsoid = ellipsoid;
    }

    public string Name { get; }

    public Ellipsoid ReferenceEllipsoid { get; }
}

public sealed class WGS84Datum : Datum
{
    public static readonly WGS84Datum Instance = new WGS84Datum();

    private WGS84Datum() : base("WGS84", new Ellipsoid(6378137.0, 6356752.314245)) { }
}
