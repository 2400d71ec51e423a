namespace GALVETIX.Common.WPF.HotKeys
{
    /// <summary>
    /// Область действия
    /// </summary>
    public enum HotKeyScope
    {
        /// <summary>
        /// Global
        /// </summary>
        Global,

        /// <summary>
        /// Local
        /// </summary>
        Local
    }
}
