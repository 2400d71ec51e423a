/*
 * Byte-backed SCADA transports, None zero through Xnl four.
 */
namespace CylaVan.Objects.SCADA
{
    public enum ScadaTransportType : byte
    {
        None,
        ModbusTCP,
        Radio,
        Agent,
        Xnl
    }
}
