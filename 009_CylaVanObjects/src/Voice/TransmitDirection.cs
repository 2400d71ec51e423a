namespace CylaVan.Objects.Voice
{    
    /// <summary>
    /// Направление передачи
    /// </summary>
    public enum TransmitDirection : int
    {
        /// <summary>
        /// Входящая
        /// </summary>
        In = 1,

        /// <summary>
        /// Исходящая
        /// </summary>
        Out = 2,

        /// <summary>
        /// Внутренняя передача (например телеметрия)
        /// </summary>
        Internal = 4
    }
}
