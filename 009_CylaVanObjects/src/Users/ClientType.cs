namespace CylaVan.Objects.Users
{
    /// <summary>
    /// Values are implicit from zero; Null is last, so adding a member before it changes its value.
    /// </summary>
    public enum ClientType : byte
    {
        /// <summary>
        /// Диспетчер.
        /// </summary>
        Dispatcher,

        /// <summary>
        /// Канал.
        /// </summary>
        Channel,

        /// <summary>
        /// Воспроизведение.
        /// </summary>
        Player,

        /// <summary>
        /// Внешний сервер.
        /// </summary>
        ExternServer,

        Patch,

        Task,

        Null
    }
}
