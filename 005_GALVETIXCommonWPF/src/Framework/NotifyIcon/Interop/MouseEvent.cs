namespace GALVETIX.Common.WPF.Framework.NotifyIcon.Interop
{
    /// <summary>
    /// Mouse events emitted by the Windows taskbar notification area.
    /// </summary>
    public enum MouseEvent
    {
        /// <summary>
        /// The mouse moved over the icon.
        /// </summary>
        MouseMove,
        /// <summary>
        /// The right mouse button was pressed.
        /// </summary>
        IconRightMouseDown,
        /// <summary>
        /// The left mouse button was pressed.
        /// </summary>
        IconLeftMouseDown,
        /// <summary>
        /// The right mouse button was released
        /// </summary>
        IconRightMouseUp,
        /// <summary>
        /// The left mouse button was released.
        /// </summary>
        IconLeftMouseUp,
        /// <summary>
        /// The middle mouse button was pressed.
        /// </summary>
        IconMiddleMouseDown,
        /// <summary>
        /// The middle mouse button was released.
        /// </summary>
        IconMiddleMouseUp,
        /// <summary>
        /// The icon was double-clicked.
        /// </summary>
        IconDoubleClick,
        /// <summary>
        /// The left mouse button was pressed over a balloon ToolTip.
        /// </summary>
        BalloonToolTipClicked
    }
}
