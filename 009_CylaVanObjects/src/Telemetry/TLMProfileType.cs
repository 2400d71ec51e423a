namespace CylaVan.Objects.Telemetry
{
    /// <summary>
    /// Тип профиля телеметрии.
    /// </summary>     
    public enum TLMProfileType
    {
        /// <summary>
        /// Only Mototrbo has an explicit value; the rest follow it as 1 through 5.
        /// </summary>
        Mototrbo = 0,
        Novox,
        Swift,
        Sprite,
        SwiftTr001,
        SwiftUsb
    }
}
