/*
 * Byte telemetry actions numbered one to four; zero is unnamed.
 */
namespace CylaVan.Objects.Telemetry
{
    public enum TLMActions : byte
    {
        Set = 0x01,
        Clear = 0x02,
        Toggle = 0x03,
        Pulse = 0x04
    }
}
