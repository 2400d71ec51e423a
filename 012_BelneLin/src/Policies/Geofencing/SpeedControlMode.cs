namespace BelneLin.Policies.Geofencing
{
    /// <summary>
    /// Starts at 1 (InsideRegions is 2, OutsideRegions is 3), so a zero byte is not a valid mode.
    /// </summary>
    public enum SpeedControlMode : byte
    {
        /// <summary>
        /// Контролировать везде
        /// </summary>
        Everywhere = 1,

        /// <summary>
        /// Контролировать только внутри регионов
        /// </summary>
        InsideRegions,

        /// <summary>
        /// Контролировать только снаружи региона
        /// </summary>
        OutsideRegions
    }
}
