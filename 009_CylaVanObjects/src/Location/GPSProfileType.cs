/*
 * Profile kinds 0 to 2; MotorolaSolutions is an alias of Mototrbo (0).
 */
namespace CylaVan.Objects.Location
{
    public enum GPSProfileType
    {
        Mototrbo = 0, 
        Friendly,
        Extended,
        MotorolaSolutions = Mototrbo
    }
}
