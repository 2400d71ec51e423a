namespace BelneLin.Helpers
{
    /// <summary>
    /// Enum value that says whether the empty bits sit on the left or on the right.
    /// </summary>
    public enum LeftRightPadding
    {
        /// <summary>
        ///     Количество пустых битов слева
        /// </summary>
        EmptyBitsAtLeft = 0,

        /// <summary>
        ///     Количество пустых битов справа
        /// </summary>
        EmptyBitsAtRight = 1
    }
}
