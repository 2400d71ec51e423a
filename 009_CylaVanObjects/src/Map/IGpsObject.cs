/*
 * Coordinate contract with read-write latitude and longitude, plus GPS source values 1 and 2.
 */
namespace CylaVan.Objects.Map
{
    public interface IGpsObject
    {
        double Latitude {get; set;}
        double Longitude {get; set;}
    }

    public enum GpsSource
    {
        Radio = 0x1,
        Beacon = 0x02
    }
}
