/*
 * Byte-backed TelemetryVioTypes values, explicitly numbered DIn zero through Private three.
 */
namespace CylaVan.Objects.Telemetry
{
    public enum TelemetryVioTypes : byte
    {        
        DIn = 0,                
        AIn = 1,
        DOut = 2,
        Private = 3
    }
}
