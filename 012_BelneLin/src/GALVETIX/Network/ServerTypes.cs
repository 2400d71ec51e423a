/*
 * Byte-sized server role codes; Unknown is 0, so it is the enum's default value.
 */
namespace GALVETIX.Network
{
    public enum ServerTypes : byte
    {
        Unknown = 0,
        RadioServer = 1,
        Agent = 2,
        Monitoring = 3,
    }
}
