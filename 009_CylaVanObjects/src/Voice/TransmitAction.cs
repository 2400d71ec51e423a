namespace CylaVan.Objects.Voice
{    
    /// <summary>
    /// Действие с передачей
    /// </summary>
    public enum TransmitAction : int
    {
        /// <summary>
        /// Начало запроса информации о передаче
        /// </summary>
        Begin = 1,
        /// <summary>
        /// окончание запроса информации о передаче
        /// </summary>
        End = 2
    }
}
