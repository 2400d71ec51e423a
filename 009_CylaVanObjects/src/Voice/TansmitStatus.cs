namespace CylaVan.Objects.Voice
{    
    /// <summary>
    /// Статус передачи
    /// </summary>
    public enum TansmitStatus : int
    {
        /// <summary>
        /// Передача успешна
        /// </summary>
        Success = 1,
        /// <summary>
        /// Передача не удалась
        /// </summary>
        Failed = 2
    }
}
