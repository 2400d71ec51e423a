namespace CylaVan.Objects.Telemetry
{        
    /// <summary>
    /// Any is zero and matches every event; this numbering differs from TLMEvents, so casting
    /// between the two gives wrong events.
    /// </summary>
    public enum TelemetryEvent : byte
    {        
        Any = 0,
        /// <summary>
        /// Высокое состояние, то есть на кнопке FioNav если она нажата.
        /// </summary>
        High = 0x01,
        /// <summary>
        /// Низкое состояние, то есть на кнопке FioNav если она не нажата.
        /// </summary>
        Low = 0x02,

        /// <summary>
        /// Members from Toggle onward have no summary; their values 3 to 6 are explicit and fixed.
        /// </summary>
        Toggle = 0x03,
        Pulse = 0x04,
        Request = 0x05,
        Value = 0x06
    }
}
