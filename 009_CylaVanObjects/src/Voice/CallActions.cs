using CylaVan.Objects.Telemetry;

namespace CylaVan.Objects.Voice
{    
    /// <summary>
    /// Действие с вызовом.
    /// </summary>
    public enum CallActions : byte
    {       
        /// <summary>
        /// Вызов.                
        /// </summary>
        Call = 0,
        /// <summary>
        /// Оповещение (в процессе ждали получателя).                       
        /// </summary>
        Notify = 0x01,
        /// <summary>
        /// Отклонение (получатель отказался).
        /// </summary>
        Decline = 0x02,
        /// <summary>
        /// Передача.
        /// </summary>
        Transmit = 0x03,
        /// <summary>
        /// Удержание.
        /// </summary>
        Hold = 0x04,        
        /// <summary>
        /// Перевод.
        /// </summary>
        Forward = 0x05,
        /// <summary>
        /// Конференцвызов.
        /// </summary>
        Conference = 0x6,           

    }
}
