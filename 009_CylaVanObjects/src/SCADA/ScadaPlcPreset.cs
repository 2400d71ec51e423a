/*
 * Byte-backed PLC presets, None being zero and the default.
 */
namespace CylaVan.Objects.SCADA
{
    public enum ScadaPlcPreset : byte
    {
        None,
        LeaderS,
        RalreNexDemoBox,
        Agent
    }
}
