/*
 * Declares contact kinds, which have several alias names, and file size units.
 */
namespace BelneLin.Objects
{
    /// <summary>
    /// None, Operator, Device and DeviceGroup share the values 0, 1, 2 and 4. All is 255, outside
    /// the contiguous range 0 to 18.
    /// </summary>
    public enum ContactTypes : int
    {
        Unknown = 0,
        User = 1,
        Radio = 2,
        Phone = 3,
        RadioGroup = 4,
        UserGroup = 5,
        System = 6,
        Email = 7,
        Broadcast = 8,
        BroadcastGroup = 9,
        Drop = 10,
        Gateway = 11,
        GroupOfUsers = 12,
        LogicGroup = 13,
        Masked = 14,
        Sip = 15,
        Source = 16,
        SupplementaryUserGroup = 17,
        VoIP = 18,
        All = 255,
        None = Unknown,
        Operator = User,
        Device = Radio,
        DeviceGroup = RadioGroup,
    }

    public enum FileSizeType : int
    {
        Byte = 0,
        KByte = 1,
        MByte = 2,
        GByte = 3,
        TByte = 4,
    }
}
