using CylaVan.Objects.Telemetry;

namespace CylaVan.Objects.Voice
{    
    /// <summary>
    /// Режим вызова.
    /// </summary>
    public enum CallModes : byte
    {
        /// <summary>
        /// Симплекс.
        /// </summary>
        Simplex = 0,
        /// <summary>
        /// Полудуплекс.
        /// </summary>
        HalfDuplex = 0x01,
        /// <summary>
        /// Дуплекс.
        /// </summary>
        Duplex = 0x02,   // вызывают telephone или radio        

        /// <summary>
        /// Phone and Video extend the mode list without summaries; their values 3 and 4 are fixed.
        /// </summary>
        Phone = 0x03,
        Video = 0x04
    }
}
