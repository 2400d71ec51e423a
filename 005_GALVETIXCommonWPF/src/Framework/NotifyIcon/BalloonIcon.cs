namespace GALVETIX.Common.WPF.Framework.NotifyIcon
{
    /// <summary>
    /// Provides support for selecting an icon that is displayed in a
    /// tooltip-like balloon.
    /// </summary>
    public enum BalloonIcon
    {
        /// <summary>
        /// No icon is displayed.
        /// </summary>
        None,
        /// <summary>
        /// An information icon is displayed.
        /// </summary>
        Info,
        /// <summary>
        /// A standard warning icon is displayed.
        /// </summary>
        Warning,
        /// <summary>
        /// An error icon is displayed.
        /// </summary>
        Error
    }
}
