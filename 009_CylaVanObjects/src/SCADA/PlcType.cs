/*
 * Byte-backed PLC kinds, None zero through CustomTags three.
 */
namespace CylaVan.Objects.SCADA
{
    public enum PlcType : byte
    {
        None,
        Default,
        AllTags,
        CustomTags
    }
}
