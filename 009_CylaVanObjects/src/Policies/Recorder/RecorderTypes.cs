/*
 * Recorder kinds 0 to 3, with NetCRR as the default.
 */
namespace CylaVan.Objects.Policies.Recorder
{
    public enum RecorderTypes
    {
        NetCRR = 0,
        RalreNex,
        NexLog,
        ED137,
    }
}
