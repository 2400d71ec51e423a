/*
 * Byte-sized list of station sub-types; Unknown is zero, so a default or unset value reads as
 * Unknown.
 */
namespace BelneLin.Status
{
    public enum StationMototrboSubTypes : byte
    {
        Unknown = 0,
        MasterRadio = 1,
        Repeater = 2,
        SwiftAgent = 3,
        XRC9000 = 4,
        XRT9000 = 5,
        Selex = 6,
        GprsRevert = 7,
        DataGateway = 8,
        FS1000 = 9,
        VoiceGateway = 10,
        PhoneGateway = 11,
        Wave = 12,
        Kairos = 13,
        Tetra = 14,
    }
}
