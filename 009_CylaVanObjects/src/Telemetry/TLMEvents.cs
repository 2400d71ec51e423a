/*
 * Byte telemetry events, None zero through Status four.
 */
namespace CylaVan.Objects.Telemetry
{
    public enum TLMEvents : byte
    {
        None = 0x00,
        Low = 0x01,
        High = 0x02,
        Pulse = 0x03,
        Status = 0x04,
    }    
}
