namespace GALVETIX.Common.WPF.Framework.NotifyIcon.Interop
{
    /// <summary>
    /// Specifies the different sizes of a <see cref="NotifyIconData"/> structure.
    /// </summary>
    public enum NotifyIconVersion
    {
        /// <summary>
        /// Default (legacy) behaviour. Sets the size to 488 bytes.
        /// </summary>
        Win95 = 0,

        /// <summary>
        /// Windows 2000 or higher. Sets the size to 504 bytes.
        /// </summary>
        Win2000 = 0x3,

        /// <summary>
        /// Windows Vista or higher.
        /// </summary>
        Vista = 0x4
    }
}
