/*
 * Byte time units: Seconds one, Minutes two, Hours three; zero is unnamed.
 */
namespace CylaVan.Objects.Triggers
{
    public enum TimeInterval : byte
    {        
        Seconds = 1,
        Minutes,
        Hours        
    }
}
