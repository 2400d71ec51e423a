namespace GALVETIX.License.UsbKey.Driver.Hid
{
    /// <summary>
    /// Type1, RalrenexData and Type3 sit in the high nibble (0x10, 0x20, 0x30), so they can share a
    /// byte with a value in the low nibble.
    /// </summary>
    public enum DataType
    {
        ControlCommand = 0,
        Type1 = 0x10,
        RalrenexData = 0x20,
        Type3 = 0x30,
        /// <summary>
        /// Implemented equals Type3, so converting 0x30 to text may yield either name.
        /// </summary>
        Implemented = 0x30
    }
}

namespace GALVETIX.License.UsbKey.Driver.Hid
{
    internal delegate void DataReceivedEventHandler(object sender, DataRecievedEventArgs args);

    /// <summary>
    /// Fragment types use the top two bits (0x40, 0x80, 0xC0), which leaves the lower six bits of
    /// the byte free.
    /// </summary>
    internal enum FragmentType
    {
        Single = 0x00,
        First = 0x40,
        Midle = 0x80,
        Last = 0xC0,
        /// <summary>
        /// Implemented equals Last, so 0xC0 maps to two names.
        /// </summary>
        Implemented = 0xC0
    }
}
