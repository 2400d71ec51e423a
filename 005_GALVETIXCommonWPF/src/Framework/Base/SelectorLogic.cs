namespace GALVETIX.Common.WPF.Framework.Base
{
    /// <summary>
    /// Chooses between object-based and type-based selection.
    /// </summary>
    public enum SelectorLogic
    {
        /// <summary>
        /// Object selector.
        /// </summary>
        Object,

        /// <summary>
        /// Type selector.
        /// </summary>
        Type
    }
}
