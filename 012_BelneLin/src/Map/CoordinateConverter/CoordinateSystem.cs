/*
 * Base for coordinate representations: each keeps its datum and converts itself to LatLng.
 */
using BelneLin.Map.CoordinateConverter.Datum;

namespace BelneLin.Map.CoordinateConverter;

public abstract class CoordinateSystem
{
    protected CoordinateSystem(Datum.Datum datum)
    {
        Datum = datum;
    }
    
    public Datum.Datum Datum { get; }
    
    public abstract LatLng ToLatLng();
}
