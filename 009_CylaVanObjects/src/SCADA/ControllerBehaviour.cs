/*
 * Byte-backed controller behaviours, with None as the zero default.
 */
namespace CylaVan.Objects.SCADA
{
    public enum ControllerBehaviour : byte
    {
        None,
        Default,
        PublicAnnouncement
    }
}
