namespace GALVETIX.Common.WPF.Framework.NotifyIcon.Interop
{
    /// <summary>
    /// Specifies the update action for the icon.
    /// </summary>
    public enum NotifyCommand
    {
        /// <summary>
        /// Adds an icon to the status area.
        /// </summary>
        Add,
        /// <summary>
        /// Modifies an icon in the status area.
        /// </summary>
        Modify,
        /// <summary>
        /// Deletes an icon from the status area.
        /// </summary>
        Delete,
        /// <summary>
        /// Shell32.dll version 5.0 and later only.
        /// Returns focus to the taskbar notification area. Notification
        /// area icons should use this message when they have completed
        /// their UI operation. For example, if the icon displays a shortcut
        /// menu, but the user presses ESC to cancel it, use SetFocus to
        /// return focus to the notification area.
        /// </summary>
        SetFocus,
        /// <summary>
        /// Shell32.dll version 5.0 and later only.
        /// Instructs the notification area to behave according to the
        /// version number specified in the VersionOrTimeout property. This
        /// message allows applications to specify which behavior the
        /// application expects. The version only affects the behavior of the
        /// notification area. Its value is not stored or otherwise interpreted
        /// by the system.
        /// </summary>
        SetVersion
    }
}
