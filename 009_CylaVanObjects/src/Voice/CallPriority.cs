/*
 * Call priorities in a byte: Emergency zero, High one, Normal two, Low three.
 */
using CylaVan.Objects.Telemetry;

namespace CylaVan.Objects.Voice
{    
    /// <summary>
    /// Приоритет вызова.
    /// </summary>
    public enum CallPriority : byte
    {
        Emergency = 0,
        High = 0x01,
        Normal = 0x02,
        Low = 0x03
    }
}
