namespace GALVETIX.Common.WPF.Framework.NotifyIcon.Interop
{
    /// <summary>
    /// Current state of the taskbar icon (seen or hidden).
    /// </summary>
    public enum IconState
    {
        /// <summary>
        /// The icon is being displayed in the notification area.
        /// </summary>
        Visible = 0x0,
        /// <summary>
        /// The icon is not being displayed in the notification area.
        /// </summary>
        Hidden = 0x1
    };
}
