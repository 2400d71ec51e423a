/*
 * Bit flags for user-data actions, one bit each from 0x01 to 0x40, so a combined request ORs them;
 * for example, SET with SAVE is 0x44.
 */
namespace BelneLin.SwiftV2.Messages.GetSet
{
    [System.Flags]
    public enum UserDataActionMask : uint
    {
        USERDATA_LOAD_MASK = (0x00000001),
        USERDATA_CLEAR_MASK = (0x00000002),
        USERDATA_SET_MASK = (0x00000004),
        USERDATA_GET_MASK = (0x00000008),
        USERDATA_SETREPORT_MASK = (0x0000000010),
        USERDATA_GETREPORT_MASK = (0x0000000020),
        USERDATA_SAVE_MASK = (0x00000040)
    }
}
