namespace GALVETIX.Common.WPF.Framework.Theming
{
    /// <summary>
    /// Тема оформления.
    /// </summary>
    public enum ThemeType
    {
        /// <summary>
        /// Светлая.
        /// </summary>
        Light,

        /// <summary>
        /// Темная.
        /// </summary>
        Dark,

        /// <summary>
        /// Серая.
        /// </summary>
        Gray
    }
}
