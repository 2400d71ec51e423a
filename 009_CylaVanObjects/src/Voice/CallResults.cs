/*
 * Call results: Success is zero and the default, Missed one.
 */
using CylaVan.Objects.Telemetry;

namespace CylaVan.Objects.Voice
{    
    /// <summary>
    /// Событие вызова.
    /// </summary>
    public enum CallResults
    {
        Success = 0,
        Missed = 0x01        
    }
}
