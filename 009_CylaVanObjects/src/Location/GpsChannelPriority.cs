/*
 * Byte-sized channel preference, with Default as value 0.
 */
namespace CylaVan.Objects.Location
{
    public enum GpsChannelPriority : byte
    {
        Default,
        DMR,
        WAVE,
    }
}
