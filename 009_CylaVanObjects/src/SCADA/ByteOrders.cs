/*
 * Byte orders for SCADA values; ABCD is an alias sharing BigEndian's value one.
 */
namespace CylaVan.Objects.SCADA
{
    public enum ByteOrders
    {
        Default,
        BigEndian,
        LittleEndian,
        MidBigEndian,
        MidLittleEndian,
        ABCD = BigEndian
    }
}
