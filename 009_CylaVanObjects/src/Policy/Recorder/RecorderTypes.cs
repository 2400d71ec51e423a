/*
 * Recorder kinds with implicit values: NetCRR 0, RalreNex 1, NexLog 2.
 */
namespace CylaVan.Objects.Policy.Recorder
{
    public enum RecorderTypes
    {
        NetCRR,
        RalreNex,
        NexLog
    }
}
