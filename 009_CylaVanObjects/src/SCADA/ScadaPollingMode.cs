/*
 * Byte-backed SCADA polling modes; None is zero and the default.
 */
namespace CylaVan.Objects.SCADA
{
    public enum ScadaPollingMode : byte
    {
        None,
        SingleRequest,
        PollingByIntervals
    }
}
