namespace GALVETIX.Common.WPF.Framework.NotifyIcon
{
    /// <summary>
    /// Specifies mouse events that trigger displaying popup
    /// windows or context menus associated with a <see cref="TaskbarIcon"/>.
    /// </summary>
    public enum PopupActivationMode
    {
        /// <summary>
        /// Displays the popup when the left mouse button is released.
        /// </summary>
        LeftClick,

        /// <summary>
        /// Displays the popup when the right mouse button is released.
        /// </summary>
        RightClick,

        /// <summary>
        /// Displays the popup when a double-click occurs with the left
        /// mouse button.
        /// </summary>
        DoubleClick,

        /// <summary>
        /// Displays the popup when any mouse button is released.
        /// </summary>
        LeftOrRightClick,

        /// <summary>
        /// Displays the popup when the left mouse button is released
        /// or a double-click occured.
        /// </summary>
        LeftOrDoubleClick,

        /// <summary>
        /// Displays the popup when the middle mouse button is released
        /// or a double-click occured.
        /// </summary>
        MiddleClick,

        /// <summary>
        /// Displays the popup when any mouse button is released or a
        /// double-click occured.
        /// </summary>
        All
    }
}
