namespace CylaVan.Objects.Users
{
    /// <summary>
    /// None is zero and means no allocation change.
    /// </summary>
    public enum RadioAllocationAction
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// владеть ресурсом локально 
        /// </summary>
        Take = 1,
        /// <summary>
        /// вернуть ресурс серверу
        /// </summary>
        Return = 2
    }
}
