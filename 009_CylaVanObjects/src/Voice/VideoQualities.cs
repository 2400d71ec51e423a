/*
 * Byte video qualities, None being zero and the default, then Low, Normal, High.
 */
namespace CylaVan.Objects.Voice
{
    public enum VideoQualities : byte
    {
        None,
        Low,
        Normal,
        High
    }
}
